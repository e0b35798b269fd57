/*
 * Runs a game's main menu. Awake loads the saved coin total, each car's upgrade levels, car and
 * stage unlocks and the play count from PlayerPrefs into the Cars and Stages arrays, and Start
 * shows the saved car and stage with their lock overlays. Panels and popups are shown by setting
 * their local position to zero and hidden by moving them to HideObject, and coroutines chain
 * camera animations with these moves. Upgrades and purchases take two steps: an Upgrade or Buy
 * method records UpgradeType and opens confirmPopup, then ApplyUpgrade acts on UpgradeType, spends
 * coins through BuyUpgrade, saves the result and reports to the missions manager. StartGame saves
 * the chosen car and stage before loading the "Loading" scene, and the next Awake reads them back.
 */
using UnityEngine;
using System.Collections;
public class MainMenuManager : MonoBehaviour {

	/// <summary>
	/// When ticked in the inspector, Awake deletes every PlayerPrefs key before loading, so all
	/// values fall back to their defaults.
	/// </summary>
	public bool ResetValues;
	
	/// <summary>
	/// Off-screen local position used to hide panels, lock overlays and popups; showing one means
	/// setting its local position back to zero, or to z -10 for the wait overlay.
	/// </summary>
	public Vector3 HideObject = new Vector3(3000, 0, 0);
	
	/// <summary>
	/// Indexed by CurrentSelected, but each car's CarId rather than its index forms its PlayerPrefs
	/// keys, e.g. "CarEngine" followed by the id.
	/// </summary>
	public CarInformation[] Cars;
	/// <summary>
	/// Lock overlays sit over the current car or stage while it is locked and show its price; they
	/// move to HideObject once it is unlocked.
	/// </summary>
	public LockPositionCorrection carlock;
	public LockPositionCorrection stageLock;
	
	public tk2dTextMesh totalScoreSprite;
	public tk2dSprite Music;
	
	public GameObject MenuCamera;
	public Transform CarSelect;
	public Transform StageSelect;
	public Transform ShopSelect;
	public Transform LeaderBoardSelect;	
	/// <summary>
	/// Coin balance; every change is also written to the "TotalScore" key and shown in
	/// totalScoreSprite.
	/// </summary>
	public int TotalScore;
	public int CurrentSelected;
	/// <summary>
	/// Index of the car that last slid out; NextCar and PrevCar ignore input while its animation is
	/// still playing.
	/// </summary>
	private int PrevSelected;
	
	/// <summary>
	/// Stages are keyed by array index, not by an id, e.g. "StageLock2" and "StageMaxScore2".
	/// </summary>
	public StageInformation[] Stages;
	public int currentStageSelected;
	public int prevStageSelected;
	
	/// <summary>
	/// Set when a stage slide starts and cleared by DisableStageSelect through the tween's
	/// onComplete, so NextStage and PrevStage ignore input mid-slide.
	/// </summary>
	public bool TweenRunning;
	public ConfirmBuy confirmPopup;
	public Transform NoMoneyPopup;
	
	public Transform MissionsPopup;
	
	/// <summary>
	/// The action waiting for confirmation; ApplyUpgrade carries it out and then sets it back to
	/// None.
	/// </summary>
	public enum Upgradeables
	{
		None,
		Engine,
		Tire,
		Gas,
		Health,
		BuyCar,
		BuyStage
	}
	public Upgradeables UpgradeType;
	
	public Transform PleaseWait;
	
	public MissionsManager missionsManager;
	public MissionsRewarding missionsReward;
	
	public StageStatsDisplay stageStats;	
	
	public facebookMain facebookobj;

	public OpenLink rateUsLink;
	public Transform rateusPopup;
	
	/// <summary>
	/// Queried from Google Play on enable and when the shop opens; GivePackage matches purchases
	/// against these same ids.
	/// </summary>
	private string[] androidSkus = new string[] {
		"co.velsavia.driftking.pkg150k","co.velsavia.driftking.pkg350k", "co.velsavia.driftking.pkg550k", "co.velsavia.driftking.pkg1m", "co.velsavia.driftking.pkg225m", "co.velsavia.driftking.pkg5m"
	};
	
	private string[] iosProductIds = new string[] {
		"co.velsavia.driftking.pkg150k","co.velsavia.driftking.pkg350k", "co.velsavia.driftking.pkg550k", "co.velsavia.driftking.pkg1M", "co.velsavia.driftking.pkg225M", "co.velsavia.driftking.pkg5M"		
	};
		
	void Awake()
	{
		// Each stage slide runs two tweens at once, one for the outgoing stage and one for the
		// incoming stage.
		LeanTween.init(5);
		// Time scale and audio pause are static and persist across scene loads, so both are reset
		// here for the menu to animate and play sound.
		Time.timeScale = 1;
		AudioListener.pause = false;
		if(ResetValues)
		{
			PlayerPrefs.DeleteAll();	
		}
		
		// On first launch the total is created as 0, so later reads always find a key.
		if(PlayerPrefs.HasKey("TotalScore"))
		{
			TotalScore = PlayerPrefs.GetInt("TotalScore");
		}
		else
		{
			PlayerPrefs.SetInt("TotalScore",0);
			TotalScore = PlayerPrefs.GetInt("TotalScore");
		}
		
		// For each car, a saved level replaces the inspector value; if no key exists yet, the
		// inspector value is saved so the key exists from then on.
		for(int i=0; i<Cars.Length; i++)
		{
			if(PlayerPrefs.HasKey("CarEngine"+Cars[i].CarId.ToString()))
			{
				Cars[i].Engine = PlayerPrefs.GetInt("CarEngine"+Cars[i].CarId.ToString());
			}
			else
			{
				PlayerPrefs.SetInt("CarEngine"+Cars[i].CarId.ToString(),Cars[i].Engine);
			}
			if(PlayerPrefs.HasKey("CarTire"+Cars[i].CarId.ToString()))
			{
				Cars[i].Tire = PlayerPrefs.GetInt("CarTire"+Cars[i].CarId.ToString());
			}
			else
			{
				PlayerPrefs.SetInt("CarTire"+Cars[i].CarId.ToString(),Cars[i].Tire);
			}
			if(PlayerPrefs.HasKey("CarRepair"+Cars[i].CarId.ToString()))
			{
				Cars[i].Repair = PlayerPrefs.GetInt("CarRepair"+Cars[i].CarId.ToString());
			}
			else
			{
				PlayerPrefs.SetInt("CarRepair"+Cars[i].CarId.ToString(),Cars[i].Repair);
			}
			if(PlayerPrefs.HasKey("CarGas"+Cars[i].CarId.ToString()))
			{
				Cars[i].Gas = PlayerPrefs.GetInt("CarGas"+Cars[i].CarId.ToString());
			}
			else
			{
				PlayerPrefs.SetInt("CarGas"+Cars[i].CarId.ToString(),Cars[i].Gas);
			}
			// Only the presence of the key counts, not its value. Each owned car is reported to
			// missions again on every launch, with its CarId as the value.
			if(PlayerPrefs.HasKey("CarLock"+Cars[i].CarId.ToString()))
			{
				Cars[i].CarLocked = false;
				
				DoMission(MissionActions.BuyCarNo, MissionGoals.Car, Cars[i].CarId);
			}			
			// "PlayCar" holds the CarId of the last car played; the car with that id becomes
			// CurrentSelected, otherwise the inspector value stays.
			if((PlayerPrefs.HasKey("PlayCar")) && (Cars[i].CarId == PlayerPrefs.GetInt("PlayCar",0)))
			{
				CurrentSelected = i;
			}
		}
	
		for(int i=0; i<Stages.Length; i++)
		{
			if(PlayerPrefs.HasKey("StageLock"+i.ToString()))
			{	
				Stages[i].StageLocked = false;
			}
		}
		// The rate popup is shown when the count is a positive multiple of 5 and no "RateUs" key
		// exists. For example, 10 games shows it, while 7 games leaves it wherever the scene
		// placed it.
		if(PlayerPrefs.HasKey("TotalPlayedGames"))
		{
			int playedGames = PlayerPrefs.GetInt("TotalPlayedGames");
			if((playedGames % 5 == 0) && (PlayerPrefs.GetInt("TotalPlayedGames") > 0))
			{
				if(!PlayerPrefs.HasKey("RateUs"))
				{
					rateusPopup.localPosition = Vector3.zero;
				}
				else
				{
					rateusPopup.localPosition = HideObject;
				}
				
			}
		}
		else
		{
			PlayerPrefs.SetInt("TotalPlayedGames", 0);
		}
		DisplaySelectedStage();
	}
	/// <summary>
	/// Places the stage strip for the saved "SelectedStage": each stage before it is set to x
	/// -1024, and the selected stage moves 1024 left of its scene x. For example, with
	/// SelectedStage 2, stages 0 and 1 go to x -1024 and stage 2 shifts left. With no saved value
	/// nothing moves and stage 0 is selected.
	/// </summary>
	void DisplaySelectedStage()
	{
		for(int i=0; i<PlayerPrefs.GetInt("SelectedStage",0); i++)
		{
			Stages[i].transform.localPosition = new Vector3(-1024,
														Stages[i].transform.localPosition.y, 
														Stages[i].transform.localPosition.z);	
		}
		if(PlayerPrefs.GetInt("SelectedStage") > 0)
		{
			Stages[PlayerPrefs.GetInt("SelectedStage",0)].transform.localPosition = new Vector3(
																	Stages[PlayerPrefs.GetInt("SelectedStage",0)].transform.localPosition.x - 1024,
																	Stages[PlayerPrefs.GetInt("SelectedStage",0)].transform.localPosition.y, 
																	Stages[PlayerPrefs.GetInt("SelectedStage",0)].transform.localPosition.z);	
		}
		currentStageSelected = PlayerPrefs.GetInt("SelectedStage",0);
		DisplayStageStats(currentStageSelected);
		
	}
	/// <summary>
	/// Reads the four best results saved for one stage index; a missing key leaves that value at 0,
	/// and time is stored as a float. Nothing is shown if stageStats is unassigned.
	/// </summary>
	void DisplayStageStats(int selectedStageId)
	{
		int maxFuel = 0;
		int maxScore = 0;
		float maxTime = 0;
		int maxDrift = 0;
		
		if(PlayerPrefs.HasKey("StageMaxFuel"+selectedStageId.ToString()))
		{
			maxFuel = PlayerPrefs.GetInt("StageMaxFuel"+selectedStageId.ToString(), 0);
		}
		if(PlayerPrefs.HasKey("StageMaxScore"+selectedStageId.ToString()))
		{
			maxScore = PlayerPrefs.GetInt("StageMaxScore"+selectedStageId.ToString(), 0);
		}
		if(PlayerPrefs.HasKey("StageMaxTime"+selectedStageId.ToString()))
		{
			maxTime = PlayerPrefs.GetFloat("StageMaxTime"+selectedStageId.ToString(), 0);
		}
		if(PlayerPrefs.HasKey("StageMaxDrift"+selectedStageId.ToString()))
		{
			maxDrift = PlayerPrefs.GetInt("StageMaxDrift"+selectedStageId.ToString(), 0);
		}
		
		if(stageStats)
		{
			stageStats.DisplayStats(maxTime, maxFuel, maxScore, maxDrift);
		}
	}
	/// <summary>
	/// Runs after Awake has restored CurrentSelected and currentStageSelected. It slides the saved
	/// car in with its info, places or hides each lock overlay with the price, refreshes the coin
	/// label, initialises InAppManager and sets the music icon.
	/// </summary>
	void Start ()
	{
		Cars[CurrentSelected].ShowInfo();
		Cars[CurrentSelected].gameObject.animation.CrossFade("CarSlideIn");
		if(!Cars[CurrentSelected].CarLocked)
		{
			carlock.transform.localPosition = HideObject;
		}
		else
		{
			carlock.CorrectPosition();
			carlock.DisplayPrice(Cars[CurrentSelected].CarPrice);
		}
		
		if(Stages[currentStageSelected].StageLocked)
		{
			stageLock.CorrectPosition();
			stageLock.DisplayPrice(Stages[currentStageSelected].StagePrice);
		}
		else
		{
			stageLock.transform.localPosition = HideObject;
		}
		
		if(totalScoreSprite)
		{
			totalScoreSprite.text = TotalScore.ToString();
			totalScoreSprite.Commit();
		}
		
		string publicKey = "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";
		InAppManager.init(publicKey);
		MusicDisplay();
	}
	/// <summary>
	/// Requests the product inventory and creates a bottom-centre AdMob banner; OnDisable destroys
	/// that banner again.
	/// </summary>
	void OnEnable()
	{
		GoogleIAB.queryInventory(androidSkus);
		
		AdMob.init("YOUR_ANDROID_ADMOB_PUBLISHER_ID", "YOUR_IOS_ADMOB_PUBLISHER_ID");
		AdMob.setTestDevices(new string[] {"YOUR_TEST_DEVICE_ID"});
		AdMob.createBanner("YOUR_ANDROID_ADMOB_BANNER_UNIT_ID", "YOUR_IOS_ADMOB_BANNER_UNIT_ID", AdMobBanner.Banner, AdMobLocation.BottomCenter);
	}
	void OnDisable()
	{
		AdMob.destroyBanner();
	}
	/// <summary>
	/// Puts the wait overlay at z -10, in front of the menu, then starts a consumable purchase. The
	/// result arrives later through the callback, and GivePackage then credits coins and hides the
	/// overlay.
	/// </summary>
	public void BuyInAppPackage(string packageId = "", int Amount = 0)
	{
		Debug.Log("purchasing product " + packageId + " Amount: " + Amount);
		if(PleaseWait)
		{
			PleaseWait.localPosition = new Vector3(0, 0, -10);
		}
		if(!string.IsNullOrEmpty(packageId))
		{
			// The lambda captures packageId and Amount, so the coins credited are the Amount given
			// to this call.
			InAppManager.purchaseConsumableProduct(packageId, (didSucceed) => {

				Debug.Log("purchasing product " + packageId + " result: " + didSucceed);
				GivePackage(packageId, Amount, didSucceed);
			});
			
		}
	}
	/// <summary>
	/// Amount comes from the caller and is not looked up from the id; the id only has to match one
	/// of the six known products. On success each case adds the coins, saves them, refreshes the
	/// label and sets "DisableAds" to 1. A failed or unknown purchase credits nothing, and the
	/// overlay is hidden in every case.
	/// </summary>
	public void GivePackage(string packageId = "", int Amount = 0, bool didSucceed = false)
	{
		if(!string.IsNullOrEmpty(packageId))
		{
			switch(packageId)
			{
				case "co.velsavia.driftking.pkg150k":
					{
						if(didSucceed)
						{
							TotalScore += Amount;
							PlayerPrefs.SetInt("TotalScore", TotalScore);	
							totalScoreSprite.text = TotalScore.ToString();
							totalScoreSprite.Commit();
							PlayerPrefs.SetInt("DisableAds", 1);
						}
					}
					break;
				case "co.velsavia.driftking.pkg350k":
					{
						if(didSucceed)
						{
							TotalScore += Amount;
							PlayerPrefs.SetInt("TotalScore", TotalScore);	
							totalScoreSprite.text = TotalScore.ToString();
							totalScoreSprite.Commit();
							PlayerPrefs.SetInt("DisableAds", 1);
						}
					}
					break;
				case "co.velsavia.driftking.pkg550k":
					{
						if(didSucceed)
						{
							TotalScore += Amount;
							PlayerPrefs.SetInt("TotalScore", TotalScore);	
							totalScoreSprite.text = TotalScore.ToString();
							totalScoreSprite.Commit();
							PlayerPrefs.SetInt("DisableAds", 1);
						}
					}
					break;
				case "co.velsavia.driftking.pkg1m":
					{
						if(didSucceed)
						{
							TotalScore += Amount;
							PlayerPrefs.SetInt("TotalScore", TotalScore);	
							totalScoreSprite.text = TotalScore.ToString();
							totalScoreSprite.Commit();
							PlayerPrefs.SetInt("DisableAds", 1);
						}
					}
					break;
				case "co.velsavia.driftking.pkg225m":
					{
						if(didSucceed)
						{
							TotalScore += Amount;
							PlayerPrefs.SetInt("TotalScore", TotalScore);	
							totalScoreSprite.text = TotalScore.ToString();
							totalScoreSprite.Commit();
							PlayerPrefs.SetInt("DisableAds", 1);
						}
					}
					break;
				case "co.velsavia.driftking.pkg5m":
					{
						if(didSucceed)
						{
							TotalScore += Amount;
							PlayerPrefs.SetInt("TotalScore", TotalScore);	
							totalScoreSprite.text = TotalScore.ToString();
							totalScoreSprite.Commit();
							PlayerPrefs.SetInt("DisableAds", 1);
						}
					}
					break;
				default:
					break;
			}
		}
		if(PleaseWait)
		{
			PleaseWait.localPosition = HideObject;
		}
	}
	/// <summary>
	/// Coroutine that slides the current car out, moves to the next index (wrapping the last index
	/// back to 0), and shows the new car's info and lock state at once. It then waits for the
	/// length of the new car's "CarSlideOut" clip before sliding that car in.
	/// </summary>
	public IEnumerator NextCar()
	{
		if(!Cars[PrevSelected].gameObject.animation.isPlaying)
		{
			Cars[CurrentSelected].gameObject.animation.CrossFade("CarSlideOut");
			PrevSelected = CurrentSelected;
			CurrentSelected++;
			if(CurrentSelected == Cars.Length)
			{
				CurrentSelected = 0;
			}
			Cars[CurrentSelected].ShowInfo();
			if(!Cars[CurrentSelected].CarLocked)
			{
				carlock.transform.localPosition = HideObject;
			}
			else
			{
				carlock.CorrectPosition();
				carlock.DisplayPrice(Cars[CurrentSelected].CarPrice);
			}
			yield return new WaitForSeconds(Cars[CurrentSelected].gameObject.animation.GetClip("CarSlideOut").length);	
			Cars[CurrentSelected].gameObject.animation.CrossFade("CarSlideIn");
		}
	}
	
	/// <summary>
	/// Mirror of NextCar: the index steps back, and below 0 it wraps to the last car, e.g. 0
	/// becomes Cars.Length-1 for a list of 4.
	/// </summary>
	public IEnumerator PrevCar()
	{
		if(!Cars[PrevSelected].gameObject.animation.isPlaying)
		{
			Cars[CurrentSelected].gameObject.animation.CrossFade("CarSlideOut");
			PrevSelected = CurrentSelected;
			CurrentSelected--;
			if(CurrentSelected < 0)
			{
				CurrentSelected = Cars.Length-1;
			}
			Cars[CurrentSelected].ShowInfo();
			if(!Cars[CurrentSelected].CarLocked)
			{
				carlock.transform.localPosition = HideObject;
			}
			else
			{
				carlock.CorrectPosition();
				carlock.DisplayPrice(Cars[CurrentSelected].CarPrice);
			}
			yield return new WaitForSeconds(Cars[CurrentSelected].gameObject.animation.GetClip("CarSlideOut").length);	
			Cars[CurrentSelected].gameObject.animation.CrossFade("CarSlideIn");
		}
	}
	/// <summary>
	/// Opens stage selection only if the current car is unlocked. It hides the car and shop panels,
	/// waits 0.25s, plays "SelectStageZoom" forward from time 0, waits the clip's length, then
	/// shows the stage panel and its lock overlay.
	/// </summary>
	public IEnumerator StageMenu()
	{
		if(!Cars[CurrentSelected].CarLocked)
		{
			CarSelect.localPosition = HideObject;
			ShopSelect.localPosition = HideObject;
			yield return new WaitForSeconds(0.25f);
			MenuCamera.animation["SelectStageZoom"].speed = 1f;
			MenuCamera.animation["SelectStageZoom"].time = 0;
			MenuCamera.animation.CrossFade("SelectStageZoom");
			yield return new WaitForSeconds(MenuCamera.animation.GetClip("SelectStageZoom").length);
			StageSelect.localPosition = Vector3.zero;
			if(Stages[currentStageSelected].StageLocked)
			{
				stageLock.CorrectPosition();
				stageLock.DisplayPrice(Stages[currentStageSelected].StagePrice);
			}
			else
			{
				stageLock.transform.localPosition = HideObject;
			}
		}
	}
	/// <summary>
	/// Plays the same zoom clip in reverse: speed -1, starting from the clip's end time, then the
	/// car panel reappears after the clip's length.
	/// </summary>
	public IEnumerator CarMenu()
	{	
		StageSelect.localPosition = HideObject;
		ShopSelect.localPosition = HideObject;
		yield return new WaitForSeconds(0.25f);
		MenuCamera.animation["SelectStageZoom"].speed = -1f;
		MenuCamera.animation["SelectStageZoom"].time = MenuCamera.animation.GetClip("SelectStageZoom").length;
		MenuCamera.animation.CrossFade("SelectStageZoom");
		yield return new WaitForSeconds(MenuCamera.animation.GetClip("SelectStageZoom").length);
		CarSelect.localPosition = Vector3.zero;
	}
	
	/// <summary>
	/// Slides the strip one stage left by tweening both the outgoing and the incoming stage 1024
	/// units over 0.5s. Both tweens carry the same onComplete, so TweenRunning clears when they
	/// finish. Does nothing on the last stage or during a slide, and yields one frame so it can run
	/// as a coroutine.
	/// </summary>
	public IEnumerator NextStage()
	{
		if((currentStageSelected < Stages.Length-1) && (!TweenRunning))
		{
			TweenRunning = true;
			Hashtable pass = new Hashtable();
			pass.Add("ease", LeanTweenType.easeInCubic);
			pass.Add("onComplete", "DisableStageSelect");
			pass.Add("onCompleteTarget", this.gameObject);
			GameObject MoveOutObject = Stages[currentStageSelected].gameObject;
			LeanTween.moveLocal(MoveOutObject, new Vector3(
				MoveOutObject.transform.localPosition.x-1024,MoveOutObject.transform.localPosition.y,
				MoveOutObject.transform.localPosition.z), 0.5f, pass);
			currentStageSelected++;			
			GameObject MoveInObject = Stages[currentStageSelected].gameObject;
			LeanTween.moveLocal(MoveInObject, new Vector3(
			MoveInObject.transform.localPosition.x-1024,MoveInObject.transform.localPosition.y, 
			MoveInObject.transform.localPosition.z), 0.5f, pass);
			
			if(Stages[currentStageSelected].StageLocked)
			{
				stageLock.CorrectPosition();
				stageLock.DisplayPrice(Stages[currentStageSelected].StagePrice);
			}
			else
			{
				stageLock.transform.localPosition = HideObject;
			}
			DisplayStageStats(currentStageSelected);
		}
		yield return 0;
	}
	/// <summary>
	/// Mirror of NextStage: both stages move 1024 units right, and nothing happens at index 0.
	/// </summary>
	public IEnumerator PrevStage()
	{
		if((currentStageSelected > 0) && (!TweenRunning))
		{
			TweenRunning = true;
			Hashtable pass = new Hashtable();
			pass.Add("ease", LeanTweenType.easeInCubic);
			pass.Add("onComplete", "DisableStageSelect");
			pass.Add("onCompleteTarget", this.gameObject);
			GameObject MoveOutObject = Stages[currentStageSelected].gameObject;
			LeanTween.moveLocal(MoveOutObject, new Vector3(
				MoveOutObject.transform.localPosition.x+1024,MoveOutObject.transform.localPosition.y,
				MoveOutObject.transform.localPosition.z), 0.5f, pass);
			currentStageSelected--;	
			GameObject MoveInObject = Stages[currentStageSelected].gameObject;
			LeanTween.moveLocal(MoveInObject, new Vector3(
			MoveInObject.transform.localPosition.x+1024,MoveInObject.transform.localPosition.y, 
			MoveInObject.transform.localPosition.z), 0.5f, pass);
			
			if(Stages[currentStageSelected].StageLocked)
			{
				stageLock.CorrectPosition();
				stageLock.DisplayPrice(Stages[currentStageSelected].StagePrice);
			}
			else
			{
				stageLock.transform.localPosition = HideObject;
			}
			DisplayStageStats(currentStageSelected);
		}
		yield return 0;
	}
	void DisableStageSelect()
	{
		TweenRunning = false;
	}
	
	/// <summary>
	/// StageSelect at x 0 means the stage panel is open, so the camera zooms back out before the
	/// shop appears; from any other panel it waits a fixed 0.5s. The inventory is queried again
	/// each time the shop opens.
	/// </summary>
	public IEnumerator ShowShop()
	{
		if(NoMoneyPopup)
		{
			NoMoneyPopup.localPosition = HideObject;
		}
		if(StageSelect.localPosition.x == 0)
		{
			StageSelect.localPosition = HideObject;
			ShopSelect.localPosition = HideObject;
			yield return new WaitForSeconds(0.25f);
			MenuCamera.animation["SelectStageZoom"].speed = -1f;
			MenuCamera.animation["SelectStageZoom"].time = MenuCamera.animation.GetClip("SelectStageZoom").length;
			MenuCamera.animation.CrossFade("SelectStageZoom");
			yield return new WaitForSeconds(MenuCamera.animation.GetClip("SelectStageZoom").length);
		}
		else
		{
			StageSelect.localPosition = HideObject;
			CarSelect.localPosition = HideObject;
			yield return new WaitForSeconds(0.5f);
		}
	
		ShopSelect.localPosition = Vector3.zero;
		
		GoogleIAB.queryInventory(androidSkus);
	
	}
	
	public IEnumerator HideShop()
	{
		StageSelect.localPosition = HideObject;
		ShopSelect.localPosition = HideObject;
		yield return new WaitForSeconds(0.5f);
		CarSelect.localPosition = Vector3.zero;
	}
	
	/// <summary>
	/// Popups are shown and hidden only by moving them, and each call yields once so it can run as
	/// a coroutine.
	/// </summary>
	public IEnumerator ShowMissionsPopup()
	{
		MissionsPopup.localPosition = Vector3.zero;
		yield return 0;
	}
	
	public IEnumerator HideMissionsPopup()
	{
		MissionsPopup.localPosition = HideObject;
		yield return 0;
	}
		
	/// <summary>
	/// Needs both the current car and stage unlocked. It saves the car's CarId and the stage index,
	/// so the next menu load restores the same selection, and adds one to the play count used for
	/// the rate popup.
	/// </summary>
	public void StartGame()
	{
		if(!Cars[CurrentSelected].CarLocked && !Stages[currentStageSelected].StageLocked)
		{
			PlayerPrefs.SetInt("PlayCar", Cars[CurrentSelected].CarId);
			PlayerPrefs.SetInt("PlayStage", currentStageSelected);
			PlayerPrefs.SetInt("SelectedStage", currentStageSelected);
			PlayerPrefs.SetInt("TotalPlayedGames", PlayerPrefs.GetInt("TotalPlayedGames",0)+1);
			Application.LoadLevel("Loading");
		}
	}
	
	/// <summary>
	/// Allowed only while the current level is below the number of prices, so the level indexes the
	/// next price; e.g. Engine 2 with 5 prices offers EngineUpgradePrices[2]. The first argument
	/// tells the popup which kind of purchase is meant, from 0 for engine up to 5 for stage.
	/// </summary>
	public void UpgradeEngine()
	{
		if(!Cars[CurrentSelected].CarLocked && (Cars[CurrentSelected].Engine < Cars[CurrentSelected].EngineUpgradePrices.Length))
		{
			UpgradeType = Upgradeables.Engine;
			if(confirmPopup)
			{
				confirmPopup.DisplayPopup(0,Cars[CurrentSelected].EngineUpgradePrices[Cars[CurrentSelected].Engine], TotalScore);
			}
		}
	}
	public void UpgradeTire()
	{
		if(!Cars[CurrentSelected].CarLocked && (Cars[CurrentSelected].Tire < Cars[CurrentSelected].TireUpgradePrices.Length))
		{
			UpgradeType = Upgradeables.Tire;
			if(confirmPopup)
			{
				confirmPopup.DisplayPopup(1,Cars[CurrentSelected].TireUpgradePrices[Cars[CurrentSelected].Tire], TotalScore);
			}
		}
	}
	public void UpgradeRepair()
	{
		if(!Cars[CurrentSelected].CarLocked && (Cars[CurrentSelected].Repair < Cars[CurrentSelected].RepairUpgradePrices.Length))
		{
			UpgradeType = Upgradeables.Health;
			if(confirmPopup)
			{
				confirmPopup.DisplayPopup(2,Cars[CurrentSelected].RepairUpgradePrices[Cars[CurrentSelected].Repair], TotalScore);
			}
		}
	}
	public void UpgradeGas()
	{
		if(!Cars[CurrentSelected].CarLocked && (Cars[CurrentSelected].Gas < Cars[CurrentSelected].GasUpgradePrices.Length))
		{
			UpgradeType = Upgradeables.Gas;
			if(confirmPopup)
			{
				confirmPopup.DisplayPopup(3,Cars[CurrentSelected].GasUpgradePrices[Cars[CurrentSelected].Gas], TotalScore);
			}
		}
	}
	/// <summary>
	/// Only a locked car can be offered for purchase, and its CarPrice is shown against the current
	/// balance.
	/// </summary>
	public void BuyCar()
	{
		if(Cars[CurrentSelected].CarLocked)
		{
			UpgradeType = Upgradeables.BuyCar;
			if(confirmPopup)
			{
				confirmPopup.DisplayPopup(4,Cars[CurrentSelected].CarPrice, TotalScore);
			}
		}
	}
	/// <summary>
	/// Same as BuyCar, for the current stage and its StagePrice.
	/// </summary>
	public void BuyStage()
	{
		if(Stages[currentStageSelected].StageLocked)
		{
			UpgradeType = Upgradeables.BuyStage;
			if(confirmPopup)
			{
				confirmPopup.DisplayPopup(5,Stages[currentStageSelected].StagePrice, TotalScore);
			}
		}
	}
	/// <summary>
	/// Spends coins only when the balance covers the cost, so an equal amount leaves 0. Otherwise
	/// it returns false and changes nothing.
	/// </summary>
	public bool BuyUpgrade(int Score)
	{
		if(Score <= TotalScore)
		{
			TotalScore-= Score;
			PlayerPrefs.SetInt("TotalScore", TotalScore);	
			totalScoreSprite.text = TotalScore.ToString();
			totalScoreSprite.Commit();
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Adds only positive amounts; zero or a negative amount returns false and leaves the balance
	/// unchanged.
	/// </summary>
	public bool GiveGold(int Score)
	{
		if(Score > 0)
		{
			Debug.Log("Give Reward " + Score);
			TotalScore+= Score;
			PlayerPrefs.SetInt("TotalScore", TotalScore);	
			totalScoreSprite.text = TotalScore.ToString();
			totalScoreSprite.Commit();
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Carries out the pending UpgradeType after the popup is hidden. Each level upgrade checks a
	/// cap of 10, pays the price at the current level, saves level+1 and reads it back into the
	/// car. For example, Tire 3 with a price of 500 and 800 coins leaves 300 coins and Tire 4. If
	/// there are not enough coins, NoMoneyPopup is shown instead.
	/// </summary>
	public void ApplyUpgrade()
	{
		if(confirmPopup)
		{
			confirmPopup.HidePopup();
		}
		switch(UpgradeType)
		{
			case Upgradeables.Engine:
			{
				if(!Cars[CurrentSelected].CarLocked && (Cars[CurrentSelected].Engine < 10))
				{
					if(BuyUpgrade(Cars[CurrentSelected].EngineUpgradePrices[Cars[CurrentSelected].Engine]))
					{
						PlayerPrefs.SetInt("CarEngine"+Cars[CurrentSelected].CarId.ToString(),Cars[CurrentSelected].Engine+1);
					
						Cars[CurrentSelected].Engine = PlayerPrefs.GetInt("CarEngine"+Cars[CurrentSelected].CarId.ToString());
					
						Cars[CurrentSelected].ShowInfo();
						
						// Upgrades report a value of 1 per step; repair counts under the Health
						// goal and gas under Tank.
						DoMission(MissionActions.Upgrade, MissionGoals.Engine,1);
					}
					else
					{
						if(NoMoneyPopup)
						{
							NoMoneyPopup.localPosition = Vector3.zero;
						}
					}
					
				}
			}
			break;
			case Upgradeables.Tire:
			{
				if(!Cars[CurrentSelected].CarLocked && (Cars[CurrentSelected].Tire < 10))
				{
					if(BuyUpgrade(Cars[CurrentSelected].TireUpgradePrices[Cars[CurrentSelected].Tire]))
					{
						PlayerPrefs.SetInt("CarTire"+Cars[CurrentSelected].CarId.ToString(),Cars[CurrentSelected].Tire+1);
				
						Cars[CurrentSelected].Tire = PlayerPrefs.GetInt("CarTire"+Cars[CurrentSelected].CarId.ToString());
					
						Cars[CurrentSelected].ShowInfo();
						
						DoMission(MissionActions.Upgrade, MissionGoals.Tire,1);
					}
					else
					{
						if(NoMoneyPopup)
						{
							NoMoneyPopup.localPosition = Vector3.zero;
						}
					}
				}
			}
			break;
			case Upgradeables.Health:
			{
				if(!Cars[CurrentSelected].CarLocked && (Cars[CurrentSelected].Repair < 10))
				{
					if(BuyUpgrade(Cars[CurrentSelected].RepairUpgradePrices[Cars[CurrentSelected].Repair]))
					{
						PlayerPrefs.SetInt("CarRepair"+Cars[CurrentSelected].CarId.ToString(),Cars[CurrentSelected].Repair+1);
				
						Cars[CurrentSelected].Repair = PlayerPrefs.GetInt("CarRepair"+Cars[CurrentSelected].CarId.ToString());
					
						Cars[CurrentSelected].ShowInfo();
						
						DoMission(MissionActions.Upgrade, MissionGoals.Health,1);
					}
					else
					{
						if(NoMoneyPopup)
						{
							NoMoneyPopup.localPosition = Vector3.zero;
						}
					}
				}
			}
			break;
			case Upgradeables.Gas:
			{
				if(!Cars[CurrentSelected].CarLocked && (Cars[CurrentSelected].Gas < 10))
				{
					if(BuyUpgrade(Cars[CurrentSelected].GasUpgradePrices[Cars[CurrentSelected].Gas]))
					{
						PlayerPrefs.SetInt("CarGas"+Cars[CurrentSelected].CarId.ToString(),Cars[CurrentSelected].Gas+1);
				
						Cars[CurrentSelected].Gas = PlayerPrefs.GetInt("CarGas"+Cars[CurrentSelected].CarId.ToString());
					
						Cars[CurrentSelected].ShowInfo();
					
						DoMission(MissionActions.Upgrade, MissionGoals.Tank,1);
					}
					else
					{
						if(NoMoneyPopup)
						{
							NoMoneyPopup.localPosition = Vector3.zero;
						}
					}
				}
			}
			break;
			case Upgradeables.BuyCar:
			{
				if(Cars[CurrentSelected].CarLocked)
				{
					if(BuyUpgrade(Cars[CurrentSelected].CarPrice))
					{
						Cars[CurrentSelected].CarLocked = false;
						PlayerPrefs.SetInt("CarLock"+Cars[CurrentSelected].CarId.ToString(), 1);
						carlock.transform.localPosition = HideObject;
						DoMission(MissionActions.Buy, MissionGoals.Car,1);
						// Unlike the first report, this one passes the car's CarId with exact set,
						// as Awake does without exact for owned cars on launch.
						DoMission(MissionActions.BuyCarNo, MissionGoals.Car, Cars[CurrentSelected].CarId, true);
					}
					else
					{
						if(NoMoneyPopup)
						{
							NoMoneyPopup.localPosition = Vector3.zero;
						}
					}
				}
			}
			break;
			case Upgradeables.BuyStage:
			{
				if(Stages[currentStageSelected].StageLocked)
				{
					if(BuyUpgrade(Stages[currentStageSelected].StagePrice))
					{
						Stages[currentStageSelected].StageLocked = false;
						// The stage unlock is keyed by index, matching the key Awake reads on the
						// next launch.
						PlayerPrefs.SetInt("StageLock"+currentStageSelected.ToString(), 1);
						stageLock.transform.localPosition = HideObject;
						DoMission(MissionActions.Buy, MissionGoals.Level,1);
					}
					else
					{
						if(NoMoneyPopup)
						{
							NoMoneyPopup.localPosition = Vector3.zero;
						}
					}
				}
			}
			break;
			default:
			break;
		}
		// Cleared after every branch, so confirming again does nothing until another Upgrade or
		// Buy call sets a new type.
		UpgradeType = Upgradeables.None;
		if(missionsReward != null)
		{
			missionsReward.DoReward();
		}
	}
	
	/// <summary>
	/// Toggles "Music" between 0 and 1; a missing key counts as 0, so the first call sets it to 1.
	/// The icon is refreshed right after.
	/// </summary>
	private void MuteMusic()
	{
		int isMute = 0;
		if(PlayerPrefs.HasKey("Music"))
		{
			isMute = PlayerPrefs.GetInt("Music");
		}
		if(isMute == 0)
		{
			PlayerPrefs.SetInt("Music",1);
		}
		else
		{
			PlayerPrefs.SetInt("Music",0);
		}
		MusicDisplay();
	}
	/// <summary>
	/// A value of 1 shows the "MusOFF" sprite, and any other value or a missing key shows "MusON".
	/// </summary>
	private void MusicDisplay()
	{
		int isMute = 0;
		if(PlayerPrefs.HasKey("Music"))
		{
			isMute = PlayerPrefs.GetInt("Music");
		}
		if(isMute == 1)
		{
			if(this.Music)
			{
				this.Music.spriteId = this.Music.GetSpriteIdByName("MusOFF");
			}
		}
		else
		{
			if(this.Music)
			{
				this.Music.spriteId = this.Music.GetSpriteIdByName("MusON");
			}
		}
	}
	
	/// <summary>
	/// Forwards mission progress only when a missions manager is assigned; exact is passed through
	/// unchanged.
	/// </summary>
	private void DoMission(MissionActions mActions, MissionGoals mGoals, int mValue, bool exact = false)
	{
		if(missionsManager)
		{
			missionsManager.CheckMissions(mActions,mGoals,mValue, exact);
		}
	}
	/// <summary>
	/// Hides the car and shop panels, asks facebookobj to fill the leaderboard if one is assigned,
	/// then shows the leaderboard panel.
	/// </summary>
	public IEnumerator ShowLeaderBoard()
	{
		CarSelect.localPosition = HideObject;
		ShopSelect.localPosition = HideObject;
		if(facebookobj != null)
		{
			facebookobj.DisplayLeaderBoard();
		}
		LeaderBoardSelect.localPosition = Vector3.zero;
		yield return 0;
	}
	public IEnumerator HideLeaderBoard()
	{
		LeaderBoardSelect.localPosition = HideObject;
		ShopSelect.localPosition = HideObject;
		CarSelect.localPosition = Vector3.zero;
		yield return 0;
	}
	
	/// <summary>
	/// Accepts null, in which case nothing moves.
	/// </summary>
	public void HidePopup(Transform popupTransform)
	{
		if(popupTransform != null)
		{
			popupTransform.localPosition = HideObject;
		}
	}
	
	public void HideRatePopup()
	{
		HidePopup(rateusPopup);
	}
	
	/// <summary>
	/// Forces stage index 5 and starts the game, so StartGame's lock checks still apply and 5 is
	/// saved as the selected stage.
	/// </summary>
	public void TrainingArena()
	{
		currentStageSelected = 5;
		StartGame();
	}
}
