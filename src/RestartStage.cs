/*
 * Reloads the current scene, restarting the stage from scratch.
 */
using UnityEngine;

public class RestartStage : MonoBehaviour {

	void RestartGame () {
		Application.LoadLevel (Application.loadedLevel);
	}
}
