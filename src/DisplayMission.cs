/*
 * Fills a mission popup: the reward amount goes in as plain text and the description through
 * ArabicDisplay, each skipped if unassigned.
 */
using UnityEngine;

public class DisplayMission : MonoBehaviour {
	
	public tk2dTextMesh rewardText;
	public ArabicDisplay missionText;
	
	public void MissionInfo(string rewardAmount, string missionDescription)
	{
		if(rewardText != null)
		{
			rewardText.text = rewardAmount;
			rewardText.Commit();
		}
			
		if(missionText)
		{
			missionText.ShowText(missionDescription);
		}
	}
}
