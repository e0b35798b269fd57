/*
 * Raises the static, argument-free CarImpacted event each time the car's collision message
 * arrives; with no subscribers nothing happens.
 */
using UnityEngine;

public class CarImpact : MonoBehaviour
{
	public delegate void CarImpactHandler();

	public static event CarImpactHandler CarImpacted;

	private void OnCollisionEnter(Collision collision)
	{
		if (CarImpacted != null)
		{
			CarImpacted();
		}
	}
}
