/*
 * Keeps the coin score and its tk2d display. Each CoinCollected event adds CoinValue. AddScore and
 * SubtractScore show a temporary "+n" or " - n" suffix, and two seconds later DisplayText redraws
 * the plain total and reports it to the missions manager. Awake requires a _Missions object with a
 * MissionsManager.
 */
using UnityEngine;

public class CoinsScore : MonoBehaviour {

	public tk2dTextMesh ScoreDisplay;
	public int CurrentScore = 0;
	public int CoinValue = 10;
	public bool DisableCoinCounting = false;
	
	public AudioClip ScoreAddAudio;
	public AudioClip ScoreCountAudio;
	
	void OnEnable()
	{
		// Coin events are counted only if DisableCoinCounting is false when the component is
		// enabled.
		if(!DisableCoinCounting)
		CoinCollect.CoinCollected += ScoreUpdate; 
	}
	
	void OnDisable()
	{
		if(!DisableCoinCounting)
		CoinCollect.CoinCollected -= ScoreUpdate;
	}

	MissionsManager missions;
	void Awake()
	{
		missions = GameObject.Find("_Missions").GetComponent<MissionsManager>();
	}

	// Use this for initialization
	void Start () {	
		ScoreDisplay.text = CurrentScore.ToString();
		ScoreDisplay.Commit();
	}
	
	public void ScoreUpdate () 
	{
		CurrentScore += CoinValue;
		ScoreDisplay.text = CurrentScore.ToString();
		ScoreDisplay.Commit();
		
		if(ScoreCountAudio && audio)
			audio.PlayOneShot(ScoreCountAudio, 0.5f);
	}
	
	public void AddScore(int Score)
	{
		if(Score>0)
		{
			// Appends to the current text: "120" with Score 30 shows "120 +30" until DisplayText
			// shows 150.
			ScoreDisplay.text = ScoreDisplay.text+" +"+Score.ToString();
			
			if(ScoreAddAudio && audio)
			audio.PlayOneShot(ScoreAddAudio, 0.5f);
			
			ScoreDisplay.Commit();
			CurrentScore += Score;
			
			Invoke("DisplayText", 2f);
		}
	}
	
	public void SubtractScore(int Score)
	{
		// A subtraction that would take the score below zero is ignored entirely.
		if(Score <= CurrentScore)
		{
			ScoreDisplay.text = ScoreDisplay.text+" - "+Score.ToString();
			ScoreDisplay.Commit();
			CurrentScore -= Score;
			
			Invoke("DisplayText", 2f);
		}
	}
	
	public void ScoreReset()
	{
		CurrentScore = 0;
		ScoreDisplay.text = CurrentScore.ToString();
		ScoreDisplay.Commit();
	}
	
	public void SetScore(int Score)
	{
		CurrentScore = Score;
		ShowScore(Score);
	}
	
	/// <summary>
	/// Shows a value without changing CurrentScore.
	/// </summary>
	public void ShowScore(int Score)
	{	
		ScoreDisplay.text = Score.ToString();
		ScoreDisplay.Commit();
	}
	
	void DisplayText()
	{
		ScoreDisplay.text = CurrentScore.ToString();
		ScoreDisplay.Commit();
		if(missions)
		{
			missions.CheckMissions(MissionActions.Collect, MissionGoals.PerMissionCoins, CurrentScore);
		}
	}
}
