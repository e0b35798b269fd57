/*
 * Holds one car's upgrade levels, upgrade price tables, purchase price and lock flag, and pushes
 * the four levels to their bar displays when ShowInfo is called.
 */
using UnityEngine;

public class CarInformation : MonoBehaviour
{
	public int CarId;

	public int Engine;

	public int Tire;

	public int Repair;

	public int Gas;

	public int[] EngineUpgradePrices;

	public int[] RepairUpgradePrices;

	public int[] TireUpgradePrices;

	public int[] GasUpgradePrices;

	public int CarPrice = 100000;

	public bool CarLocked = true;

	public DisplayBar displayEngine;

	public DisplayBar displayTire;

	public DisplayBar displayRepair;

	public DisplayBar displayGas;

	/// <summary>
	/// Each bar is optional; a level of n lights n segments of its DisplayBar.
	/// </summary>
	public void ShowInfo()
	{
		if (displayEngine)
		{
			displayEngine.UpdateBar(Engine);
		}
		if (displayTire)
		{
			displayTire.UpdateBar(Tire);
		}
		if (displayRepair)
		{
			displayRepair.UpdateBar(Repair);
		}
		if (displayGas)
		{
			displayGas.UpdateBar(Gas);
		}
	}
}
