/*
 * Shows a paged tutorial on the first launch. It freezes time and audio, swapping the game GUI off
 * screen for the tutorial holder. NextScreen advances the sprite page and restores everything
 * after the last page.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {
	public tk2dSprite tutSprite;
	public Transform GameGUI;
	public Transform tutHolder;
	public GameOver gameOver;
	public Vector3 HideLocation = new Vector3(2000,0,0);
	public int currentPage = 1;
	public int totalPages = 6;

	void Start () {
		if(!PlayerPrefs.HasKey("Tutorial")) {
			if(GameGUI && tutHolder && gameOver && gameOver.GameFinished == false) {
				tutHolder.localPosition = Vector3.zero;
				GameGUI.localPosition = HideLocation;
				Time.timeScale = 0.0f;
				AudioListener.pause = true;
			}
		}
		// Set unconditionally, so the tutorial is never offered again, even if the references
		// above were missing.
		PlayerPrefs.SetInt("Tutorial", 1);
	}

	void NextScreen () {
		currentPage ++;
		if(currentPage <= totalPages) {
			// Pages 2 to 6 use the sprites "tutorial2" to "tutorial6", and page 1 is the sprite
			// already shown.
			string _spriteName = "tutorial" + currentPage.ToString();
			if(tutSprite) {
				tutSprite.spriteId = tutSprite.GetSpriteIdByName(_spriteName);
			}
		} else {
			// Resumes time only if it was frozen here.
			if(Time.timeScale == 0f) {
				Time.timeScale = 1f;
			}
			AudioListener.pause = false;
			if(GameGUI && tutHolder) {
				GameGUI.localPosition = Vector3.zero;
				tutHolder.localPosition = HideLocation;
			}
		}
	}
}
