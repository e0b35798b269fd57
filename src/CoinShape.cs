/*
 * Counts down the coins left in a shape and tells its RandomCoins spawner when none remain.
 */
using UnityEngine;

public class CoinShape : MonoBehaviour
{
	public int TotalCoins;

	public RandomCoins randomCoins;

	public void CoinTaken()
	{
		TotalCoins--;
		if (TotalCoins <= 0)
		{
			randomCoins.CoinsEnded();
		}
	}
}
