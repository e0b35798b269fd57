/*
 * Drives the game's scenes through the Play base class and checks the main menu against saved
 * progress. It covers car and stage browsing, upgrades and purchases, the shop, missions, music,
 * the leaderboard, rating, video ads and the Loading scene. Tests that need saved progress write
 * PlayerPrefs first and then call Restart, so the menu reads those values as it starts. Results
 * are read back from text meshes, sprite names, object positions, PlayerPrefs values and the
 * captured console output in screen.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	MainMenuManager Menu { get { return Get<MainMenuManager>("MainMenuManager"); } }

	// A package of the shop's list, as the shop queried it.
	string Sku(int package)
	{
		Do("MainMenuManager ShowShop", "wait 1");
		return screen.ToString().Split("GoogleIAB: inventory of ")[1].Split('\n')[0].Split(", ")[package];
	}

	[Fact]
	public void StartReadsBackSavedProgress()
	{
		PlayerPrefs.SetInt("TotalScore", 1234);
		PlayerPrefs.SetInt("CarEngine1", 4);
		PlayerPrefs.SetInt("CarLock1", 1);
		PlayerPrefs.SetInt("PlayCar", 1);
		PlayerPrefs.SetInt("SelectedStage", 2);
		PlayerPrefs.SetInt("StageMaxScore2", 777);
		PlayerPrefs.SetFloat("StageMaxTime2", 75.37f);
		Restart();
		Assert.Equal("1234", Text("Gold"));
		Assert.True(On("EngineBar4") && !On("EngineBar5"));
		// Car 1 is chosen through PlayCar and is unlocked by CarLock1, so its lock stays hidden.
		Assert.Equal(Hidden, At("CarLock"));
		// With SelectedStage 2, stage 2 sits at x 0 and stage 1 sits 1024 to the left, one screen
		// width in the stub.
		Assert.Equal(-1024f, At("Stage1").x);
		Assert.Equal(0f, At("Stage2").x);
		Assert.Equal("20000", Text("StageLockPrice"));
		Assert.Equal("777", Text("BestScore"));
		// 75.37 seconds is 1 minute and 15.37 seconds, which is shown to one decimal.
		Assert.Equal("1:15.3", Text("BestTime"));
	}

	[Fact]
	public void RateUsPopupComesEveryFifthGameUnlessRated()
	{
		foreach (var (played, rated, shown) in new[] { (5, false, true), (10, true, false), (4, false, false) })
		{
			// The prefs are cleared on each pass, so a RateUs key set in one case does not carry
			// into the next.
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetInt("TotalPlayedGames", played);
			if (rated)
			{
				PlayerPrefs.SetInt("RateUs", 1);
			}
			Restart();
			Assert.Equal(shown ? Vector3.zero : Hidden, At("RateUsPopup"));
		}
	}

	[Fact]
	public void BrowsingCarsWrapsAroundAndShowsEachCar()
	{
		PlayerPrefs.SetInt("CarEngine2", 5);
		Restart();
		// PrevCar from car 0 wraps to car 2. Car 2 is locked, which is why its lock and price
		// show.
		Do("wait 1", "MainMenuManager PrevCar", "wait 1");
		Assert.Equal(2, Menu.CurrentSelected);
		Assert.True(On("EngineBar5"));
		Assert.Equal(Vector3.zero, At("CarLock"));
		Assert.Equal("50000", Text("CarLockPrice"));
		// NextCar from the last car wraps back to car 0.
		Do("MainMenuManager NextCar", "wait 1");
		Assert.Equal(0, Menu.CurrentSelected);
		Assert.False(On("EngineBar2"));
		Assert.Equal(Hidden, At("CarLock"));
	}

	[Fact]
	public void StageSelectSlidesToTheNextStageWithItsLockAndBest()
	{
		PlayerPrefs.SetInt("StageMaxDrift1", 42);
		Restart();
		Do("wait 1", "MainMenuManager StageMenu", "wait 1.5");
		Assert.Equal(Vector3.zero, At("StageSelect"));
		Do("MainMenuManager NextStage", "wait 0.6");
		Assert.Equal(-1024f, At("Stage0").x);
		Assert.Equal(0f, At("Stage1").x);
		Assert.Equal("10000", Text("StageLockPrice"));
		Assert.Equal("42", Text("BestDrift"));
		Do("MainMenuManager PrevStage", "wait 0.6", "MainMenuManager PrevStage", "wait 0.6");
		Assert.Equal(0f, At("Stage0").x);
		Assert.Equal(Hidden, At("StageLock"));
		Do("MainMenuManager CarMenu", "wait 1.5");
		Assert.Equal(Vector3.zero, At("CarSelect"));
	}

	[Fact]
	public void StageSelectNeedsAnUnlockedCarAndStopsAtTheLastStage()
	{
		// Car 1 is locked, so StageMenu leaves the stage select hidden.
		Do("wait 1", "MainMenuManager NextCar", "wait 1", "MainMenuManager StageMenu", "wait 1.5");
		Assert.Equal(Hidden, At("StageSelect"));
		// Stage 5 is taken as the last stage: NextStage must leave it selected at x 0.
		PlayerPrefs.SetInt("SelectedStage", 5);
		Restart();
		Do("MainMenuManager NextStage", "wait 0.6");
		Assert.Equal(5, Menu.currentStageSelected);
		Assert.Equal(0f, At("Stage5").x);
	}

	[Fact]
	public void UpgradeConfirmsThePriceThenPaysAndRaisesTheLevel()
	{
		PlayerPrefs.SetInt("TotalScore", 5000);
		Restart();
		Do("MainMenuManager UpgradeTire");
		Assert.Equal(Vector3.zero, At("ConfirmPopup"));
		Assert.Equal("1000", Text("ConfirmPrice"));
		Assert.Equal("5000", Text("ConfirmGold"));
		Do("MainMenuManager ApplyUpgrade");
		// The tire level goes from 1 to 2, and the gold goes 5000 - 1000 = 4000.
		Assert.Equal(2, Pref("CarTire0"));
		Assert.Equal("4000", Text("Gold"));
		Assert.True(On("TireBar2"));
	}

	[Fact]
	public void UpgradeIsRefusedWithoutGoldOnAFullLevelOrForALockedCar()
	{
		PlayerPrefs.SetInt("TotalScore", 500);
		// Gas level 6 counts as full here, so UpgradeGas opens no confirm popup.
		PlayerPrefs.SetInt("CarGas0", 6);
		Restart();
		Do("MainMenuManager UpgradeEngine", "MainMenuManager ApplyUpgrade");
		Assert.Equal(Vector3.zero, At("NoMoneyPopup"));
		Assert.Equal(1, Pref("CarEngine0"));
		Assert.Equal(500, Pref("TotalScore"));
		Do("MainMenuManager UpgradeGas");
		Assert.Equal(Hidden, At("ConfirmPopup"));
		Do("wait 1", "MainMenuManager NextCar", "wait 1", "MainMenuManager UpgradeEngine");
		Assert.Equal(Hidden, At("ConfirmPopup"));
	}

	[Fact]
	public void BuyingALockedCarAndStageUnlocksThem()
	{
		PlayerPrefs.SetInt("TotalScore", 30000);
		Restart();
		// The gold of 30000 ends at 0. Stage 1 costs 10000 as shown earlier, so car 1 must cost
		// 20000.
		Do("wait 1", "MainMenuManager NextCar", "wait 1", "MainMenuManager BuyCar", "MainMenuManager ApplyUpgrade");
		Assert.Equal(1, Pref("CarLock1"));
		Assert.Equal(Hidden, At("CarLock"));
		Do("MainMenuManager StageMenu", "wait 1.5", "MainMenuManager NextStage", "wait 0.6", "MainMenuManager BuyStage", "MainMenuManager ApplyUpgrade");
		Assert.Equal(1, Pref("StageLock1"));
		Assert.Equal(Hidden, At("StageLock"));
		Assert.Equal("0", Text("Gold"));
	}

	[Fact]
	public void StartGameSavesTheChoiceAndLoadsTheStage()
	{
		Do("MainMenuManager StartGame", "wait 0.1");
		// Index 2 in the registered scene order is the Loading scene.
		Assert.Equal(2, Application.loadedLevel);
		Assert.Contains("[scene Loading]", screen.ToString());
		// With nothing chosen, car 0 and stage 0 are saved, and the played-games count goes from 0
		// to 1.
		Assert.Equal(0, Pref("PlayCar"));
		Assert.Equal(0, Pref("PlayStage"));
		Assert.Equal(0, Pref("SelectedStage"));
		Assert.Equal(1, Pref("TotalPlayedGames"));
	}

	[Fact]
	public void ARunNeedsAnUnlockedCarAndStage()
	{
		// A locked car 1, and then car 0 with a locked stage 1, must both leave the menu loaded at
		// level 0.
		Do("wait 1", "MainMenuManager NextCar", "wait 1", "MainMenuManager StartGame", "wait 0.1");
		Do("MainMenuManager PrevCar", "wait 1", "MainMenuManager StageMenu", "wait 1.5", "MainMenuManager NextStage", "wait 0.6");
		Do("MainMenuManager StartGame", "wait 0.1");
		Assert.Equal(0, Application.loadedLevel);
		Do("MainMenuManager TrainingArena", "wait 0.1");
		Assert.Equal(7, Application.loadedLevel);
	}

	[Fact]
	public void ShopQueriesTheSkusAndAPaidPackageAddsItsGold()
	{
		string sku = Sku(1);
		Assert.Equal(Vector3.zero, At("Shop"));
		// A static flag makes the purchase succeed, so the gold goes from 0 to 350000.
		InAppManager.paid = true;
		Do("MainMenuManager BuyInAppPackage " + sku + " 350000");
		Assert.Equal("350000", Text("Gold"));
		Assert.Equal(Hidden, At("PleaseWait"));
		Do("MainMenuManager HideShop", "wait 1");
		Assert.Equal(Vector3.zero, At("CarSelect"));
	}

	[Fact]
	public void AnUnpaidPurchaseGivesNoGoldAndHidesPleaseWait()
	{
		Do("MainMenuManager BuyInAppPackage " + Sku(0) + " 150000");
		Assert.Equal(0, Pref("TotalScore"));
		Assert.Equal(Hidden, At("PleaseWait"));
	}

	[Fact]
	public void AMetMissionIsShownThenRewardedAndTheNextOnesShown()
	{
		PlayerPrefs.SetInt("TotalScore", 1000);
		Restart();
		Do("MainMenuManager ShowMissionsPopup");
		Assert.Equal(Vector3.zero, At("MissionsPopup"));
		Do("MainMenuManager UpgradeEngine", "MainMenuManager ApplyUpgrade");
		Assert.Equal(new Vector3(0f, -50f, 0f), At("MissionSuccess"));
		Assert.Equal(1, Pref("Mission0"));
		Assert.Equal("500", Text("Gold"));
		Do("wait 6.1");
		Assert.Equal(new Vector3(0f, 100f, 0f), At("MissionSuccess"));
		Assert.Equal("\uFE94\uFEC4\uFED8\uFEE7 50 \uFEC2\uFEA4\uFED3", Text("Mission1Text"));
		Assert.Equal("1000", Text("Mission1Reward"));
		Assert.Equal("1500", Text("Mission3Reward"));
		Do("MainMenuManager HideMissionsPopup");
		Assert.Equal(Hidden, At("MissionsPopup"));
		Assert.Equal(Hidden, GameObject.Find("Mission1").transform.position);
		Get<MissionsRewarding>("MissionsRewarding").MissionRewardPopup = null;
		PlayerPrefs.SetInt("Mission1", 1);
		Do("MissionsRewarding DoReward");
		Assert.Equal(2, Pref("Active1"));
	}

	[Fact]
	public void ExactMissionsNeedTheExactValueAndOthersAtLeastTheGoal()
	{
		MissionsManager missions = Get<MissionsManager>("_Missions");
		// Engine value 2 fails with the exact flag set and passes without it. A drift score of 49
		// falls short, while 50 counts with the flag set.
		missions.CheckMissions(MissionActions.Upgrade, MissionGoals.Engine, 2, true);
		missions.CheckMissions(MissionActions.Drift, MissionGoals.DriftScore, 49);
		Assert.Equal(-1, Pref("Reward1"));
		Assert.Equal(-1, Pref("Reward2"));
		missions.CheckMissions(MissionActions.Upgrade, MissionGoals.Engine, 2);
		missions.CheckMissions(MissionActions.Drift, MissionGoals.DriftScore, 50, true);
		Assert.Equal(0, Pref("Reward1"));
		Assert.Equal(1, Pref("Reward2"));
	}

	[Fact]
	public void MusicButtonTogglesTheSettingSpriteAndSound()
	{
		Do("MainMenuManager MuteMusic");
		Assert.Equal(1, Pref("Music"));
		Assert.Equal("MusOFF", Sprite("MusicButton"));
		Assert.True(Get<AudioSource>("Music").mute);
		Do("MainMenuManager MuteMusic");
		Assert.Equal("MusON", Sprite("MusicButton"));
		Assert.False(Get<AudioSource>("Music").mute);
	}

	[Fact]
	public void LeaderboardRanksThePostedScores()
	{
		// The score is posted before the leaderboard opens, so it is the one ranked first.
		Prime31.Facebook.instance.postScore(4321, posted => { });
		Do("MainMenuManager ShowLeaderBoard");
		Assert.Equal(Vector3.zero, At("LeaderBoard"));
		Assert.Equal("1", Text("Player1Rank"));
		Assert.Equal("4321", Text("Player1Score"));
		Assert.Equal("\uFE90\uFECB\uFEFB", Text("Player1NameText"));
		Assert.Contains("Error attempting to load profile image", screen.ToString());
		Do("MainMenuManager HideLeaderBoard");
		Assert.Equal(Vector3.zero, At("CarSelect"));
	}

	[Fact]
	public void RateUsAndLikePayOnceAndHide()
	{
		// Each link is followed twice, so paying only once shows in the gold total.
		Do("RateUs RateUsLink", "RateUs RateUsLink");
		Assert.Contains("Open URL: http://itunes.com/apps/velsavia-inc.", screen.ToString());
		Do("Like GoToLink", "Like GoToLink");
		Assert.Equal("6000", Text("Gold"));
		Assert.Equal(Hidden, At("RateUsPopup"));
		Assert.Null(GameObject.Find("LikeButton"));
	}

	[Fact]
	public void AVideoPaysOnceCampaignsAreFetched()
	{
		Game.Start();
		// Campaigns count as fetched only from the frame after the delegate is set, so this first
		// request shows the no-service popup.
		Do("VideoAds ShowAds");
		Assert.Equal(Vector3.zero, At("NoServicePopup"));
		Do("wait 3.1");
		Assert.Equal(2000f, At("NoServicePopup").y);
		Do("VideoAds ShowAds");
		Assert.Equal("200", Text("Gold"));
	}

	[Fact]
	public void AdsShowABannerPerSceneAndInterstitialsOnPauseAndAtTheEnd()
	{
		Assert.Contains("AdMob: banner created", screen.ToString());
		Race();
		Assert.Contains("AdMob: banner destroyed", screen.ToString());
		Assert.True(AdMob.isInterstitalReady());
		Do("Pause PauseGame", "Pause PauseGame", "GameOver EndGame");
		// Splitting on the message and subtracting one counts its occurrences: two interstitials
		// are expected.
		Assert.Equal(2, screen.ToString().Split("AdMob: interstitial shown").Length - 1);
	}

	[Fact]
	public void LoadingLoadsTheChosenStageOrTheMainMenu()
	{
		PlayerPrefs.SetInt("PlayStage", 3);
		Engine.Load("Loading");
		Do("wait 0.1");
		// PlayStage 3 leads to build index 5. With the key deleted, Loading goes back to index 0.
		Assert.Equal(5, Application.loadedLevel);
		PlayerPrefs.DeleteKey("PlayStage");
		Engine.Load("Loading");
		Do("wait 0.1");
		Assert.Equal(0, Application.loadedLevel);
	}
}
