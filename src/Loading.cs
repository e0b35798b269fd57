/*
 * Resets the time scale, then asynchronously loads the scene "L" plus the stored PlayStage number
 * (such as "L3"), or loads MainMenu directly if none is stored.
 */
using UnityEngine;

public class Loading : MonoBehaviour
{
	private void Awake()
	{
		Time.timeScale = 1f;
	}

	private void Start()
	{
		if (PlayerPrefs.HasKey("PlayStage"))
		{
			Application.LoadLevelAsync("L" + PlayerPrefs.GetInt("PlayStage", 1));
		}
		else
		{
			Application.LoadLevel("MainMenu");
		}
	}
}
