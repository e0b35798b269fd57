/*
 * Ends a run and offers a paid revive. EndGame adds the score to the lifetime total and the stage
 * best, stops the Timer, and shows the popup with one of several end texts. It also disables car
 * input, may show an ad, and checks the Facebook score. ContinuePlay reverses this: it refills
 * fuel, repairs damage, restarts the timer and charges RevivePrice from the score. GameFinished is
 * shared with FuelBar, PauseMenu and Tutorial.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;

public class GameOver : MonoBehaviour {
	public Vector3 StartPosition;
	public Vector3 DisplayPosition = new Vector3(0,0,-1f);
	public bool GameFinished;
	public int RevivePrice =  500;
	public GameObject[] finishedTexts;
	public GameObject carInput;
	public FuelBar fuelBar;
	public DamageBar damageBar;
	public CoinsScore finalScore;
	public CoinsScore currentScore;
	public CoinsScore driftscore;
	public int TotalScore;
	public Timer timer;
	public TextSlideEffect[] slideEffect;
	private MissionsManager missions;
	private int savedScore;

	void Awake () {
		missions = GameObject.Find("_Missions").GetComponent<MissionsManager>();
		FacebookCombo.init ();
		Time.timeScale = 1.0f;
	}

	void Start () {
		StartPosition = gameObject.transform.localPosition;
		GameFinished = false;
	}

	/// <summary>
	/// Calls made while GameFinished is true do nothing, so EndGame acts once per run, or once more
	/// after each ContinuePlay.
	/// </summary>
	public void EndGame (int endState = 0) {
		if(!GameFinished) {
			GameFinished = true;
			if(currentScore && driftscore) {
				// If either score component is missing, TotalScore keeps its earlier value.
				TotalScore = currentScore.CurrentScore + driftscore.CurrentScore;
			}
			// Adds to the lifetime total what the run gained since it was last added, so a revived
			// run that ends again counts once.
			PlayerPrefs.SetInt("TotalScore", PlayerPrefs.GetInt("TotalScore", 0) + TotalScore - savedScore);
			savedScore = TotalScore;
			if(missions) {
				missions.CheckMissions(MissionActions.Collect, MissionGoals.PerMissionCoins, TotalScore);
			}
			if(timer) {
				timer.StopTimer();
			}
			if(PlayerPrefs.HasKey("SelectedStage")) {
				int maxScore = 0;
				// Keeps a best score per selected stage and creates the key with 0 on first use.
				if(PlayerPrefs.HasKey("StageMaxScore" + PlayerPrefs.GetInt("SelectedStage").ToString())) {
					maxScore = PlayerPrefs.GetInt("StageMaxScore" + PlayerPrefs.GetInt("SelectedStage").ToString());
				} else {
					PlayerPrefs.SetInt("StageMaxScore" + PlayerPrefs.GetInt("SelectedStage").ToString(), 0);
					maxScore = 0;
				}
				if(TotalScore > maxScore) {
					PlayerPrefs.SetInt("StageMaxScore" + PlayerPrefs.GetInt("SelectedStage").ToString(), TotalScore);
				}
			}
			if(finalScore) {
				finalScore.ShowScore(TotalScore);
				// Folds the drift into currentScore, so the revive charge is taken from the full
				// total.
				currentScore.SetScore(TotalScore);
			}
			if(finishedTexts.Length > 0) {
				for(int i=0;i<finishedTexts.Length; i++) {
					// endState picks which end text shows; an index past the array hides them all.
					if(i == endState) {
						finishedTexts[i].renderer.enabled = true;
					} else {
						finishedTexts[i].renderer.enabled = false;
					}
				}
			}
			DisplayPopup();
			if(carInput) {
				carInput.SendMessage("DisableInput", SendMessageOptions.DontRequireReceiver);
			}
			if(AdMob.isInterstitalReady()) {
				AdMob.displayInterstital();
			}
			fbSendScore ();
			for(int i=0; i < slideEffect.Length; i++) {
				if(slideEffect[i] != null) {
					slideEffect[i].PlayEffect();
				}
			}
		}
	}
	
	public void ReturnHome () {
		if(GameFinished) {
			PlayerPrefs.DeleteKey("PlayStage");
			Application.LoadLevel ("Loading");
		}
	}

	public void PostScore () {
		if (FacebookCombo.isSessionValid ()) {
			var mediaAttach = new Dictionary<string, object> () {
				{ "link", "https://play.google.com/store/apps/developer?id=Example+Games"},
				{ "name", " لقد حصلت على هذه النقاط  " + TotalScore.ToString() },
				{ "picture", "https://images.example/share.jpg" },
				{ "caption", "لقد قمت بتجميع هذه النقاط في ملك التفحيط , هل تستطيع أن تغلبني" },
				{ "description", " لقد قمت بتجميع هذه النقاط في ملك التفحيط , هل تستطيع أن تغلبني " }
			};
			FacebookCombo.showFacebookShareDialog(mediaAttach);
		}
	}

	void fbSendScore () {
		if (FacebookCombo.isSessionValid ()) {
			var path = "me/scores";
			var parameters = new Dictionary<string,object>();
			parameters["score"] = TotalScore.ToString();
			
			// Reads the player's stored score; the handler posts TotalScore only when it is
			// higher.
			Facebook.instance.graphRequest( path, HTTPVerb.GET, fbSendScoreCompletionHandler );
		}
	}

	void fbSendScoreCompletionHandler (string error, object result) {
		Debug.Log( "Facebook >> OnGetScoreComplete" );
		Debug.Log( " >>> result: " + result );
		Utils.logObject( result );
		
		if( error != null )
		{
			Debug.LogError( error );
		}
		else if( result != null && result is System.Collections.IDictionary )
		{
			Debug.Log( "Result is IDictionary" );
			var dict = result as System.Collections.IDictionary;
			var list = dict["data"] as System.Collections.IList;
			if(list != null) {
				try {
					// Compares against the first entry of data. If decoding fails or the list is
					// empty, the catch posts the score anyway.
					var rankData = Json.decodeObject<UserScore>( list[0] );
					if(TotalScore > rankData.score) {
						Facebook.instance.postScore(TotalScore, (didPost) =>
                        {
                            Debug.Log("score did post: " + didPost);
                        });
					}
				} catch {
					Facebook.instance.postScore(TotalScore, (didPost) =>
                        {
                            Debug.Log("score did post: " + didPost);
                        });
				}
			}
		}
	}

	public void ContinuePlay () {
		// A total of 700 with a price of 500 revives and leaves 200. Below 500 nothing happens.
		if(TotalScore >= RevivePrice) {
			GameFinished = false;
			if(fuelBar) {
				fuelBar.FuelRefill();
			}
			if(damageBar) {
				damageBar.RepairDamage();
			}
			// GameFinished is now false, so this moves the popup back to StartPosition.
			DisplayPopup();
			if(carInput) {
				carInput.SendMessage("EnableInput", SendMessageOptions.DontRequireReceiver);
			}
			if(timer) {
				timer.StartTimer();
			}
			// The drift is already in the score since EndGame.
			driftscore.ScoreReset();
			currentScore.SubtractScore(RevivePrice);
		}
	}

	/// <summary>
	/// Moves this object on screen while the run is over and back to its start position otherwise.
	/// </summary>
	public void DisplayPopup () {
		if(GameFinished) {
			gameObject.transform.localPosition = DisplayPosition;
		} else {
			gameObject.transform.localPosition = StartPosition;
		}
	}
}
