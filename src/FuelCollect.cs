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
			this.FuelCollected();
		}
		Fuel.FuelRefill();
		if (Object.op_Implicit((Object)(object)fuelPickAudio) && Object.op_Implicit((Object)(object)((Component)this).audio))
		{
			((Component)this).audio.PlayOneShot(fuelPickAudio, 1f);
		}
	}
}
