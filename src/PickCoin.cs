/*
 * Adds one point to Score for each CoinCollected event while this component is enabled.
 */
using UnityEngine;

public class PickCoin : MonoBehaviour {
	public CoinsScore Score;

	void OnEnable () {
		CoinCollect.CoinCollected += PickedCoin;
	}

	void OnDisable () {
		CoinCollect.CoinCollected -= PickedCoin;
	}

	void PickedCoin() {
		Score.AddScore(1);
	}
}
