using UnityEngine;
using System.Collections;

/// <summary>
/// Pays out pending mission rewards when the popup it sits on starts. For each of the keys Reward1
/// to Reward3 that exists, it marks that mission complete, grants its gold, shows it in the reward
/// popup for five seconds and deletes the key. Afterwards the popup is moved off-screen and
/// missions are restarted.
/// </summary>
public class MissionsRewarding : MonoBehaviour {
	
	public Transform MissionRewardPopup;
	public MainMenuManager mainMenuManager;
	public MissionsManager missionManager;
	
	public DisplayMission displayMission;
	public Vector3 HideObject = new Vector3(3000,0,0); 
		
	void Start()
	{
		DoReward();
	}
	public void DoReward () {
		
		StartCoroutine("RewardMissions");
	}
	
	IEnumerator RewardMissions()
	{
		//do mission reward here [this script is attached to win/damage/time up popup to reward missions]
		//Check the reward mission to give
		for(int i = 1; i <= 3; i++)
		{
			if(PlayerPrefs.HasKey("Reward"+i.ToString()))
			{ 
				Debug.Log("Mission"+PlayerPrefs.GetInt("Reward"+i.ToString()).ToString());
				// The key holds an index into missionManager.missions: Reward2 = 4 sets Mission4
				// to 1 and pays missions[4].rewardAmount.
				PlayerPrefs.SetInt("Mission"+PlayerPrefs.GetInt("Reward"+i.ToString()).ToString(), 1);
				
				//Reward 
				if(mainMenuManager)
				{
					mainMenuManager.GiveGold(missionManager.missions[PlayerPrefs.GetInt("Reward"+i.ToString())].rewardAmount);
				}
				//Display Reward
				if(MissionRewardPopup)
				{
					MissionRewardPopup.localPosition = Vector3.zero;
					
					if(displayMission)
					{
						displayMission.MissionInfo(missionManager.missions[PlayerPrefs.GetInt("Reward"+i.ToString())].rewardAmount.ToString(), 
													missionManager.missions[PlayerPrefs.GetInt("Reward"+i.ToString())].missionDescription);
					}
				}
				
				//Delete Reward invoked PlayerPref
				PlayerPrefs.DeleteKey("Reward"+i.ToString());
				
				yield return new WaitForSeconds(5f);
			}
		}
		
		// Runs even when no rewards were pending.
		if(MissionRewardPopup)
		{
			MissionRewardPopup.localPosition = HideObject;
		}
		missionManager.MissionsStart();
	}
}
