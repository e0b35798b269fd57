using UnityEngine;

public class RepairPickUp : MonoBehaviour
{
	public delegate void RepairCollectHandler();

	public static event RepairCollectHandler RepairCollected;

	private void OnTriggerEnter(Collider other)
	{
		if (RepairPickUp.RepairCollected != null)
		{
			RepairPickUp.RepairCollected();
		}
		((Component)this).gameObject.SetActive(false);
	}
}
