/*
 * On any trigger entry, with no tag check, raises FuelCollected, refills the FuelBar, and plays
 * the pickup clip once if both the clip and an AudioSource are present.
 */
using UnityEngine;

public class FuelCollect : MonoBehaviour
{
	public delegate void FuelCollectHandler();

	public FuelBar Fuel;

	public AudioClip fuelPickAudio;

	public event FuelCollectHandler FuelCollected;

	private void OnTriggerEnter(Collider other)
	{
		if (FuelCollected != null)
		{
			FuelCollected();
		}
		Fuel.FuelRefill();
		if (fuelPickAudio && audio)
		{
			audio.PlayOneShot(fuelPickAudio, 1f);
		}
	}
}
