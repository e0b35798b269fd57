/*
 * A purchase confirmation popup. It is shown by moving it to its parent's origin and hidden by
 * moving it to hidelocation. Showing it enables only the message sprite at index id and writes the
 * price and total score into optional text meshes.
 */
using UnityEngine;

public class ConfirmBuy : MonoBehaviour
{
	public tk2dSprite[] BuyMessages;

	public tk2dTextMesh priceSprite;

	public tk2dTextMesh totalScoreSprite;

	public Vector3 hidelocation = new Vector3(3000f, 0f, 0f);

	private void Start()
	{
		HidePopup();
		// All messages start hidden, so none appears until DisplayPopup picks one.
		for (int i = 0; i < BuyMessages.Length; i++)
		{
			BuyMessages[i].gameObject.renderer.enabled = false;
		}
	}

	public void DisplayPopup(int id = 0, int price = 0, int TotalScore = 0)
	{
		transform.localPosition = Vector3.zero;
		// With no message sprites it returns right after moving into view, leaving the texts
		// unchanged.
		if (BuyMessages.Length <= 0)
		{
			return;
		}
		for (int i = 0; i < BuyMessages.Length; i++)
		{
			BuyMessages[i].gameObject.renderer.enabled = false;
		}
		// An id at or past the array length shows no message but still updates the texts.
		if (id < BuyMessages.Length)
		{
			BuyMessages[id].gameObject.renderer.enabled = true;
		}
		if (priceSprite)
		{
			priceSprite.text = price.ToString();
			priceSprite.Commit();
		}
		if (totalScoreSprite)
		{
			totalScoreSprite.text = TotalScore.ToString();
			totalScoreSprite.Commit();
		}
	}

	public void HidePopup()
	{
		transform.localPosition = hidelocation;
	}
}
