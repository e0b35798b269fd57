/*
 * Centers this object horizontally between two buttons at a fixed local height and shows a price
 * in an optional text mesh.
 */
using UnityEngine;

public class LockPositionCorrection : MonoBehaviour
{
	public Transform rightButton;

	public Transform leftButton;

	public tk2dTextMesh objPrice;

	public float Yoffset;

	private void Start()
	{
		// Turns the inspector offset into an absolute local y once, so later CorrectPosition calls
		// keep the same height.
		Yoffset = transform.localPosition.y + Yoffset;
		CorrectPosition();
	}

	public void CorrectPosition()
	{
		// Half the world-space gap is subtracted from the right button's local x, so the result is
		// the midpoint only when local and world x share the same scale.
		float halfDistance = (rightButton.position.x - leftButton.position.x) / 2f;
		transform.localPosition = new Vector3(rightButton.localPosition.x - halfDistance, Yoffset, transform.localPosition.z);
	}

	public void DisplayPrice(int price)
	{
		if (objPrice)
		{
			objPrice.text = price.ToString();
			objPrice.Commit();
		}
	}
}
