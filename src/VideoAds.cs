using UnityEngine;

public class VideoAds : MonoBehaviour
{
	public MainMenuManager mainMenuManager;

	public Transform noServicePopUp;

	public int watchReward = 200;

	private bool _campaignsAvailable;

	private void Awake()
	{
		UnityAds.setCampaignsAvailableDelegate(new UnityAds.UnityAdsCampaignsAvailable(UnityAdsCampaignsAvailable));
		UnityAds.setHideDelegate(new UnityAds.UnityAdsHide(UnityAdsHide));
		UnityAds.setShowDelegate(new UnityAds.UnityAdsShow(UnityAdsShow));
		UnityAds.setCampaignsFetchFailedDelegate(new UnityAds.UnityAdsCampaignsFetchFailed(UnityAdsCampaignsFetchFailed));
		UnityAds.setVideoCompletedDelegate(new UnityAds.UnityAdsVideoCompleted(UnityAdsVideoCompleted));
		UnityAds.setVideoStartedDelegate(new UnityAds.UnityAdsVideoStarted(UnityAdsVideoStarted));
	}

	public void UnityAdsCampaignsAvailable()
	{
		Debug.Log((object)"ADS: CAMPAIGNS READY!");
		_campaignsAvailable = true;
	}

	public void UnityAdsCampaignsFetchFailed()
	{
		Debug.Log((object)"ADS: CAMPAIGNS FETCH FAILED!");
	}

	public void UnityAdsShow()
	{
		Debug.Log((object)"ADS: SHOW");
	}

	public void UnityAdsHide()
	{
		Debug.Log((object)"ADS: HIDE");
	}

	public void UnityAdsVideoCompleted(string rewardItemKey, bool skipped)
	{
		Debug.Log((object)("ADS: VIDEO COMPLETE : " + rewardItemKey + " - " + skipped));
		if (!skipped && Object.op_Implicit((Object)(object)mainMenuManager))
		{
			mainMenuManager.GiveGold(watchReward);
		}
	}

	public void UnityAdsVideoStarted()
	{
		Debug.Log((object)"ADS: VIDEO STARTED!");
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
				((MonoBehaviour)this).StartCoroutine(ShowNoService());
			}
		}
		else
		{
			((MonoBehaviour)this).StartCoroutine(ShowNoService());
		}
	}

	private System.Collections.IEnumerator ShowNoService()
	{
		if (Object.op_Implicit((Object)(object)noServicePopUp))
		{
			noServicePopUp.localPosition = Vector3.zero;
		}
		yield return (object)new WaitForSeconds(3f);
		if (Object.op_Implicit((Object)(object)noServicePopUp))
		{
			noServicePopUp.localPosition = new Vector3(0f, 2000f, 0f);
		}
	}
}
