/*
 * Fills one leaderboard row with name, rank and score, then fetches the user's Facebook profile
 * picture into the avatar's material texture.
 */
using UnityEngine;
using System.Collections;

public class LeaderBoardPlayer : MonoBehaviour {
	
	public PlayerNameDisplay playerName;
	public tk2dTextMesh playerRank;
	public tk2dTextMesh playerScore;
	public GameObject avatar;
	
	public void DisplayDetails(string pName, string pRank, string pScore = "", string userid = "")
	{
		if(playerName != null)
		{
			playerName.PlayerInfo(pName);
		}
		
		if(playerRank != null)
		{
			playerRank.text = pRank;
			playerRank.Commit();
		}
		
		if(playerScore != null)
		{
			playerScore.text = pScore;
			playerScore.Commit();
		}
		
		StartCoroutine(LoadAvatar(userid));
	}
	
	/// <summary>
	/// Waits up to four seconds of frame time; on timeout the avatar is left unchanged.
	/// </summary>
	IEnumerator LoadAvatar (string userId) {
	    const float timeOut = 4;
	   
	    WWW www = new WWW("http://graph.facebook.com/" + userId + "/picture?type=normal");
	   
	    float elapsedTime = 0.0f;
	   
	    while (!www.isDone) {
	        elapsedTime += Time.deltaTime;
	       
	        if (elapsedTime >= timeOut) break;
	        yield return null;
	    }
	   
	    if (!string.IsNullOrEmpty(www.error)) {
	        Debug.Log ("Error attempting to load profile image: " + www.error);
	    } else if (avatar != null && www.isDone) {
	        avatar.renderer.material.mainTexture = www.texture;
	    }
	    // Releases the request whether it succeeded, failed or timed out.
	    www.Dispose();
	}
}
