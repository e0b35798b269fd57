/*
 * Shows the car's remaining damage capacity as a row of slice sprites. Each CarImpacted event
 * hides one slice, and a repair pickup shows them all again. An impact when none are left reports
 * the car destroyed to missions and ends the game.
 */
using UnityEngine;

public class DamageBar : MonoBehaviour {
	
	public tk2dSprite DamageSlice;
	public Transform HoldingBar;
	
	public int totalDamage = 0;
	public int DisplaySpace = 25;
	
	public tk2dSprite[] DamageBarDisplay;
	private int activeDamage = 0;
	public GameOver gameOver;
	
	void OnEnable()
	{
		RepairPickUp.RepairCollected += RepairDamage;
		CarImpact.CarImpacted += RemoveDamageBar;
	}
	
	void OnDisable()
	{
		RepairPickUp.RepairCollected -= RepairDamage;
		CarImpact.CarImpacted -= RemoveDamageBar;
	}
	
	MissionsManager missions;
	void Awake()
	{
		missions = GameObject.Find("_Missions").GetComponent<MissionsManager>();
		
		// The slice count comes from the CarRepair key for the current PlayCar, defaulting to 2,
		// so a car with no saved key gets two slices.
		totalDamage = PlayerPrefs.GetInt("CarRepair"+ PlayerPrefs.GetInt("PlayCar" , 0).ToString(), 2);
		DamageBarDisplay = new tk2dSprite[totalDamage];
		activeDamage = totalDamage - 1;

		DamageBarDisplay[0] = DamageSlice;
		
		// Each clone sits DisplaySpace to the left of the previous one; with 25, slice 2 is 50
		// left of slice 0.
		for(int i = 1; i < DamageBarDisplay.Length; i++)
		{
			DamageBarDisplay[i] = Instantiate(DamageSlice, new Vector3(0,0,0), Quaternion.identity) as tk2dSprite;
			DamageBarDisplay[i].transform.parent = HoldingBar;
			DamageBarDisplay[i].transform.localPosition = new Vector3(DamageBarDisplay[i-1].transform.localPosition.x-DisplaySpace, 0,0);
		}
	}
	
	void RemoveDamageBar()
	{
		// Slices are hidden from the last-created, leftmost one back to index 0; only an impact
		// after all are hidden ends the game.
		if(activeDamage >= 0)
		{
			DamageBarDisplay[activeDamage].gameObject.renderer.enabled = false;
			activeDamage--;
		}
		else
		{
			if(gameOver)
			{
				//do damage
				if(missions != null)
				{
					missions.CheckMissions(MissionActions.CarDestroy, MissionGoals.Car, PlayerPrefs.GetInt("PlayCar", 0), true);
				}
					
				gameOver.EndGame(1);
			}
		}
	}
	
	public void RepairDamage()
	{
		for(int i = 0; i < DamageBarDisplay.Length; i++)
			DamageBarDisplay[i].gameObject.renderer.enabled = true;
			
		activeDamage = totalDamage - 1;
	}
}
