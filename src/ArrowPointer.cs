/*
 * Each frame, turns this object toward the assigned fuel canister on the horizontal plane, easing
 * the rotation rather than snapping to it.
 */
using UnityEngine;

public class ArrowPointer : MonoBehaviour
{
	public Transform fuelCannister;

	private void Update()
	{
		if (fuelCannister)
		{
			Vector3 direction = fuelCannister.transform.position - transform.position;
			direction.y = 0f;
			Quaternion targetRotation = Quaternion.LookRotation(direction);
			transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 8f);
			// Overwrites the eased pitch with a fixed 10-degree tilt, keeping the eased yaw and
			// roll.
			transform.eulerAngles = new Vector3(10f, transform.eulerAngles.y, transform.eulerAngles.z);
		}
	}
}
