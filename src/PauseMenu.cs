/*
 * Toggles pause for a running game by freezing timeScale and audio and moving the popup into view.
 * When pausing, it shows a ready interstitial and requests the next one. Nothing happens once the
 * game is finished.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {
	public Transform PausePopUp;
	public Vector3 DisplayPosition = new Vector3(0,0,-1f);
	public Vector3 StartPosition;
	public GameOver gameOver;
	public InGameAds ingameAds;

	void Awake () {
		// Clears any pause left over from an earlier scene, because timeScale persists across
		// scene loads.
		Time.timeScale = 1.0f;
		AudioListener.pause = false;
	}

	void Start () {
		StartPosition = PausePopUp.localPosition;
	}

	void PauseGame() {
		if(gameOver && gameOver.GameFinished == false) {
			if(Time.timeScale == 0f) {
				Time.timeScale = 1f;
				PausePopUp.localPosition = StartPosition;
				AudioListener.pause = false;
			} else {
				PausePopUp.localPosition = DisplayPosition;
				Time.timeScale = 0.0f;
				AudioListener.pause = true;
				if(AdMob.isInterstitalReady()) {
					AdMob.displayInterstital();
				}
				if(ingameAds) {
					StartCoroutine(ingameAds.RequestInterstital());
				}
			}
		}
	}
}
