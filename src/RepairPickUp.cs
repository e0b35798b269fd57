/*
 * On any trigger entry, raises the static RepairCollected event and then deactivates its own
 * GameObject, so it fires once.
 */
using UnityEngine;

public class RepairPickUp : MonoBehaviour
{
	public delegate void RepairCollectHandler();

	public static event RepairCollectHandler RepairCollected;

	private void OnTriggerEnter(Collider other)
	{
		if (RepairCollected != null)
		{
			RepairCollected();
		}
		gameObject.SetActive(false);
	}
}
