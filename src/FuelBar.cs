/*
 * Drains a fuel gauge drawn as the x scale of a sprite. When fuel is low, the gauge turns red and
 * a warning sprite blinks once per second. When fuel reaches zero, the run ends through GameOver.
 * Start sizes the full bar from the stored gas level of the chosen car, and GameOver calls
 * FuelRefill on revive to fill it again.
 */
using UnityEngine;

public class FuelBar : MonoBehaviour {
	public tk2dSprite Fuel;
	public GameOver gameOver;
	public tk2dSprite fuelWarning;
	public float consumption  = 0.01f;
	public float BarLength = 0.1f;
	private float currentFuel = 1.0f;
	public float[] PerCarIncreaseRatio = {0.3f, 0.3f, 0.3f, 0.3f, 0.3f};
	public float warningTime = 1.0f;
	public float minFuelWarning = 0.1f;

	void Start () {
		// The default stored level of 3 gives a full bar of 0.3 scale units, and level 5 would
		// give 0.5.
		BarLength = PlayerPrefs.GetInt ("CarGas" + PlayerPrefs.GetInt ("PlayCar", 0).ToString (), 3) * 0.1f;
		FuelRefill();
	}

	void Update () {
		if(currentFuel >0f) {
			// Drains from the sprite's current scale, so the drawn bar is the fuel level. At a
			// consumption of 0.01, a 0.3 bar empties in 30 seconds.
			currentFuel = Mathf.MoveTowards(Fuel.scale.x, 0.0f, Time.deltaTime * consumption);
			Fuel.scale = new Vector3 (currentFuel, Fuel.scale.y, Fuel.scale.z);
			if(currentFuel >= minFuelWarning) {
				Fuel.color = Color.green;
				fuelWarning.gameObject.renderer.enabled = false;
			} else {
				Fuel.color = Color.red;
				// warningTime holds an absolute time, so the warning sprite flips on or off at
				// most once per second.
				if(Time.time >= warningTime) {
					if(fuelWarning.gameObject.renderer.enabled == false) {
						fuelWarning.gameObject.renderer.enabled = true;
					} else {
						fuelWarning.gameObject.renderer.enabled = false;
					}
					warningTime = Time.time+1f;
				}
			}
		} else {
			if(gameOver && gameOver.GameFinished == false) {
				FinishGame();
			}
		}
	}

	public void FuelRefill () {
		Fuel.scale = new Vector3 (BarLength, Fuel.scale.y, Fuel.scale.z);
		currentFuel = BarLength;
	}

	void FinishGame () {
		if (gameOver) {
			gameOver.EndGame();
		}
	}
}
