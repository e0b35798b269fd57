/*
 * Registers Unity Ads callbacks in Awake, and the campaigns-available callback sets a flag that
 * ShowAds checks. ShowAds plays the default zone only when campaigns are available and showing is
 * allowed; otherwise it shows a no-service popup for 3 seconds. A completed, unskipped video
 * grants watchReward gold through the main menu.
 */
using UnityEngine;

public class VideoAds : MonoBehaviour
{
	public MainMenuManager mainMenuManager;

	public Transform noServicePopUp;

	public int watchReward = 200;

	/// <summary>
	/// Only ever set to true and never reset.
	/// </summary>
	private bool _campaignsAvailable;

	private void Awake()
	{
		UnityAds.setCampaignsAvailableDelegate(UnityAdsCampaignsAvailable);
		UnityAds.setHideDelegate(UnityAdsHide);
		UnityAds.setShowDelegate(UnityAdsShow);
		UnityAds.setCampaignsFetchFailedDelegate(UnityAdsCampaignsFetchFailed);
		UnityAds.setVideoCompletedDelegate(UnityAdsVideoCompleted);
		UnityAds.setVideoStartedDelegate(UnityAdsVideoStarted);
	}

	public void UnityAdsCampaignsAvailable()
	{
		Debug.Log("ADS: CAMPAIGNS READY!");
		_campaignsAvailable = true;
	}

	public void UnityAdsCampaignsFetchFailed()
	{
		Debug.Log("ADS: CAMPAIGNS FETCH FAILED!");
	}

	public void UnityAdsShow()
	{
		Debug.Log("ADS: SHOW");
	}

	public void UnityAdsHide()
	{
		Debug.Log("ADS: HIDE");
	}

	public void UnityAdsVideoCompleted(string rewardItemKey, bool skipped)
	{
		Debug.Log("ADS: VIDEO COMPLETE : " + rewardItemKey + " - " + skipped);
		// Skipped videos and a missing menu manager pay nothing.
		if (!skipped && mainMenuManager)
		{
			mainMenuManager.GiveGold(watchReward);
		}
	}

	public void UnityAdsVideoStarted()
	{
		Debug.Log("ADS: VIDEO STARTED!");
	}

	public void ShowAds()
	{
		if (_campaignsAvailable)
		{
			if (UnityAds.canShowAds() && UnityAds.canShow())
			{
				UnityAds.show("defaultVideoAndPictureZone");
			}
			else
			{
				StartCoroutine(ShowNoService());
			}
		}
		else
		{
			StartCoroutine(ShowNoService());
		}
	}

	/// <summary>
	/// Shows the popup by moving it to its parent's origin, then after 3 seconds moves it 2000
	/// units up.
	/// </summary>
	private System.Collections.IEnumerator ShowNoService()
	{
		if (noServicePopUp)
		{
			noServicePopUp.localPosition = Vector3.zero;
		}
		yield return new WaitForSeconds(3f);
		if (noServicePopUp)
		{
			noServicePopUp.localPosition = new Vector3(0f, 2000f, 0f);
		}
	}
}
