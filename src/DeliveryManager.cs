/*
 * Holds a delivery-in-progress flag that DeliveryStart sets and DeliveryDone clears, along with a
 * destination object.
 */
using UnityEngine;

public class DeliveryManager : MonoBehaviour
{
	public GameObject DeliveryDestination;

	private bool DeliveryStarted;

	private void DeliveryStart()
	{
		DeliveryStarted = true;
	}

	private void DeliveryDone()
	{
		DeliveryStarted = false;
	}
}
