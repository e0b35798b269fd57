// Stand-in for the Unity Ads plug-in, an ad service: no video is fetched or shown. Campaigns count
// as fetched from the frame after the delegate is set, and show(zone) runs a stand-in video: show,
// video started, video completed (not skipped), hide, in turn.
using UnityEngine;

public class UnityAds : MonoBehaviour
{
	public delegate void UnityAdsCampaignsAvailable();
	public delegate void UnityAdsCampaignsFetchFailed();
	public delegate void UnityAdsShow();
	public delegate void UnityAdsHide();
	public delegate void UnityAdsVideoStarted();
	public delegate void UnityAdsVideoCompleted(string rewardItemKey, bool skipped);

	static UnityAdsCampaignsAvailable campaignsAvailable;
	static UnityAdsCampaignsFetchFailed campaignsFetchFailed;
	static UnityAdsShow shown;
	static UnityAdsHide hidden;
	static UnityAdsVideoStarted videoStarted;
	static UnityAdsVideoCompleted videoCompleted;
	static bool fetched;

	public static void setCampaignsAvailableDelegate(UnityAdsCampaignsAvailable action)
	{
		campaignsAvailable = action;
		fetched = false;
		new GameObject("UnityAds").AddComponent<UnityAds>();
	}

	public static void setCampaignsFetchFailedDelegate(UnityAdsCampaignsFetchFailed action) { campaignsFetchFailed = action; }
	public static void setShowDelegate(UnityAdsShow action) { shown = action; }
	public static void setHideDelegate(UnityAdsHide action) { hidden = action; }
	public static void setVideoStartedDelegate(UnityAdsVideoStarted action) { videoStarted = action; }
	public static void setVideoCompletedDelegate(UnityAdsVideoCompleted action) { videoCompleted = action; }

	void Start()
	{
		fetched = true;
		campaignsAvailable();
	}

	public static bool canShowAds() { return fetched; }

	public static bool canShow() { return fetched; }

	public static void show(string zoneId)
	{
		shown();
		videoStarted();
		videoCompleted(zoneId, false);
		hidden();
	}
}
