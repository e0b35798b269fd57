/*
 * Keeps up to three active missions in PlayerPrefs slots Active1 to Active3 and rewards them.
 * MissionsStart, run at Start, clears the slots, fills them in list order with missions that have
 * no Mission key, and writes each slot's reward and description into the matching display row,
 * blanking the rest. Game code then calls CheckMissions with an action, goal and value; each
 * active slot whose mission matches both and reaches goalAmount, or equals it for an exact check,
 * gets a Reward key holding the mission index, and the first such success per slot shows the
 * success popup.
 */
using UnityEngine;
using System.Collections;

//GAME SPECIFIC - are the different types of things that can be asked in a mission
public enum MissionActions  {Collect, PickRepair, CarDestroy, Drift, Survive, BuyCarNo, Upgrade, Buy}
public enum MissionGoals    {Car, Color, CarGP, PerMissionCoins, Time, Distance, DriftScore, Fuel, Duration, Engine, Tire, Health, Tank, Level };
public enum MissionReward   {gold, rating};

[System.Serializable]
public class Mission 
{
	public MissionActions missionAction; 
	public MissionGoals missionGoal;
	public int goalAmount = 0;
	
	public string missionDescription;
	public MissionReward rewardType;
	public int rewardAmount = 0;
}
public class MissionsManager : MonoBehaviour {
	
	//Mission List to Choose From
	public Mission[] missions;
	
	public DisplayMission[] displayMission;
	public Transform MissionSuccessDisplay;
	public ArabicDisplay MissionDetails;
	
	public int TotalChecked = 1;
	
	public bool MissionsEnabled = true;
	
	
	void Start () {
		MissionsStart();
	}
	
	public void MissionsStart()
	{		
		if(MissionsEnabled)
		{
			// Cleared first, so a slot left from an earlier pick does not survive when fewer than
			// three missions remain.
			PlayerPrefs.DeleteKey("Active1");
			PlayerPrefs.DeleteKey("Active2");
			PlayerPrefs.DeleteKey("Active3");
			
			TotalChecked = 1;
			for(int i = 0; i < missions.Length; i++)
		    {
		    	//Choose missions active... active can be repeated is fine
		    	if(!(PlayerPrefs.HasKey("Mission"+i.ToString())))
		    	{
		    		// Slots fill in list order: if Mission0 and Mission2 exist, slots 1, 2 and 3
		    		// get missions 1, 3 and 4.
		    		PlayerPrefs.SetInt("Active"+TotalChecked.ToString(), i); 
		    		TotalChecked++;
		    		
		    		if(TotalChecked > 3)	break;	//cant do any more checks since there is only 3
		    	}
		    }
			//loops and displays missions
			for(int i = 0; i < displayMission.Length; i++)
			{
				int ActiveTarget = i+1;
				if(PlayerPrefs.HasKey("Active"+ActiveTarget.ToString()))
				{
					if(displayMission[i])
					{
						displayMission[i].MissionInfo(missions[PlayerPrefs.GetInt("Active"+ActiveTarget.ToString())].rewardAmount.ToString(),missions[PlayerPrefs.GetInt("Active"+ActiveTarget.ToString())].missionDescription);
					}
				}
				else
				{
					if(displayMission[i])
					displayMission[i].MissionInfo(string.Empty, string.Empty);
				}
			}
		}
		else
		{
			for(int i = 0; i < displayMission.Length; i++)
			{
				if(displayMission[i])
				displayMission[i].MissionInfo(string.Empty, string.Empty);
			}
		}
	}
	
	public void CheckMissions(MissionActions mAction, MissionGoals mGoal, float checkValue, bool ExactCheck = false)
	{
		if(MissionsEnabled)
		{
			for(int i = 1; i <= 3; i++)
			{
				if(PlayerPrefs.HasKey("Active"+i.ToString()))
				{
					int ActiveTarget = 0;
					ActiveTarget = PlayerPrefs.GetInt("Active"+i.ToString());
					
					if(ActiveTarget < missions.Length) 
					{
						ProcessMission(ActiveTarget, mAction, mGoal, checkValue, i, ExactCheck);
					}
				}
			}
		}
	}
	
	void ProcessMission(int mId, MissionActions mAction, MissionGoals mGoal, float checkValue, int activeId = 1, bool ExactCheck = false)
	{
		if(missions[mId].missionAction == mAction)
		{
			if(missions[mId].missionGoal == mGoal)
			{
				if(ExactCheck)
				{
					// An exact compare of a float with the int goal: 20.5 never equals 20.
					if(checkValue == missions[mId].goalAmount)
					{
						//Mission Done, Give out Reward
						Debug.Log("Exact Reward Mission"+activeId.ToString()+mId.ToString());
						// Only the popup waits on the missing key; the Reward key is written on
						// every success.
						if(!PlayerPrefs.HasKey("Reward"+activeId.ToString()))
						StartCoroutine(DisplayInGameMission(mId));
						PlayerPrefs.SetInt("Reward"+activeId.ToString(), mId);
					}
				}
				else
				{
					if(checkValue >= missions[mId].goalAmount)
					{
						//Mission Done, Give out Reward
						Debug.Log("Reward Mission"+activeId.ToString()+mId.ToString());
						if(!PlayerPrefs.HasKey("Reward"+activeId.ToString()))
						StartCoroutine(DisplayInGameMission(mId));
						PlayerPrefs.SetInt("Reward"+activeId.ToString(), mId);
					}
				}
			}
		}
	}
	
	public IEnumerator DisplayInGameMission(int mId)
	{
		MissionSuccessDisplay.localPosition = new Vector3(0, -50, 0);
		MissionDetails.ShowText(missions[mId].missionDescription);
		
		yield return new WaitForSeconds(6f);

		MissionSuccessDisplay.localPosition = new Vector3(0, 100, 0);
	}
}
