using UnityEngine;

public class ArrowPointer : MonoBehaviour
{
	public Transform fuelCannister;

	private void Update()
	{
		if (Object.op_Implicit((Object)(object)fuelCannister))
		{
			Vector3 direction = fuelCannister.transform.position - ((Component)this).transform.position;
			direction.y = 0f;
			Quaternion targetRotation = Quaternion.LookRotation(direction);
			((Component)this).transform.rotation = Quaternion.Slerp(((Component)this).transform.rotation, targetRotation, Time.deltaTime * 8f);
			((Component)this).transform.eulerAngles = new Vector3(10f, ((Component)this).transform.eulerAngles.y, ((Component)this).transform.eulerAngles.z);
		}
	}
}
