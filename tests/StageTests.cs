/*
 * Drives one race stage end to end through the Play base: each test sets any PlayerPrefs it needs,
 * starts a race with Race, plays it with typed commands through Do, then checks scene objects,
 * saved prefs and the captured console text. Tests run one at a time and each starts from prefs
 * the base constructor has wiped, so nothing carries over between tests. Order matters inside a
 * test: prefs that shape a run, such as missions or repair bars, are written before Race so the
 * stage reads them when it loads.
 */
using UnityEngine;
using Xunit;

public class StageTests : Play
{
	/// <summary>
	/// These look the object up by name on every read, so after a restart they find the new object,
	/// not the old one; Fuel reads the gauge sprite's horizontal scale as the tank level.
	/// </summary>
	GameOver Over { get { return Get<GameOver>("GameOver"); } }
	Transform Canister { get { return GameObject.Find("Canister").transform; } }
	float Fuel { get { return Get<tk2dSprite>("Fuel").scale.x; } }

	/// <summary>
	/// Writes Mission0 through Mission(done-1) as 1; with done 3 that is Mission0, Mission1 and
	/// Mission2, and zero writes nothing.
	/// </summary>
	static void Missions(int done)
	{
		for (int i = 0; i < done; i++)
		{
			PlayerPrefs.SetInt("Mission" + i, 1);
		}
	}

	[Fact]
	public void SteerButtonsSendTheirMessagesToTheCar()
	{
		Race();
		Do("press SteerRight", "release SteerRight");
		Assert.Contains("Car: steer right", screen.ToString());
		Assert.Contains("Car: steer released", screen.ToString());
	}

	[Fact]
	public void ConfirmedDriftAddsToTheScoreAndAnImpactResetsIt()
	{
		Race();
		// Five calls show 50, so each call adds 10 to the unconfirmed drift.
		Do("DriftCounter DisplayCoin", "DriftCounter DisplayCoin", "DriftCounter DisplayCoin", "DriftCounter DisplayCoin", "DriftCounter DisplayCoin");
		Assert.Equal("50", Text("DriftScoreText"));
		// Confirming moves the drift into the main score, clears the drift counter, and saves the
		// stage's best drift and a reward value.
		Do("DriftCounter ConfirmScore");
		Assert.Equal(50, Score("Score"));
		Assert.Equal(0, Score("DriftScore"));
		Assert.Equal(50, Pref("StageMaxDrift0"));
		Assert.Equal("50", Text("HighestDrift"));
		Assert.Equal(1, Pref("Reward2"));
		// A hit right after a new drift coin throws that unconfirmed drift away.
		Do("DriftCounter DisplayCoin", "hit");
		Assert.Equal(0, Score("DriftScore"));
	}

	[Fact]
	public void TheTankDrainsAndACanisterRefillsItAndMoves()
	{
		Race();
		Assert.Equal(-150f, At("FuelMarker").x);
		// After five seconds the gauge scale is between 0.24 and 0.26.
		Do("wait 5");
		Assert.InRange(Fuel, 0.24f, 0.26f);
		Vector3 before = Canister.position;
		// A pickup followed by two more seconds of drain leaves the gauge between 0.27 and 0.29,
		// so the refill outweighs that drain.
		Do("enter Canister", "wait 2");
		Assert.InRange(Fuel, 0.27f, 0.29f);
		Assert.Equal("1", Text("FuelCount"));
		Assert.Equal(1, Pref("StageMaxFuel0"));
		Assert.NotEqual(before, Canister.position);
		// The arrow must point at the canister's new place: the expected yaw is atan2 of the x and
		// z offsets in degrees, shifted into 0 to 360, so an offset of x 1, z 0 gives 90; the
		// pitch stays at 10.
		Vector3 way = Canister.position - GameObject.Find("Arrow").transform.position;
		Vector3 arrow = GameObject.Find("Arrow").transform.eulerAngles;
		Assert.Equal((System.Math.Atan2(way.x, way.z) * 180 / System.Math.PI + 360) % 360, arrow.y, 0);
		Assert.Equal(10f, arrow.x, 1);
	}

	[Fact]
	public void FuelWarnsBelowTheMinimumAndAnEmptyTankEndsTheRun()
	{
		Race();
		// At 21 seconds the gauge is red and the warning blinks, so its visibility has flipped 1.5
		// seconds later.
		Do("wait 21");
		Assert.Equal(Color.red, Get<tk2dSprite>("Fuel").color);
		bool warning = On("FuelWarning");
		Do("wait 1.5");
		Assert.NotEqual(warning, On("FuelWarning"));
		// Ten seconds later the tank has run dry and the game-over panel shows the out-of-fuel
		// text.
		Do("wait 10");
		Assert.Equal(InView, At("GameOver"));
		Assert.True(On("OutOfFuelText") && !On("WreckedText"));
	}

	[Fact]
	public void EachPickupCountsOnceAndChecksFuelMissions()
	{
		Race();
		Do("enter Canister", "enter Canister");
		Assert.Equal(-1, Pref("Reward3"));
		// Two pickups set no Reward3; 38 more bring the count to 40, which does.
		for (int i = 3; i <= 40; i++)
		{
			Do("enter Canister");
		}
		Assert.Equal("40", Text("FuelCount"));
		Assert.Equal(2, Pref("Reward3"));
		// Pickups still count after mediumSpawnPoints is changed.
		Get<FuelSpawn>("FuelSpawn").mediumSpawnPoints = 1;
		Do("enter Canister", "enter Canister");
		Assert.Equal("42", Text("FuelCount"));
	}

	[Fact]
	public void TheCanisterGoesAwayPastMaxCollectible()
	{
		Race("TrainingArena");
		// In the training arena the fifth pickup is not counted: the canister is switched off,
		// parked at 1024 on x, and its marker is hidden.
		Do("enter Canister", "enter Canister", "enter Canister", "enter Canister", "enter Canister");
		Assert.Equal("4", Text("FuelCount"));
		Assert.False(Get<Collider>("Canister").enabled);
		Assert.Equal(new Vector3(1024f, 0f, 0f), Canister.position);
		Assert.False(On("FuelMarker"));
	}

	[Fact]
	public void TheCarTakesCoinsAndAnEmptiedShapeIsReplaced()
	{
		Race();
		// Either coin shape may be spawned, so both are accepted; its coins are named Coin1 to
		// CoinN.
		GameObject shape = GameObject.Find("CoinLine(Clone)") ?? GameObject.Find("CoinArc(Clone)");
		int coins = shape.GetComponent<CoinShape>().TotalCoins;
		for (int i = 1; i <= coins; i++)
		{
			Do("enter Coin" + i);
		}
		// Each coin is worth 10 points.
		Assert.Equal(10 * coins, Score("Score"));
		Assert.Equal(coins, Score("CoinsPicked"));
		Do("wait 1.1");
		Assert.False(On("Coin1"));
		Do("wait 4");
		// A destroyed Unity object compares as false, so this checks that the emptied shape is
		// gone and another has taken its place.
		Assert.False(shape);
		Assert.True(GameObject.Find("CoinLine(Clone)") || GameObject.Find("CoinArc(Clone)"));
	}

	[Fact]
	public void OnlyTheCarTakesCoins()
	{
		Race();
		// The coin gets a trigger from the canister's collider and must ignore it.
		Engine.Call(GameObject.Find("Coin1"), "OnTriggerEnter", Get<Collider>("Canister"));
		Assert.Equal(0, Score("Score"));
		Assert.True(Get<Collider>("Coin1").enabled);
	}

	[Fact]
	public void ImpactsTakeDamageBarsAndARepairRestoresThem()
	{
		// Four repair levels give four bars; the two hits remove them from the top, indices 3 and
		// 2.
		PlayerPrefs.SetInt("CarRepair0", 4);
		Race();
		tk2dSprite[] bars = Get<DamageBar>("DamageBar").DamageBarDisplay;
		Assert.Equal(4, bars.Length);
		Do("hit", "hit");
		Assert.False(bars[3].renderer.enabled || bars[2].renderer.enabled);
		Assert.True(bars[1].renderer.enabled);
		Do("enter Repair");
		Assert.All(bars, bar => Assert.True(bar.renderer.enabled));
		Assert.Null(GameObject.Find("Repair"));
	}

	[Fact]
	public void AnImpactWithNoBarsLeftWrecksTheCar()
	{
		// Without repair levels the car survives two hits and the third ends the run; Reward1 ends
		// equal to the number of missions done, here and in the timer test.
		Missions(5);
		Race();
		Do("hit", "hit");
		Assert.False(Over.GameFinished);
		Do("hit");
		Assert.True(Over.GameFinished);
		Assert.True(On("WreckedText") && !On("OutOfFuelText"));
		Assert.Equal(5, Pref("Reward1"));
	}

	[Fact]
	public void TheTimerKeepsTheRunTimeAndChecksSurviveMissions()
	{
		Missions(3);
		Race();
		// 20.5 seconds shows as 0:20 plus a fraction.
		Do("wait 20.5", "GameOver EndGame");
		Assert.StartsWith("0:20.", Text("RunTime"));
		Assert.InRange(PlayerPrefs.GetFloat("StageMaxTime0"), 20f, 21f);
		Assert.Equal(3, Pref("Reward1"));
	}

	[Fact]
	public void EndOfRunAddsCoinsAndDriftToGoldAndReturnsHome()
	{
		Race();
		// One coin and one drift coin give 10 + 10 = 20, which goes to the total and then shows as
		// Gold in the menu, level 0.
		Do("enter Coin1", "DriftCounter DisplayCoin", "GameOver EndGame");
		Assert.Equal("20", Text("FinalScoreText"));
		Assert.Equal(20, Pref("TotalScore"));
		Assert.Equal(20, Pref("StageMaxScore0"));
		Assert.Equal(InView, At("GameOver"));
		Assert.True(On("OutOfFuelText"));
		Assert.True(Get<Animation>("ScoreSlide").isPlaying);
		Assert.Contains("Car: input disabled", screen.ToString());
		Assert.Contains("Facebook: score 20 posted", screen.ToString());
		Do("GameOver PostScore");
		Assert.Contains("Facebook: share", screen.ToString());
		Do("GameOver ReturnHome", "wait 0.1");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal("20", Text("Gold"));
	}

	[Fact]
	public void ReviveRefuelsRepairsAndTheRunIsSavedOnce()
	{
		Race();
		Do("wait 5", "hit");
		// Ending with a 600 drift posts 600; the revive then costs 500, leaving 600 - 500 = 100 in
		// the score.
		Get<CoinsScore>("DriftScore").SetScore(600);
		Do("GameOver EndGame");
		float firstTime = Get<Timer>("Timer").playTime;
		Do("GameOver ContinuePlay");
		Assert.False(Over.GameFinished);
		Assert.Equal(new Vector3(0f, 1000f, 0f), At("GameOver"));
		Assert.Equal(0.3f, Fuel, 3);
		Assert.True(Get<DamageBar>("DamageBar").DamageBarDisplay[1].renderer.enabled);
		Assert.Contains("Car: input enabled", screen.ToString());
		Assert.Equal(100, Score("Score"));
		Do("wait 1", "GameOver EndGame");
		Assert.Equal("100", Text("FinalScoreText"));
		Assert.Equal(100, Pref("TotalScore"));
		// The second end saves 100 and posts nothing more.
		Assert.True(Get<Timer>("Timer").playTime > firstTime + 0.9f, "the run time goes on after a revive");
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(screen.ToString(), "score 600 posted"));
		Assert.DoesNotContain("score 100 posted", screen.ToString());
	}

	[Fact]
	public void ReviveNeedsAtLeastThePrice()
	{
		Race();
		// One short of 500: the revive is refused, the panel stays and the score is unchanged.
		Get<CoinsScore>("Score").SetScore(499);
		Do("GameOver EndGame", "GameOver ContinuePlay");
		Assert.True(Over.GameFinished);
		Assert.Equal(InView, At("GameOver"));
		Assert.Equal(499, Score("Score"));
	}

	[Fact]
	public void PauseTogglesTimeSoundAndThePopup()
	{
		Race();
		Do("Pause PauseGame");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(AudioListener.pause);
		Assert.Equal(InView, At("PausePopup"));
		Do("Pause PauseGame");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(AudioListener.pause);
		// The popup is shown at the view position and hidden at 1000 on y.
		Assert.Equal(new Vector3(0f, 1000f, 0f), At("PausePopup"));
	}

	[Fact]
	public void PauseIsIgnoredAfterTheEnd()
	{
		Race();
		Do("GameOver EndGame", "Pause PauseGame");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(new Vector3(0f, 1000f, 0f), At("PausePopup"));
	}

	[Fact]
	public void TheTutorialFreezesTheFirstRunUntilItsLastPage()
	{
		// Leaving the Tutorial pref unset makes this first run show the tutorial, with time
		// stopped, fuel frozen and the GUI moved off to x 2000.
		Race("StartGame", true);
		float fuel = Fuel;
		Do("wait 1");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(fuel, Fuel);
		Assert.Equal(Vector3.zero, At("TutorialPanel"));
		Assert.Equal(2000f, At("GameGUI").x);
		// Five pages reach the sixth; one more closes the tutorial and resumes time, and a restart
		// does not show it again.
		Do("Tutorial NextScreen", "Tutorial NextScreen", "Tutorial NextScreen", "Tutorial NextScreen", "Tutorial NextScreen");
		Assert.Equal("tutorial6", Sprite("TutorialPage"));
		Do("Tutorial NextScreen");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(Vector3.zero, At("GameGUI"));
		Do("Restart RestartGame", "wait 0.1");
		Assert.Equal(2000f, At("TutorialPanel").x);
	}

	[Fact]
	public void RestartReloadsTheStageFresh()
	{
		Race();
		// Restart reloads level 2 with the taken coin back and the score at zero.
		Do("enter Coin1", "Restart RestartGame", "wait 0.1");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(0, Score("Score"));
		Assert.True(Get<Collider>("Coin1").enabled);
	}

	[Fact]
	public void EscapeQuitsInTheMenuAndInAStage()
	{
		Do("key Escape");
		Assert.True(Engine.quit);
		// The flag is cleared so that the second check proves the stage's own quit.
		Engine.quit = false;
		Race();
		Do("key Escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void TheCameraButtonGlowsUnlessTheCameraWasChanged()
	{
		Race();
		// The button glows at half a second and is plain by 1.5 seconds; once the camera has been
		// changed it stays plain.
		Do("wait 0.5");
		Assert.Equal("Camera Button Glow", Sprite("CameraButton"));
		Do("wait 1");
		Assert.Equal("Camera Button", Sprite("CameraButton"));
		PlayerPrefs.SetInt("CameraChanged", 1);
		Do("Restart RestartGame", "wait 0.5");
		Assert.Equal("Camera Button", Sprite("CameraButton"));
	}

	[Fact]
	public void ArabicTextIsShapedInDisplayOrder()
	{
		// The expected strings are shaped presentation forms in display order, so plain unshaped
		// text would fail.
		Assert.Equal("\u0663 \uFEDA\uFE97\uFEAD\uFE8E\uFEF4\uFEB3 \uFEAE\uFE98\uFEA7\uFE8D", Get<TextMesh>("Title").text);
		Assert.Equal("\uFEE1\uFEFC\uFEB3", Get<GUIText>("Hint").text);
		Assert.EndsWith("\uFE94\uFE92\uFECC\uFEE0\uFEDF\uFE8D \uFEF2\uFED3 \uFEDA\uFE91 \uFE8E\uFE92\uFEA3\uFEAE\uFEE3", Get<GUIText>("ArabicExample").text);
	}
}
