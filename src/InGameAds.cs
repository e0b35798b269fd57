/*
 * Start initializes in-app billing with a public key. OnEnable initializes AdMob with test
 * devices, optionally creates a bottom-center banner, and requests an interstitial if none is
 * ready. OnDisable destroys the banner.
 */
using UnityEngine;

public class InGameAds : MonoBehaviour
{
	public bool EnableAdmobBanner;

	private void Start()
	{
		string publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		InAppManager.init(publicKey);
	}

	private void OnEnable()
	{
		AdMob.init("YOUR_ADMOB_APP_ID_1", "YOUR_ADMOB_APP_ID_2");
		AdMob.setTestDevices(new string[] { "YOUR_TEST_DEVICE_ID" });
		if (EnableAdmobBanner)
		{
			AdMob.createBanner("YOUR_BANNER_AD_UNIT_ID_1", "YOUR_BANNER_AD_UNIT_ID_2", AdMobBanner.Banner, AdMobLocation.BottomCenter);
		}
		StartCoroutine(RequestInterstital());
	}

	/// <summary>
	/// Makes the request before its single yield, so the coroutine ends one frame later.
	/// </summary>
	public System.Collections.IEnumerator RequestInterstital()
	{
		if (!AdMob.isInterstitalReady())
		{
			AdMob.requestInterstital("YOUR_INTERSTITIAL_AD_UNIT_ID_1", "YOUR_INTERSTITIAL_AD_UNIT_ID_2");
		}
		yield return null;
	}

	public void ShowInterstital()
	{
		// Displays the interstitial only if one has finished loading; otherwise the call does
		// nothing.
		if (AdMob.isInterstitalReady())
		{
			AdMob.displayInterstital();
		}
	}

	private void OnDisable()
	{
		AdMob.destroyBanner();
	}
}
