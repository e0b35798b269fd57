/*
 * Tracks the running drift score shown in ScoreDisplay. DisplayCoin refreshes it during play.
 * ConfirmScore banks it into FinalDisplay, records the per-stage and session bests and reports it
 * to missions. Any car impact clears the score that has not been banked yet.
 */
using UnityEngine;

public class CoinsDriftCounter : MonoBehaviour
{
	public DriftCoinsEffect[] Coins;

	public CoinsScore ScoreDisplay;

	public CoinsScore FinalDisplay;

	public tk2dTextMesh highestDriftScore;

	public GameOver gameOver;

	private MissionsManager missions;

	private int currentHighestDrift;

	/// <summary>
	/// Assumes a GameObject named "_Missions" carrying a MissionsManager exists in the scene.
	/// </summary>
	private void Awake()
	{
		missions = GameObject.Find("_Missions").GetComponent<MissionsManager>();
	}

	private void OnEnable()
	{
		CarImpact.CarImpacted += DamageResetScore;
	}

	private void OnDisable()
	{
		CarImpact.CarImpacted -= DamageResetScore;
	}

	public void DisplayCoin()
	{
		if (gameOver && !gameOver.GameFinished && ScoreDisplay)
		{
			ScoreDisplay.ScoreUpdate();
		}
	}

	/// <summary>
	/// Does nothing once the game is finished. Records are updated only when SelectedStage is
	/// stored; the key is "StageMaxDrift" plus the stage number, so stage 3 uses "StageMaxDrift3".
	/// With a stored best of 500 and a current score of 800, the stored value becomes 800.
	/// </summary>
	public void ConfirmScore()
	{
		if (gameOver && !gameOver.GameFinished)
		{
			if (PlayerPrefs.HasKey("SelectedStage"))
			{
				int maxDrift = 0;
				if (PlayerPrefs.HasKey("StageMaxDrift" + PlayerPrefs.GetInt("SelectedStage").ToString()))
				{
					maxDrift = PlayerPrefs.GetInt("StageMaxDrift" + PlayerPrefs.GetInt("SelectedStage").ToString());
				}
				else
				{
					// Creates the key with zero on first use, so the comparison below always has a
					// stored value to beat.
					PlayerPrefs.SetInt("StageMaxDrift" + PlayerPrefs.GetInt("SelectedStage").ToString(), 0);
					maxDrift = 0;
				}
				if (ScoreDisplay.CurrentScore > maxDrift)
				{
					PlayerPrefs.SetInt("StageMaxDrift" + PlayerPrefs.GetInt("SelectedStage").ToString(), ScoreDisplay.CurrentScore);
				}
				// currentHighestDrift is the best score during this component's lifetime and is
				// not saved.
				if (currentHighestDrift < ScoreDisplay.CurrentScore)
				{
					currentHighestDrift = ScoreDisplay.CurrentScore;
				}
				if (highestDriftScore != null)
				{
					highestDriftScore.text = currentHighestDrift.ToString();
					highestDriftScore.Commit();
				}
			}
			if (missions != null)
			{
				missions.CheckMissions(MissionActions.Drift, MissionGoals.DriftScore, ScoreDisplay.CurrentScore);
			}
			// The score is banked before the reset, so the value added is the same one just
			// checked against the records.
			FinalDisplay.AddScore(ScoreDisplay.CurrentScore);
			ScoreDisplay.ScoreReset();
		}
	}

	/// <summary>
	/// Subscribed to CarImpacted, so a collision discards the drift score that has not been
	/// confirmed.
	/// </summary>
	public void DamageResetScore()
	{
		ScoreDisplay.ScoreReset();
	}
}
