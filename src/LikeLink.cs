/*
 * Opens a link and, the first time, sets the "Liked" flag and grants goldReward through the main
 * menu; the like sprite is hidden once the flag exists.
 */
using UnityEngine;

public class LikeLink : MonoBehaviour
{
	public tk2dSprite likeSprite;

	public MainMenuManager mainmenuManager;

	public string linkTo = "http://itunes.com/apps/velsavia-inc.";

	public int goldReward = 1000;

	private void Start()
	{
		if (PlayerPrefs.HasKey("Liked") && likeSprite != null)
		{
			likeSprite.gameObject.SetActive(false);
		}
	}

	private void GoToLink()
	{
		Application.OpenURL(linkTo);
		if (likeSprite != null)
		{
			likeSprite.gameObject.SetActive(false);
		}
		// The flag makes the reward one-time. If mainmenuManager is null, neither the flag nor the
		// gold is written, so a later click can still pay out.
		if (!PlayerPrefs.HasKey("Liked") && mainmenuManager != null)
		{
			PlayerPrefs.SetInt("Liked", 1);
			mainmenuManager.GiveGold(goldReward);
		}
	}
}
