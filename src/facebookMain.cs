/*
 * Initialises the Facebook plug-in on Awake and, when asked and the session is valid, requests the
 * app's scores. The answer's data list fills the leaderboard rows in order, ranks counting from 1,
 * stopping when either rows or entries run out. An error is logged and leaves the rows unchanged.
 */
using UnityEngine;
using System.Collections;
using Prime31;

public class facebookMain : MonoBehaviour {
	
	public LeaderBoardPlayer[] leaderBoardPlayers;
	
	void Awake()
	{
		FacebookCombo.init();
	}
	
	public void DisplayLeaderBoard()
	{
		if(FacebookCombo.isSessionValid())
		{
			Facebook.instance.graphRequest("app/scores", HTTPVerb.GET, LeaderBoardCompletionHandler);
		}
	}
	
	void LeaderBoardCompletionHandler(string error, object result)
	{
		if(error != null)
		{
			Debug.LogError(error);
			return;
		}
		var list = (result as IDictionary)["data"] as IList;
		for(int i = 0; i < leaderBoardPlayers.Length && i < list.Count; i++)
		{
			var rankData = Json.decodeObject<UserScore>(list[i]);
			leaderBoardPlayers[i].DisplayDetails(rankData.user.name, (i+1).ToString(), rankData.score.ToString(), rankData.user.id);
		}
	}
}
