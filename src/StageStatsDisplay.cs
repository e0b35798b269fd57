/*
 * Writes end-of-stage statistics into whichever text meshes are assigned, skipping missing ones.
 */
using UnityEngine;

[AddComponentMenu("GamePlay/StageStats Display")]
public class StageStatsDisplay : MonoBehaviour {
	public tk2dTextMesh totalTime;
	public tk2dTextMesh totalFuel;
	public tk2dTextMesh totalCoins;
	public tk2dTextMesh maxDrift;

	public void DisplayStats (float timePlayed = 0, int fuelCollected = 0, int coinsCollected = 0, int bestDrift = 0) {
		if(totalTime) {
			// 125.7 seconds becomes 2 minutes, 5 seconds and fraction 7, shown as "2:5.7". Seconds
			// are not zero-padded.
			int minutes = (int) timePlayed / 60;
			int seconds = (int) timePlayed % 60;
			int fraction = (int) (timePlayed * 10) % 10;
			string displayTime = System.String.Format("{0}:{1}.{2}", minutes, seconds, fraction);
			totalTime.text = displayTime;
			// The tk2d text change appears only after Commit.
			totalTime.Commit();
		}
		if(totalFuel) {
			totalFuel.text = fuelCollected.ToString();
			totalFuel.Commit();
		}
		if(totalCoins) {
			totalCoins.text = coinsCollected.ToString();
			totalCoins.Commit();
		}
		if (maxDrift != null) {
			maxDrift.text = bestDrift.ToString();
			maxDrift.Commit();
		}
	}
}
