// Stand-ins for Prime31's AdMob, Google in-app billing and Facebook plug-ins. These are ad, billing
// and sign-in services and are not rebuilt: ads are logged, billing answers unpaid, and Facebook is
// one signed-in stand-in player whose posted score is kept for the length of a run of the program.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public enum AdMobBanner { Banner }

public enum AdMobLocation { BottomCenter }

public static class AdMob
{
	static bool interstitialReady;

	public static void init(string androidPublisherId, string iosPublisherId) { Debug.Log("AdMob: init"); }

	public static void setTestDevices(string[] testDevices) { Debug.Log("AdMob: test devices " + string.Join(", ", testDevices)); }

	public static void createBanner(string androidUnitId, string iosUnitId, AdMobBanner type, AdMobLocation location)
	{
		Debug.Log("AdMob: banner created, " + type + " at " + location);
	}

	public static void destroyBanner() { Debug.Log("AdMob: banner destroyed"); }

	public static void requestInterstital(string androidUnitId, string iosUnitId)
	{
		interstitialReady = true;
		Debug.Log("AdMob: interstitial requested");
	}

	public static bool isInterstitalReady() { return interstitialReady; }

	public static void displayInterstital()
	{
		interstitialReady = false;
		Debug.Log("AdMob: interstitial shown");
	}
}

public static class GoogleIAB
{
	public static void queryInventory(string[] skus) { Debug.Log("GoogleIAB: inventory of " + string.Join(", ", skus)); }
}

public static class InAppManager
{
	static string publicKey;

	// Billing answers unpaid; only the tests may switch this.
	internal static bool paid;

	public static void init(string key) { publicKey = key; }

	public static void purchaseConsumableProduct(string productId, Action<bool> completion)
	{
		Debug.Log("Billing: " + productId + (paid ? " paid" : " not paid"));
		completion(paid);
	}
}

namespace Prime31
{
	public enum HTTPVerb { GET, POST }

	public static class FacebookCombo
	{
		static bool signedIn;

		public static void init() { signedIn = true; }

		public static bool isSessionValid() { return signedIn; }

		public static void showFacebookShareDialog(Dictionary<string, object> parameters)
		{
			Debug.Log("Facebook: share " + string.Join(" | ", parameters.Values));
		}
	}

	public class Facebook
	{
		public static readonly Facebook instance = new Facebook();
		int? playerScore;

		public void postScore(int score, Action<bool> completion)
		{
			playerScore = score;
			Debug.Log("Facebook: score " + score + " posted");
			completion(true);
		}

		// "me/scores" and "app/scores" answer the scores kept, best first: here the one player's.
		public void graphRequest(string graphPath, HTTPVerb httpMethod, Action<string, object> completionHandler)
		{
			if (graphPath != "me/scores" && graphPath != "app/scores")
			{
				completionHandler("unknown graph path " + graphPath, null);
				return;
			}
			var data = new List<object>();
			if (playerScore.HasValue)
			{
				var user = new Dictionary<string, object> { { "name", "لاعب" }, { "id", "1" } };
				data.Add(new Dictionary<string, object> { { "score", playerScore.Value }, { "user", user } });
			}
			completionHandler(null, new Dictionary<string, object> { { "data", data } });
		}
	}

	public static class Json
	{
		public static T decodeObject<T>(object jsonObject)
		{
			return JsonSerializer.Deserialize<T>(JsonSerializer.Serialize(jsonObject), new JsonSerializerOptions { IncludeFields = true });
		}
	}

	public static class Utils
	{
		public static void logObject(object obj) { Debug.Log(JsonSerializer.Serialize(obj)); }
	}
}
