using UnityEngine;

public class LockPositionCorrection : MonoBehaviour
{
	public Transform rightButton;

	public Transform leftButton;

	public tk2dTextMesh objPrice;

	public float Yoffset;

	private void Start()
	{
		Yoffset = ((Component)this).transform.localPosition.y + Yoffset;
		CorrectPosition();
	}

	public void CorrectPosition()
	{
		float num = (rightButton.position.x - leftButton.position.x) / 2f;
		((Component)this).transform.localPosition = new Vector3(rightButton.localPosition.x - num, Yoffset, ((Component)this).transform.localPosition.z);
	}

	public void DisplayPrice(int price)
	{
		if (Object.op_Implicit((Object)(object)objPrice))
		{
			objPrice.text = price.ToString();
			objPrice.Commit();
		}
	}
}
