/*
 * Counts play time while running and splits it into minutes, seconds and tenths. StopTimer shows
 * the time and reports it to missions. It also saves a per-stage best time.
 */
using UnityEngine;

public class Timer : MonoBehaviour {
	public int minutes;
	public int seconds;
	public int fraction;
	public float startTime;
	public float playTime;
	private bool go = false;
	public tk2dTextMesh timeDisplay;
	private string DisplayTime;
	private MissionsManager missions;

	void Awake () {
		missions = GameObject.Find("_Missions").GetComponent<MissionsManager>();
	}

	void Start () {
		StartTimer();
	}

	void Update () {
		if(go) {
			// 75.4 seconds gives minutes 1, seconds 15 and fraction 4.
			playTime = Time.time - startTime;
			minutes = (int) playTime / 60;
			seconds = (int) playTime % 60;
			fraction = (int) (playTime * 10) % 10;
		}
	}

	public void StartTimer () {
		// Goes on from the time already played, so a revived run keeps its time.
		startTime = Time.time - playTime;
		go = true;
	}

	public void StopTimer () {
		// Uses the split values from the last Update rather than recomputing them from playTime.
		DisplayTime = System.String.Format("{0}:{1}.{2}", minutes, seconds, fraction);
		if(timeDisplay) {
			timeDisplay.text = DisplayTime;
			timeDisplay.Commit();
		}
		if(missions) {
			missions.CheckMissions(MissionActions.Survive, MissionGoals.Duration, playTime);
		}
		if(PlayerPrefs.HasKey("SelectedStage")) {
			float maxTime = 0f;
			if(PlayerPrefs.HasKey("StageMaxTime" + PlayerPrefs.GetInt("SelectedStage").ToString())) {
				maxTime = PlayerPrefs.GetFloat("StageMaxTime" + PlayerPrefs.GetInt("SelectedStage").ToString());
				} else {
					PlayerPrefs.SetFloat("StageMaxTime" + PlayerPrefs.GetInt("SelectedStage").ToString(), 0f);
					maxTime = 0f;
				}
			// Stores the longest time per selected stage, creating the key with 0 on first use.
			if(playTime > maxTime) {
				PlayerPrefs.SetFloat("StageMaxTime" + PlayerPrefs.GetInt("SelectedStage").ToString(), playTime);
			}
		}
		go = false;
	}
}
