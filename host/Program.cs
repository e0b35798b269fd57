// The start: one short example program doing Unity's part. It registers the game's scenes, builds
// each from the game's own classes with plain data as a scene would hold it, loads the main menu,
// then runs the player's typed commands (README) until the input ends or the game quits.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Game
{
	/// <summary>
	/// Length of one simulated frame, a thirtieth of a second; wait divides its seconds by this to
	/// get a frame count, and other commands advance the engine by one such step.
	/// </summary>
	const float FrameTime = 1f / 30f;

	/// <summary>
	/// Pairs each scene name with the method that builds it, before Main or Start can load
	/// anything: MainMenu, Loading (a single Loading component), and L0 to L5, each running Stage
	/// with its own number.
	/// </summary>
	static Game()
	{
		Engine.Scene("MainMenu", MainMenu);
		Engine.Scene("Loading", () => Add<Loading>("Loading"));
		for (int i = 0; i <= 5; i++)
		{
			// A fresh copy per pass: lambdas capture variables, and the loop's i is one shared
			// variable that ends at 6, so capturing it directly would make every stage builder
			// build stage 6.
			int stage = i;
			Engine.Scene("L" + i, () => Stage(stage));
		}
	}

	public static void Main()
	{
		Start();
		string line;
		// Engine.quit is tested before each read, so once a command quits the game the loop ends
		// without waiting for more input; ReadLine gives null at the end of input, which also ends
		// it.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			Run(line);
		}
	}

	public static void Start()
	{
		// Cleared first so Start works again after an earlier quit; otherwise Main's loop would
		// stop at once.
		Engine.quit = false;
		Engine.Load("MainMenu");
	}

	// One typed command; a touch, key or call takes one frame, as it would on the phone.
	public static void Run(string line)
	{
		// Only spaces separate words and runs of them collapse: "wait   1.5" gives two words.
		// Command words are matched exactly, case included.
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines whose first word starts with # are skipped entirely and advance no
		// frame.
		if (words.Length == 0 || words[0].StartsWith("#"))
		{
			return;
		}
		try
		{
			switch (words[0])
			{
				case "wait":
					// Seconds become a rounded frame count: wait 1 runs 30 frames, wait 0.5 runs
					// 15, wait 0.01 gives 0.3 which rounds to none, and a negative time runs none;
					// it returns so no extra frame is added below. A missing or unparsable number
					// lands in the catch.
					for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / FrameTime); i > 0; i--)
					{
						Engine.Frame(FrameTime);
					}
					return;
				// show, like prefs, only reads and returns before the frame step, so inspecting
				// changes nothing.
				case "show":
					Show(Find(words[1]));
					return;
				case "prefs":
					// Prints PlayerPrefs' backing file verbatim, or nothing when it has not been
					// written yet.
					Console.Write(File.Exists(PlayerPrefs.file) ? File.ReadAllText(PlayerPrefs.file) : "");
					return;
				case "enter":
					// Simulates the car driving into a trigger: the named object must have an
					// enabled collider, and it is sent OnTriggerEnter with the Car's collider as
					// the other party; a disabled or absent collider does nothing, but the frame
					// still runs.
					GameObject trigger = Find(words[1]);
					if (trigger.collider && trigger.collider.enabled)
					{
						Engine.Call(trigger, "OnTriggerEnter", Find("Car").collider);
					}
					break;
				case "hit":
					// A bump: the Car receives OnCollisionEnter with an empty Collision, which
					// CarImpact turns into its CarImpacted event.
					Engine.Call(Find("Car"), "OnCollisionEnter", new Collision());
					break;
				case "press":
				case "release":
					// Drives the named object's tk2dButton: press passes true, release passes
					// false, so a hold lasts from one command to the other with frames between.
					Find(words[1]).GetComponent<tk2dButton>().Press(words[0] == "press");
					break;
				case "key":
					// Key names match KeyCode members ignoring case, so key escape and key Escape
					// are the same; an unknown name throws ArgumentException, reported below.
					Engine.Press((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
					break;
				default:
					// Any other line is "Object Method args...": the remaining words go to the
					// method as strings. A lone word, or a result of 0 from Engine.Call, prints
					// the no-such-method line, and the frame still runs.
					if (words.Length < 2 || Engine.Call(Find(words[0]), words[1], words.Skip(2).ToArray<object>()) == 0)
					{
						Console.WriteLine("? no such method: " + line);
					}
					break;
			}
			// Reached by enter, hit, press, release, key and method calls, after their action has
			// run; an unknown method still costs a frame.
			Engine.Frame(FrameTime);
		}
		catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException || e is InvalidCastException)
		{
			// Only bad-input errors are caught: unknown objects from Find, bad numbers, missing
			// words or bad casts print as "? message" and skip this command's frame; other
			// exceptions pass up to Main.
			Console.WriteLine("? " + e.Message);
		}
	}

	/// <summary>
	/// Turns a missing object into ArgumentException, so a mistyped name in any command ends up as
	/// a "? no object" line instead of a null error.
	/// </summary>
	static GameObject Find(string name)
	{
		GameObject found = GameObject.Find(name);
		if (found == null)
		{
			throw new ArgumentException("no object " + name + " in the scene");
		}
		return found;
	}

	/// <summary>
	/// Prints one line about an object: name and local position, then only the parts it has: a
	/// rotation when not zero, renderer state, sprite name, scale and colour, and text.
	/// </summary>
	static void Show(GameObject g)
	{
		string shown = g.name + ": at " + g.transform.localPosition;
		if (g.transform.eulerAngles != Vector3.zero)
		{
			shown += ", turned " + g.transform.eulerAngles;
		}
		if (g.renderer)
		{
			shown += g.renderer.enabled ? ", renderer on" : ", renderer off";
		}
		tk2dSprite sprite = g.GetComponent<tk2dSprite>();
		if (sprite)
		{
			// The sprite id is shown by its name from spriteNames when the list is long enough,
			// else as the bare number; sprites built without names always show the number.
			shown += ", sprite " + (sprite.spriteId < sprite.spriteNames.Length ? sprite.spriteNames[sprite.spriteId] : sprite.spriteId.ToString()) + ", scale " + sprite.scale + ", " + sprite.color;
		}
		// Text comes from the first of tk2dTextMesh, TextMesh or GUIText the object carries; with
		// none, no text part is printed.
		string text = g.GetComponent<tk2dTextMesh>() ? g.GetComponent<tk2dTextMesh>().text : g.GetComponent<TextMesh>() ? g.GetComponent<TextMesh>().text : g.guiText ? g.guiText.text : null;
		Console.WriteLine(text == null ? shown : shown + ", text \"" + text + "\"");
	}

	/// <summary>
	/// Creates a named object; the parent is set before the position, so x, y and z are relative to
	/// the parent, or to the world when there is none.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, float x = 0f, float y = 0f, float z = 0f)
	{
		var g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	/// <summary>
	/// Obj plus one component of type T, returning the component so callers can fill its fields.
	/// </summary>
	static T Add<T>(string name, Transform parent = null, float x = 0f, float y = 0f, float z = 0f) where T : Component, new()
	{
		return Obj(name, parent, x, y, z).AddComponent<T>();
	}

	/// <summary>
	/// An object with a Renderer and a tk2dSprite whose spriteNames are the given names in order;
	/// Show uses them to name spriteId, so MusON is id 0 and MusOFF id 1 on the music button.
	/// </summary>
	static tk2dSprite Sprite(string name, Transform parent, params string[] names)
	{
		GameObject g = Obj(name, parent);
		g.AddComponent<Renderer>();
		tk2dSprite sprite = g.AddComponent<tk2dSprite>();
		sprite.spriteNames = names;
		return sprite;
	}

	/// <summary>
	/// Gives the object an Animation holding one empty clip per name, each lasting the given
	/// seconds, so code that plays a clip by name finds it.
	/// </summary>
	static Animation Clips(GameObject g, float length, params string[] clips)
	{
		Animation animation = g.AddComponent<Animation>();
		foreach (string clip in clips)
		{
			animation.AddClip(new AnimationClip { length = length }, clip);
		}
		return animation;
	}

	/// <summary>
	/// An ArabicDisplay wired to a tk2dTextMesh on its own object.
	/// </summary>
	static ArabicDisplay Arabic(string name, Transform parent)
	{
		ArabicDisplay display = Add<ArabicDisplay>(name, parent);
		display.ArabicText = display.gameObject.AddComponent<tk2dTextMesh>();
		return display;
	}

	/// <summary>
	/// A mission row: a reward text and an Arabic description, both children named after the row,
	/// e.g. Mission1Reward and Mission1Text.
	/// </summary>
	static DisplayMission MissionRow(string name, Transform parent)
	{
		DisplayMission row = Add<DisplayMission>(name, parent);
		row.rewardText = Add<tk2dTextMesh>(name + "Reward", row.transform);
		row.missionText = Arabic(name + "Text", row.transform);
		return row;
	}

	/// <summary>
	/// Builds one mission from its fields; rewardType is left at its default, gold.
	/// </summary>
	static Mission Mission(MissionActions action, MissionGoals goal, int amount, int reward, string description)
	{
		return new Mission { missionAction = action, missionGoal = goal, goalAmount = amount, rewardAmount = reward, missionDescription = description };
	}

	// The same mission list in every scene; each action that the scripts check has a mission.
	static MissionsManager Missions(int rows, Transform rowParent = null)
	{
		// Every scene gets its own _Missions object, so the list is rebuilt on each load while the
		// active slots and rewards stay in PlayerPrefs.
		MissionsManager missions = Add<MissionsManager>("_Missions");
		missions.missions = new[] {
			Mission(MissionActions.Upgrade, MissionGoals.Engine, 1, 500, "طور محرك سيارتك"),
			Mission(MissionActions.Drift, MissionGoals.DriftScore, 50, 1000, "فحط 50 نقطة"),
			Mission(MissionActions.Collect, MissionGoals.Fuel, 3, 1000, "اجمع 3 من الوقود"),
			Mission(MissionActions.Survive, MissionGoals.Duration, 20, 1500, "العب لمدة 20 ثانية"),
			Mission(MissionActions.Collect, MissionGoals.PerMissionCoins, 200, 1500, "اجمع 200 نقطة"),
			Mission(MissionActions.CarDestroy, MissionGoals.Car, 0, 500, "حطم السيارة الأولى"),
			Mission(MissionActions.Buy, MissionGoals.Level, 1, 2000, "اشتر مرحلة جديدة"),
			Mission(MissionActions.BuyCarNo, MissionGoals.Car, 1, 2000, "اشتر السيارة الثانية"),
		};
		// Makes rows Mission1 to MissionN under rowParent, or under the manager when none is
		// given; with 0 rows the array is empty, so MissionsStart shows nothing but CheckMissions
		// still scores.
		missions.displayMission = Enumerable.Range(1, rows).Select(i => MissionRow("Mission" + i, rowParent ?? missions.transform)).ToArray();
		// The success popup sits at y 100 and DisplayInGameMission moves it to y -50 for six
		// seconds; its details text is a child of it.
		missions.MissionSuccessDisplay = Obj("MissionSuccess", null, 0f, 100f).transform;
		missions.MissionDetails = Arabic("MissionDetails", missions.MissionSuccessDisplay);
		return missions;
	}

	/// <summary>
	/// One car with its starting levels, price and slide animations: a price above 0 makes it
	/// locked, so Car0 is free and unlocked.
	/// </summary>
	static CarInformation Car(int id, int price, DisplayBar[] bars)
	{
		CarInformation car = Add<CarInformation>("Car" + id);
		car.CarId = id;
		car.CarPrice = price;
		car.CarLocked = price > 0;
		// Starting levels: engine and tire 1, repair 2, gas 3.
		car.Engine = car.Tire = 1;
		car.Repair = 2;
		car.Gas = 3;
		// One array serves all four upgrade lists, so a change to one element changes all four;
		// prices double from 1000 to 16000 after a free first step.
		car.EngineUpgradePrices = car.TireUpgradePrices = car.RepairUpgradePrices = car.GasUpgradePrices = new[] { 0, 1000, 2000, 4000, 8000, 16000 };
		// Every car is given the same four bar objects.
		car.displayEngine = bars[0];
		car.displayTire = bars[1];
		car.displayRepair = bars[2];
		car.displayGas = bars[3];
		Clips(car.gameObject, 0.5f, "CarSlideIn", "CarSlideOut");
		return car;
	}

	/// <summary>
	/// A lock with side buttons 400 units left and right of the panel's origin and a price text
	/// under the lock.
	/// </summary>
	static LockPositionCorrection Lock(string name, Transform panel)
	{
		LockPositionCorrection padlock = Add<LockPositionCorrection>(name, panel);
		padlock.leftButton = Obj(name + "Left", panel, -400f).transform;
		padlock.rightButton = Obj(name + "Right", panel, 400f).transform;
		padlock.objPrice = Add<tk2dTextMesh>(name + "Price", padlock.transform);
		return padlock;
	}

	static void MainMenu()
	{
		// The main menu's mission rows stand in the missions popup and come and go with it.
		Transform missionsPopup = Obj("MissionsPopup", null, 3000f).transform;
		MissionsManager missions = Missions(3, missionsPopup);
		Transform carSelect = Obj("CarSelect").transform;
		// Panels and popups other than CarSelect start at x 3000, away from CarSelect at the
		// origin.
		Transform stageSelect = Obj("StageSelect", null, 3000f).transform;
		// The locks place themselves at Start, before the menu shows or hides them.
		LockPositionCorrection carLock = Lock("CarLock", carSelect);
		LockPositionCorrection stageLock = Lock("StageLock", stageSelect);
		MainMenuManager menu = Add<MainMenuManager>("MainMenuManager");
		menu.CarSelect = carSelect;
		menu.StageSelect = stageSelect;
		menu.carlock = carLock;
		menu.stageLock = stageLock;
		menu.ShopSelect = Obj("Shop", null, 3000f).transform;
		menu.LeaderBoardSelect = Obj("LeaderBoard", null, 3000f).transform;
		// Four upgrade bars under CarSelect, in the engine, tire, repair, gas order Car reads
		// them, each with six sprites such as EngineBar1 to EngineBar6.
		DisplayBar[] bars = new[] { "Engine", "Tire", "Repair", "Gas" }.Select(name => {
			DisplayBar bar = Add<DisplayBar>(name + "Bar", menu.CarSelect);
			bar.BarSprites = Enumerable.Range(1, 6).Select(i => Sprite(name + "Bar" + i, bar.transform)).ToArray();
			return bar;
		}).ToArray();
		// Three cars: Car0 free, Car1 at 20000 and Car2 at 50000.
		menu.Cars = new[] { Car(0, 0, bars), Car(1, 20000, bars), Car(2, 50000, bars) };
		// Six stages: Stage0 at x 0 and the rest at 1024; stages 1 to 4 are locked at i times
		// 10000, e.g. Stage3 costs 30000, while stages 0 and 5 are open and free.
		menu.Stages = Enumerable.Range(0, 6).Select(i => {
			StageInformation stage = Add<StageInformation>("Stage" + i, menu.StageSelect, i == 0 ? 0f : 1024f);
			stage.StageLocked = i != 0 && i != 5;
			stage.StagePrice = stage.StageLocked ? i * 10000 : 0;
			return stage;
		}).ToArray();
		menu.stageStats = Add<StageStatsDisplay>("StageStats", menu.StageSelect);
		menu.stageStats.totalTime = Add<tk2dTextMesh>("BestTime", menu.StageSelect);
		menu.stageStats.totalFuel = Add<tk2dTextMesh>("BestFuel", menu.StageSelect);
		menu.stageStats.totalCoins = Add<tk2dTextMesh>("BestScore", menu.StageSelect);
		menu.stageStats.maxDrift = Add<tk2dTextMesh>("BestDrift", menu.StageSelect);
		menu.totalScoreSprite = Add<tk2dTextMesh>("Gold");
		menu.Music = Sprite("MusicButton", null, "MusON", "MusOFF");
		menu.MenuCamera = Obj("MenuCamera");
		Clips(menu.MenuCamera, 1f, "SelectStageZoom");
		menu.confirmPopup = Add<ConfirmBuy>("ConfirmPopup");
		// Buy messages at indexes 0 to 5: engine, tire, repair, gas, car, stage.
		menu.confirmPopup.BuyMessages = new[] { "Engine", "Tire", "Repair", "Gas", "Car", "Stage" }.Select(name => Sprite("Buy" + name + "Message", menu.confirmPopup.transform)).ToArray();
		menu.confirmPopup.priceSprite = Add<tk2dTextMesh>("ConfirmPrice", menu.confirmPopup.transform);
		menu.confirmPopup.totalScoreSprite = Add<tk2dTextMesh>("ConfirmGold", menu.confirmPopup.transform);
		menu.NoMoneyPopup = Obj("NoMoneyPopup", null, 3000f).transform;
		menu.MissionsPopup = missionsPopup;
		menu.PleaseWait = Obj("PleaseWait", null, 3000f).transform;
		menu.rateusPopup = Obj("RateUsPopup", null, 3000f).transform;
		menu.missionsManager = missions;
		menu.missionsReward = Add<MissionsRewarding>("MissionsRewarding");
		menu.missionsReward.MissionRewardPopup = Obj("MissionReward", null, 3000f).transform;
		// The reward popup carries one row of its own, apart from the three in the missions popup.
		menu.missionsReward.displayMission = MissionRow("RewardedMission", menu.missionsReward.MissionRewardPopup);
		menu.missionsReward.mainMenuManager = menu;
		menu.missionsReward.missionManager = missions;
		menu.facebookobj = Add<facebookMain>("Facebook");
		// Three leaderboard rows, each with name, rank, score and an avatar with a Renderer;
		// facebookMain fills at most these three.
		menu.facebookobj.leaderBoardPlayers = Enumerable.Range(1, 3).Select(i => {
			LeaderBoardPlayer row = Add<LeaderBoardPlayer>("Player" + i, menu.LeaderBoardSelect);
			row.playerName = Add<PlayerNameDisplay>("Player" + i + "Name", row.transform);
			row.playerName.pText = Arabic("Player" + i + "NameText", row.transform);
			row.playerRank = Add<tk2dTextMesh>("Player" + i + "Rank", row.transform);
			row.playerScore = Add<tk2dTextMesh>("Player" + i + "Score", row.transform);
			row.avatar = Obj("Player" + i + "Avatar", row.transform);
			row.avatar.AddComponent<Renderer>();
			return row;
		}).ToArray();
		// The listener is pointed at the same facebookMain.
		menu.facebookobj.gameObject.AddComponent<facebookMainListener>().facebookmain = menu.facebookobj;
		menu.rateUsLink = Add<OpenLink>("RateUs");
		menu.rateUsLink.mainmenu = menu;
		LikeLink like = Add<LikeLink>("Like");
		like.likeSprite = Sprite("LikeButton", like.transform);
		like.mainmenuManager = menu;
		VideoAds video = Add<VideoAds>("VideoAds");
		video.mainMenuManager = menu;
		// The no-service popup waits at y 2000.
		video.noServicePopUp = Obj("NoServicePopup", null, 0f, 2000f).transform;
		GameObject music = Obj("Music");
		music.AddComponent<AudioSource>();
		music.AddComponent<Mute>();
		GameObject title = Obj("Title");
		title.AddComponent<TextMesh>();
		// Three text fixers, each on its own kind of text: a TextMesh for Fix3dTextCS, a GUIText
		// each for FixGUITextCS and SetArabicTextExample.
		title.AddComponent<Fix3dTextCS>().text = "اختر سيارتك 3";
		GameObject hint = Obj("Hint");
		hint.AddComponent<GUIText>();
		hint.AddComponent<FixGUITextCS>().text = "سلام";
		GameObject example = Obj("ArabicExample");
		example.AddComponent<GUIText>();
		example.AddComponent<SetArabicTextExample>().text = "مرحبا بك في اللعبة";
		Add<ExitGame>("Exit");
	}

	/// <summary>
	/// A score counter with its text child; countsNoCoins is copied straight into
	/// DisableCoinCounting.
	/// </summary>
	static CoinsScore Score(string name, Transform parent, bool countsNoCoins)
	{
		CoinsScore score = Add<CoinsScore>(name, parent);
		score.DisableCoinCounting = countsNoCoins;
		score.ScoreDisplay = Add<tk2dTextMesh>(name + "Text", score.transform);
		return score;
	}

	/// <summary>
	/// A coin shape holding Coin1 to CoinN spaced 5 units along z, so CoinLine's three coins sit at
	/// z 5, 10 and 15; each has a renderer, collider, sound, spin and collect clips and a
	/// CoinCollect.
	/// </summary>
	static GameObject CoinShape(string name, int coins)
	{
		CoinShape shape = Add<CoinShape>(name);
		shape.TotalCoins = coins;
		for (int i = 1; i <= coins; i++)
		{
			GameObject coin = Obj("Coin" + i, shape.transform, 0f, 0f, 5f * i);
			coin.AddComponent<Renderer>();
			coin.AddComponent<Collider>();
			coin.AddComponent<AudioSource>();
			Clips(coin, 1f, "Coin Spin", "Coin Collect");
			coin.AddComponent<CoinCollect>();
		}
		// The shape is handed to Engine.Prefab once its coins are in place, then given to
		// RandomCoins.
		Engine.Prefab(shape.gameObject);
		return shape.gameObject;
	}

	/// <summary>
	/// A steer button: pressing sends the button's own name, SteerLeft or SteerRight, and releasing
	/// sends SteerRelease, the three steering messages CarController takes.
	/// </summary>
	static void Steer(string name, GameObject car)
	{
		ButtonSteer steer = Add<ButtonSteer>(name);
		steer.SteerButton = steer.gameObject.AddComponent<tk2dButton>();
		steer.CarControls = car;
		steer.pressMsg = name;
		steer.releaseMSg = "SteerRelease";
	}

	static void Stage(int stage)
	{
		// Missions with no rows: stages show no mission list but still check missions.
		Missions(0);
		GameObject car = Obj("Car");
		// The car is tagged Car and carries a collider, CarImpact for hits and CarController for
		// steering.
		car.tag = "Car";
		car.AddComponent<Collider>();
		car.AddComponent<CarImpact>();
		car.AddComponent<CarController>();
		GameObject camera = Obj("MainCamera", null, 0f, 3f, -10f);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		Transform gui = Obj("GameGUI").transform;

		// GameOver starts at y 1000; currentScore has DisableCoinCounting false, the drift and
		// final scores true.
		GameOver over = Add<GameOver>("GameOver", null, 0f, 1000f);
		over.carInput = car;
		over.currentScore = Score("Score", gui, false);
		over.driftscore = Score("DriftScore", gui, true);
		over.finalScore = Score("FinalScore", over.transform, true);
		// Finish texts: index 0 out of fuel, 1 wrecked.
		over.finishedTexts = new[] { Sprite("OutOfFuelText", over.transform).gameObject, Sprite("WreckedText", over.transform).gameObject };
		over.timer = Add<Timer>("Timer", gui);
		over.timer.timeDisplay = Add<tk2dTextMesh>("RunTime", over.transform);
		TextSlideEffect slide = Add<TextSlideEffect>("ScoreSlide", over.transform);
		slide.effectAnimation = Clips(slide.gameObject, 0.5f, "Slide");
		slide.effectparticles = slide.gameObject.AddComponent<ParticleSystem>();
		over.slideEffect = new[] { slide };

		over.fuelBar = Add<FuelBar>("FuelBar", gui);
		over.fuelBar.gameOver = over;
		over.fuelBar.Fuel = Sprite("Fuel", over.fuelBar.transform);
		over.fuelBar.fuelWarning = Sprite("FuelWarning", over.fuelBar.transform);
		// Four fuel spawn points at x = 40i − 60 and z = 50 + 30i: (−60, 50), (−20, 80), (20,
		// 110), (60, 140).
		Transform[] points = Enumerable.Range(0, 4).Select(i => Obj("Spawn" + i, null, 40f * i - 60f, 0f, 50f + 30f * i).transform).ToArray();
		// The canister begins on the first spawn point, (−60, 0, 50).
		FuelCollect canister = Add<FuelCollect>("Canister", null, points[0].position.x, 0f, points[0].position.z);
		canister.gameObject.AddComponent<Collider>();
		canister.gameObject.AddComponent<AudioSource>();
		canister.fuelPickAudio = new AudioClip();
		canister.Fuel = over.fuelBar;
		FuelSpawn spawn = Add<FuelSpawn>("FuelSpawn");
		spawn.SpawnPoints = points;
		spawn.FuelCanister = canister;
		spawn.trackerSprite = Sprite("FuelMarker", gui);
		spawn.fuelText = Add<tk2dTextMesh>("FuelCount", gui);
		// Stage 5 gets 3 as maxCollectible; every other stage gets -1.
		spawn.maxCollectible = stage == 5 ? 3 : -1;
		// An arrow 2 units above the car, aimed at the canister.
		Add<ArrowPointer>("Arrow", car.transform, 0f, 2f).fuelCannister = canister.transform;
		FuelTracker tracker = Add<FuelTracker>("FuelTracker", gui);
		tracker.obj = canister.transform;
		tracker.sprite = spawn.trackerSprite;
		tracker.spriteCam = Add<tk2dCamera>("GUICamera");

		// Coins at z 20 choose between two shapes, a line of three and an arc of five.
		RandomCoins coins = Add<RandomCoins>("Coins", null, 0f, 0f, 20f);
		coins.coinShapes = new[] { CoinShape("CoinLine", 3), CoinShape("CoinArc", 5) };
		Add<PickCoin>("PickCoin").Score = Score("CoinsPicked", gui, true);
		// The drift counter writes into the drift score and the running score, and knows GameOver.
		CoinsDriftCounter drift = Add<CoinsDriftCounter>("DriftCounter", gui);
		drift.ScoreDisplay = over.driftscore;
		drift.FinalDisplay = over.currentScore;
		drift.gameOver = over;
		drift.highestDriftScore = Add<tk2dTextMesh>("HighestDrift", over.transform);
		DriftCoinsEffect effect = Add<DriftCoinsEffect>("DriftCoin", drift.transform);
		effect.Coin = Clips(effect.gameObject, 1f, "DriftCoinSpin");
		effect.CoinExplode = Sprite("DriftCoinExplode", effect.transform);
		drift.Coins = new[] { effect };

		over.damageBar = Add<DamageBar>("DamageBar", gui);
		over.damageBar.HoldingBar = over.damageBar.transform;
		over.damageBar.DamageSlice = Sprite("DamageSlice", over.damageBar.transform);
		over.damageBar.gameOver = over;
		// A repair pickup at (10, 0, 80) with a collider, so enter Repair can reach it.
		Add<RepairPickUp>("Repair", null, 10f, 0f, 80f).gameObject.AddComponent<Collider>();

		PauseMenu pause = Add<PauseMenu>("Pause");
		pause.PausePopUp = Obj("PausePopup", null, 0f, 1000f).transform;
		pause.gameOver = over;
		pause.ingameAds = Add<InGameAds>("Ads");
		pause.ingameAds.EnableAdmobBanner = true;
		Tutorial tutorial = Add<Tutorial>("Tutorial");
		tutorial.tutHolder = Obj("TutorialPanel", null, 2000f).transform;
		// Six tutorial pages, tutorial1 to tutorial6, as sprite ids 0 to 5.
		tutorial.tutSprite = Sprite("TutorialPage", tutorial.tutHolder, Enumerable.Range(1, 6).Select(i => "tutorial" + i).ToArray());
		tutorial.GameGUI = gui;
		tutorial.gameOver = over;
		Add<RestartStage>("Restart");
		Add<ExitGame>("Exit");
		Steer("SteerLeft", car);
		Steer("SteerRight", car);
		Sprite("CameraButton", gui, "Camera Button", "Camera Button Glow").gameObject.AddComponent<CameraButtonGlow>();
		// The delivery destination lies 300 units ahead along z.
		Add<DeliveryManager>("Delivery").DeliveryDestination = Obj("DeliveryPoint", null, 0f, 0f, 300f);
	}
}
