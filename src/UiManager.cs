/*
 * A singleton UI controller serving the main menu, level select and gameplay scenes. Awake
 * switches on the UI children so GameObject.Find can reach them, caches panels and texts, then
 * shows the panels that fit the active scene and the saved controller type. Each frame Update runs
 * the drowning and respawn countdown and the Escape quit prompt. FncPauseGame stops time and
 * silences audio, and is shared by the pause, quit, fuel, timer and advert flows. Gameplay code
 * reports fuel, collected logs and water falls through the public Fnc methods. Interstitial
 * readiness is kept in static flags, and a rewarded AdColony video adds mission time.
 */
using EVP;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UiManager : MonoBehaviour {
	private GameObject player;
	private GameObject playerVehicle;
	private Camera fpsCamera;

	private GameObject pnlMainMenu;
	private GameObject pnlSelectLevel;
	private GameObject pnlGamePlay;
	private GameObject pnlMissionComplete;
	private GameObject pnlPause;
	private GameObject pnlSettings;
	private GameObject pnlSceneFader;
	private GameObject pnlFuel;
	private GameObject pnlTutorial;
	private GameObject pnlQuit;
	private GameObject pnlController;
	private GameObject pnlAdvertLoading;
	private GameObject pnlBtnsPass;
	private GameObject pnlBtnsFail;
	private GameObject pnlRateUs;
	private GameObject pnlVehAclControls;
	private GameObject pnlVehBtnControls;

	private GameObject btnFuelFull;
	private GameObject imgFuelRefillHolder;

	//Zoom Controller
	private GameObject sldrZoom;
	private Vector2 btnNextSize;
	private Vector2 btnSaveMeSize;
	private Button btnReplay;
	private Button btnSaveMe;

	private Image imgArmor;
	private Image imgHealth;
	private Image imgFuelCurrent;
	private Image imgFuelRefillBarFg;
	private Text txtMissionComplete;
	private Text txtTime;
	private Text txtWoodLogs;
	private Text txtWoodLogInfo;
	private Text txtFuelRefill;
	private Text txtSpeedometer;
	private Text txtWaterFellInfo;
	private Text txtVehicleRespawnInfo;
	private Text txtAdColony;
	private Text txtInterstitial;

	private bool isAiming;
	private bool isAdvertShown;
	private bool isPopup;

	private float totalMissionTime;
	private float timeSinceEnemiesKilled;
	private float timeSinceAdvert;
	private float timeBtnPopup;

	private int totalWoodLogs;
	private int currentWoodLogs;

	private AudioSource mAudioSource;

	private AudioSource[] inGameStartAudioSources;

	private SceneFader sceneFaderScript;

	private GoogleAnalyticsV3 googleAnalyticsV3Script;
	private AdmobAdAgent admobAdAgentScript;

	private bool isFuelFinished;
	private bool isVehicleDrowning;

	private float timerPlayerDrowned;
	private float timerPlayerRespawnMsgLife;

	public AudioClip AudioButtonClick;
	public bool IsInterstitialAdLoaded = true;
	public bool IsGamePaused;
	public int BtnAnimSpeed = 5;
	public float BtnPopupScale = 1.5f;
	public float BtnPopdownScale = 1.5f;

	public bool IsTutorialOn;

	private bool isMissionStarted = true;
	private bool isIasAdvertChanged = true;
	private bool isSmoothCamera = true;

	private static bool _isBannerAdLoaded = false;
	private static bool _isInterstitialAdLoaded = false;

	private float txtAdHideTime;

	//Instance
	private static UiManager _instance = null;
	/// <summary>
	/// Holds the most recent instance to run Awake, and becomes null once an instance is destroyed,
	/// so callers must check for null during scene changes.
	/// </summary>
	public static UiManager Instance {
		get {
			return _instance;
		}
	}

	void OnDestroy() {
		_instance = null;
	}

	void Awake () {
		_instance = this;

		// Stops the device screen from dimming while the game runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Time.timeScale persists across scene loads, so a scene left while paused (scale 0) would
		// otherwise start frozen.
		Time.timeScale = 1.0f;
		// This order matters: GameObject.Find only returns active objects, so the children must be
		// enabled before GetGameObjects, and EnableDisableObjects needs the cached references.
		EnableAllChildObjects();
		GetGameObjects();
		EnableDisableObjects();

		// The callbacks are registered here in Awake, before AdColony is configured in Start.
		AdColony.OnVideoFinished = OnVideoFinished;
		AdColony.OnV4VCResult = OnV4VCResult;
	}

	void Start () {
		AdColony.Configure (ProductInfo.BundleVersion, "YOUR_ADCOLONY_APP_ID", "YOUR_ADCOLONY_ZONE_ID");

		//Admob Interstitial
		FncLoadAdmobInterstitialAd();

		if (GoogleAnalyticsV3.instance) {
			switch (Application.loadedLevelName) {
				case Scenes.MainMenu:
					GoogleAnalyticsV3.instance.LogScreen("Main Menu");
					break;
				case Scenes.SelectLevel:
					GoogleAnalyticsV3.instance.LogScreen("Select Level");
					break;
				case Scenes.Scene1:
					GoogleAnalyticsV3.instance.LogScreen("Scene GamePlay");
					break;
			}
		}

		StartBody();

		// The music is turned down to 0.2 during gameplay and restored to full volume in the
		// menus.
		if (Application.loadedLevelName == Scenes.Scene1) {
			if (GameObject.FindGameObjectWithTag(Tags.GameAudio)) {
				GameObject.FindGameObjectWithTag(Tags.GameAudio).GetComponent<AudioSource>().volume = .2f;
			}
		} else {
			if (GameObject.FindGameObjectWithTag(Tags.GameAudio)) {
				GameObject.FindGameObjectWithTag(Tags.GameAudio).GetComponent<AudioSource>().volume = 1.0f;
			}
		}
	}

	/// <summary>
	/// Only the gameplay scene reads the log total from ScManager. Because currentWoodLogs starts
	/// at 0, the counter first shows something like "0 / 8".
	/// </summary>
	void StartBody() {
		switch (SceneManager.GetActiveScene().name) {
			case Scenes.MainMenu:
				break;
			case Scenes.SelectLevel:
				break;
			case Scenes.Scene1:
				totalWoodLogs = ScManager.Instance.TotalWoodLogs;
				txtWoodLogs.text = currentWoodLogs + " / " + totalWoodLogs;
				break;
		}
	}

	void Update () {
		CustomTimer();

		Quiting();

		// Btn_SaveMe clears this flag. The IAS handler is then asked every frame to change its
		// advert until FncIasAdvertChanged sets the flag back to true.
		if (!isIasAdvertChanged) {
			pnlMissionComplete.GetComponentInChildren<IAS_Handler>().FncChangeIasAdvert();
		}
	}

	/// <summary>
	/// Only the first child and its direct children are activated. Deeper descendants keep whatever
	/// state they had in the scene.
	/// </summary>
	void EnableAllChildObjects() {
		transform.GetChild(0).gameObject.SetActive(true);

		for (int i = 0; i < transform.GetChild(0).childCount; i++) {
			transform.GetChild(0).GetChild(i).gameObject.SetActive(true);
		}
	}

	void GetGameObjects() {
		mAudioSource = GetComponent<AudioSource>();
		// This is a snapshot taken once at Awake, and FncStopAllAudios uses it. Audio sources
		// created later are not part of it.
		inGameStartAudioSources = FindObjectsOfType<AudioSource>();

		sceneFaderScript = GetComponentInChildren<SceneFader>();

		//Getting Ui Panels
		pnlMainMenu = GameObject.Find("Pnl_MainMenu");
		pnlSelectLevel = GameObject.Find("Pnl_SelectLevel");
		pnlGamePlay = GameObject.Find("Pnl_GamePlay");
		pnlMissionComplete = GameObject.Find("Pnl_MissionComplete");
		pnlPause = GameObject.Find("Pnl_Pause");
		pnlSettings = GameObject.Find("Pnl_Settings");
		pnlSceneFader = GameObject.Find("Pnl_SceneFader");
		pnlTutorial = GameObject.Find("Pnl_Tutorial");
		pnlQuit = GameObject.Find("Pnl_Quit");
		pnlFuel = GameObject.Find("Pnl_Fuel");
		pnlController = GameObject.Find("Pnl_Controller");
		pnlAdvertLoading = GameObject.Find("Pnl_AdvertLoading");
		pnlBtnsPass = GameObject.Find("Pnl_ButtonsPass");
		pnlBtnsFail = GameObject.Find("Pnl_ButtonsFail");
		pnlRateUs = GameObject.Find("Pnl_RateUs");
		pnlVehAclControls = GameObject.Find("Pnl_VehAclControls");
		pnlVehBtnControls = GameObject.Find("Pnl_VehBtnControls");

		//Button-Btn
		btnFuelFull = GameObject.Find("Btn_FuelFull");

		//Getting IMage Fill Action
		imgFuelCurrent = GameObject.Find("Img_FuelCurFg").GetComponent<Image>();
		imgFuelRefillHolder = GameObject.Find("Img_FuelRefillHolder");
		imgFuelRefillBarFg = GameObject.Find("Img_FuelRefillBarFg").GetComponent<Image>();

		//Getting Text components from the scene
		txtWoodLogs = GameObject.Find("Txt_WoodLogs").GetComponent<Text>();
		txtWoodLogInfo = GameObject.Find("Txt_WoodLogInfo").GetComponent<Text>();
		txtFuelRefill = GameObject.Find("Txt_FuelRefill").GetComponent<Text>();
		txtSpeedometer = GameObject.Find("Txt_Speedometer").GetComponent<Text>();
		txtWaterFellInfo = GameObject.Find("Txt_WaterFellInfo").GetComponent<Text>();
		txtVehicleRespawnInfo = GameObject.Find("Txt_VehicleRespawnInfo").GetComponent<Text>();
		txtAdColony = GameObject.Find("Txt_Ad").GetComponent<Text>();
		txtInterstitial = GameObject.Find("Txt_Interstitial").GetComponent<Text>();

		//Player for Gameplay Scene Only
		if (Application.loadedLevelName == Scenes.Scene1) {
			player = GameObject.FindGameObjectWithTag(Tags.Player);
			playerVehicle = GameObject.FindGameObjectWithTag(Tags.VehiclePlayer);
		}
	}

	/// <summary>
	/// Every overlay panel starts hidden, and the button-style vehicle controls are the default
	/// until a saved controller type changes them.
	/// </summary>
	void EnableDisableObjects() {
		pnlMissionComplete.SetActive(false);
		pnlPause.SetActive(false);
		pnlSettings.SetActive(false);
		pnlQuit.SetActive(false);

		pnlAdvertLoading.SetActive(false);

		pnlFuel.SetActive(false);
		pnlController.SetActive(false);
		pnlVehAclControls.SetActive(false);
		pnlVehBtnControls.SetActive(true);
		pnlRateUs.SetActive(false);

		txtWoodLogInfo.gameObject.SetActive(false);

		txtWaterFellInfo.gameObject.SetActive(false);
		txtWaterFellInfo.text = string.Empty;

		txtVehicleRespawnInfo.gameObject.SetActive(false);
		txtVehicleRespawnInfo.text = string.Empty;

		txtInterstitial.gameObject.SetActive(false);
		txtInterstitial.text = string.Empty;

		txtSpeedometer.text = "0 Km/h";

		//Disable or enable the panel(s)
		switch (Application.loadedLevelName) {
			case Scenes.MainMenu:
				pnlMainMenu.SetActive(true);
				pnlSelectLevel.SetActive(false);
				pnlGamePlay.SetActive(false);

				SetIds();

				break;
			case Scenes.SelectLevel:
				pnlMainMenu.SetActive(false);
				pnlSelectLevel.SetActive(true);
				pnlGamePlay.SetActive(false);
				break;
			case Scenes.Scene1:
				pnlMainMenu.SetActive(false);
				pnlSelectLevel.SetActive(false);
				pnlGamePlay.SetActive(true);

				// PlayerPrefs.GetInt returns 0 for a missing key, so a player who has never chosen
				// a controller gets the chooser panel. Type 1 selects accelerometer controls and
				// type 2 selects buttons.
				if (PlayerPrefs.GetInt(Prefs.ControllerType) == 0) {
					pnlController.SetActive(true);
				} else {
					pnlController.SetActive(false);
				}

				switch (PlayerPrefs.GetInt(Prefs.ControllerType)) {
					case 0:
						pnlController.SetActive(true);
						break;
					case 1:
						pnlController.SetActive(false);
						pnlVehAclControls.SetActive(true);
						pnlVehBtnControls.SetActive(false);
						break;
					case 2: //Controller-Buttons
						pnlController.SetActive(false);
						pnlVehAclControls.SetActive(false);
						pnlVehBtnControls.SetActive(true);
						break;
				}

				break;
		}
	}

	/// <summary>
	/// On the first gameplay run (flag below 1) all saved prefs are wiped and default settings are
	/// written. The tutorial is enabled only in that case.
	/// </summary>
	void FirstGameRun() {
		if (Application.loadedLevelName == Scenes.Scene1 || SceneManager.GetActiveScene().name == Scenes.Scene1) {
			IsTutorialOn = false;

			//ControllerType
			if (PlayerPrefs.GetInt(Prefs.FirstGameRun, 0) < 1) {
				PlayerPrefs.DeleteAll();
				PlayerPrefs.SetInt(Prefs.ControllerType, 0);

				// Color32 alpha 100 becomes a float alpha of 100/255, about 0.39 in Color, and
				// that value is saved.
				Color colorVigVal = new Color32(0, 0, 0, 100);
				float vignetteVal = colorVigVal.a;
				PlayerPrefs.SetInt(Prefs.Rain, 1);
				PlayerPrefs.SetFloat(Prefs.VignetteVal, vignetteVal);
				PlayerPrefs.SetFloat(Prefs.ColorVal, 1.5f);

				IsTutorialOn = true;
			}
		}
	}

	void CheckForObjectRedundancy() {
	}

	/// <summary>
	/// Runs only in the main menu scene and requires objects named "GAv3" and "AdmobAdAgent" to
	/// exist there.
	/// </summary>
	void SetIds() {
		googleAnalyticsV3Script = GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
		googleAnalyticsV3Script.androidTrackingCode = "YOUR_GA_TRACKING_ID";

		admobAdAgentScript = GameObject.Find("AdmobAdAgent").GetComponent<AdmobAdAgent>();
		admobAdAgentScript.bannerAdUnitIdAndroid = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
		admobAdAgentScript.interstitialAdUnitIdAndroid = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
	}

	/// <summary>
	/// Escape toggles the quit prompt. Closing it resumes play only if no pause, mission-complete,
	/// settings, fuel or rate-us panel still needs the game paused.
	/// </summary>
	void Quiting() {
		if (Input.GetKeyUp (KeyCode.Escape)) {
			// GetKeyUp fires once per release, so each press of Escape (the Android back key in
			// Unity) toggles the prompt exactly once.
			if (pnlQuit.activeInHierarchy) { //Quiting is true, pnlQuite is true
				//Unpause the game depending on other panels
				if (!pnlPause.activeInHierarchy && !pnlMissionComplete.activeInHierarchy && !pnlSettings.activeInHierarchy && !pnlFuel.activeInHierarchy && !pnlRateUs.activeInHierarchy) {
					FncPauseGame(false);
				}

				pnlQuit.SetActive(false);
			} else { //Quiting is false, pnlQuit is false
				if (GoogleAnalyticsV3.instance) {
					GoogleAnalyticsV3.instance.LogScreen("PreClose");
				}

				FncPauseGame(true);
				pnlQuit.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Counts the mission time down while isMissionStarted is true and formats it as mm:ss. For
	/// example, 125.7 is cast to 125, giving mins 2 and secs 5 and the text "02:05".
	/// </summary>
	void Timer() {
		if (isMissionStarted) {
			totalMissionTime -= Time.deltaTime;

			if (totalMissionTime >= 60) {
				txtTime.color = new Color(255, 255, 255, 255);
				txtTime.rectTransform.rotation = Quaternion.Euler(0, 0, 0);

				// The cast happens before the division, so this is integer division on whole
				// seconds.
				int mins = (int)totalMissionTime/60;
				int secs = (int)totalMissionTime%60;

				if (mins <= 9) {
					if (secs <= 9) {
						txtTime.text = "0" + mins + ":0" + secs;
					} else {
						txtTime.text = "0" + mins + ":" + secs;
					}
				} else {
					if (secs <= 9) {
						txtTime.text = mins + ":0" + secs;
					} else {
						txtTime.text = mins + ":" + secs;
					}
				}
			} else if (totalMissionTime >= 10 && totalMissionTime < 60) {
				// Between 10 and 59 seconds no padding is needed; for example, 42.3 shows "00:42".
				txtTime.text = "00:" + (int)totalMissionTime;
				
				txtTime.color = new Color(255, 255, 255, 255);
				txtTime.rectTransform.rotation = Quaternion.Euler(0, 0, 0);
			} else {
				txtTime.text = "00:0" + (int)totalMissionTime;
				
				txtTime.color = new Color(255, 0, 0, 255);
				// Under ten seconds the text turns red and jitters. The integer overload of
				// Random.Range excludes its maximum, so the tilt is between -5 and 4 degrees.
				txtTime.rectTransform.rotation = Quaternion.Euler(0, 0, Random.Range(-5,5));
			}

			// When the time runs out it is clamped at zero and the game is paused.
			if (totalMissionTime <= 0.0f) {
				totalMissionTime = 0.0f;

				FncPauseGame(true);
			}
		}
	}

	/// <summary>
	/// The level id is only logged to analytics. Every level button loads the same Scenes.Scene1
	/// through the fader.
	/// </summary>
	void LoadLevel(int levelId) {
		if (GoogleAnalyticsV3.instance) {
			GoogleAnalyticsV3.instance.LogScreen("Level " + levelId);
		}

		sceneFaderScript.FncLoadScene(Scenes.Scene1);
	}

	void LevelStateCheck() {
		if (Application.loadedLevelName == Scenes.SelectLevel) {
			GameObject.Find("Pnl_Content").transform.GetChild(0).GetChild(1).gameObject.SetActive(false);

			//Check for next level
			for (int i = 1; i < Values.NumberOfLevels; i++) {
				Debug.Log("New Level has unlocked...1");

				GameObject.Find("Pnl_Content").transform.GetChild(i).GetComponent<Button>().interactable = true;
				GameObject.Find("Pnl_Content").transform.GetChild(i).GetChild(1).gameObject.SetActive(false);
				
				GameObject.Find("Pnl_Content").transform.GetChild(i).GetComponent<Button>().interactable = false;
				GameObject.Find("Pnl_Content").transform.GetChild(i).GetChild(1).gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// The dialog appears while the RateUsPopup pref is 0, which is also its value when unset.
	/// Btn_RateUs sets it to 1 so the dialog stops appearing.
	/// </summary>
	void RateUsDialog() {
		if (PlayerPrefs.GetInt(Prefs.RateUsPopup) == 0) {
			pnlRateUs.SetActive(true);

			FncPauseGame(true);
		}
	}

	void InvokeShowAd() {
		Debug.Log("Pnl_Advert should hide.");
	}


	void InvokeHideAdvertLoadingScreen() {
	}

	/// <summary>
	/// Only ids 1 and 2 are saved and applied. Any other id saves nothing but still closes the
	/// chooser panel.
	/// </summary>
	void SetController(int controllerId) {
		switch (controllerId) {
			case 1:
				PlayerPrefs.SetInt(Prefs.ControllerType, controllerId);
				pnlVehAclControls.SetActive(true);
				pnlVehBtnControls.SetActive(false);
				break;
			case 2:
				PlayerPrefs.SetInt(Prefs.ControllerType, controllerId);
				pnlVehAclControls.SetActive(false);
				pnlVehBtnControls.SetActive(true);
				break;
		}

		pnlController.SetActive(false);
	}

	void PlayAudio (AudioClip audioClip) {
		// A null clip is skipped, so a button with no click sound assigned does nothing here.
		if (audioClip) {
			mAudioSource.PlayOneShot(audioClip);
		}
	}

	public void FncIasAdvertChanged(bool isAdvertChanged) {
		isIasAdvertChanged = isAdvertChanged;
	}

	/// <summary>
	/// Music tagged GameAudio is paused so it resumes where it stopped; every other source but this
	/// one, which plays the button clicks, is disabled outright. Sources are searched again on each
	/// call, so ones created after scene start are included.
	/// </summary>
	public void FncPauseGame(bool isPaused) {
		IsGamePaused = isPaused;

		// The canvas is re-enabled so that pause-related panels are visible whichever way the game
		// is paused or resumed.
		GetComponent<Canvas>().enabled = true;

		AudioSource[] inGameAudioSources = FindObjectsOfType<AudioSource>();

		if (IsGamePaused) {
			for (int i = 0; i < inGameAudioSources.Length; i++) {
				if (inGameAudioSources[i].gameObject.tag == Tags.GameAudio) {
					inGameAudioSources[i].Pause();
				} else if (inGameAudioSources[i] != mAudioSource) {
					inGameAudioSources[i].enabled = false;
				}
			}

			// With the time scale at 0, Time.deltaTime is 0, so countdowns and physics stop. This
			// is why the fuel refill uses unscaled time.
			Time.timeScale = 0.0f;
			txtAdColony.text = string.Empty;
		} else {
			for (int i = 0; i < inGameAudioSources.Length; i++) {
				if (inGameAudioSources[i].gameObject.tag == Tags.GameAudio) {
					inGameAudioSources[i].UnPause();
				} else {
					// Resuming enables every non-music source found now, including any that
					// FncStopAllAudios or other code had disabled.
					inGameAudioSources[i].enabled = true;
				}
			}
			Time.timeScale = 1.0f;
		}
	}

	/// <summary>
	/// Actions are chosen by the GameObject name of the pressed button, so renaming a button in the
	/// scene silently disconnects it. A name that matches nothing still plays the click sound.
	/// </summary>
	public void FncBtnPress(Button btnName) {
		switch (btnName.name) {
			//Common Buttons
			case "Btn_ScMainMenu":
				sceneFaderScript.FncLoadScene(Scenes.MainMenu);
				break;
			case "Btn_ScSelectLevel":
				FncCheckAdmobInterstitialAd(Scenes.SelectLevel);
				break;
			case "Btn_ScGamePlay":
				FncCheckAdmobInterstitialAd(Scenes.Scene1);
				break;
			case "Btn_MoreGames":
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
				break;

			//Player Controller
			case "Btn_ChangeCameraView":
				ChangeCameraView();
				break;

			//Player Vehicle Controller
			case "Btn_RespawnVehicle":
				playerVehicle.GetComponent<VehicleHandler>().FncRespawnVehicle();
				break;
			case "Btn_ResetVehicle":
				playerVehicle.GetComponent<VehicleHandler>().FncResetVehicle();
				break;
			case "Btn_FuelFull":
				// Passing null asks only to resume, not to change scene. If an interstitial is
				// ready, only the advert loading panel is shown here.
				FncCheckAdmobInterstitialAd(null);
				pnlFuel.SetActive(false);
				FncStopAllAudios(false);

				// In the Windows editor the vehicle and game are resumed directly, whether or not
				// an ad was ready.
				if (Application.platform == RuntimePlatform.WindowsEditor) {
					playerVehicle.GetComponent<RigidbodyPause>().pause = false;
					FncPauseGame(false);
				}
				break;

			//Player Screen
			case "Btn_Pause":
				FncPauseGame(true);
				pnlPause.SetActive(true);
				break;

			case "Btn_Resume":
				FncPauseGame(false);
				pnlPause.SetActive(false);
				pnlRateUs.SetActive(false);
				break;

			case "Btn_MissionSelect":
				sceneFaderScript.FncLoadScene(Scenes.SelectLevel);
				break;

			//Pnl_Settings || Pnl_Controller
			case "Btn_ChangeController":
				pnlController.SetActive(true);
				break;
			case "Btn_ControllerAccelerometer":
				SetController(1);
				break;
			case "Btn_ControllerButtons":
				SetController(2);
				break;

			//Pnl_MissionComplete
			case "Btn_SaveMe":
				// Clearing the flag makes Update refresh the IAS advert. The reward itself is
				// granted in OnV4VCResult.
				isIasAdvertChanged = false;

				if (GoogleAnalyticsV3.instance) {
					GoogleAnalyticsV3.instance.LogScreen("Save Me");
				}

				PlayV4VCAd("YOUR_ADCOLONY_ZONE_ID", false, false);
				break;

			//Pn_Quit
			case "Btn_QuitYes":
				if (GoogleAnalyticsV3.instance) {
					GoogleAnalyticsV3.instance.LogScreen("Quit Yes");
				}

				Application.Quit();
				break;

			case "Btn_QuitNo":
				if (GoogleAnalyticsV3.instance) {
					GoogleAnalyticsV3.instance.LogScreen("Quit No");
				}

				//Unpause the game depending on other panels
				if (!pnlPause.activeInHierarchy && !pnlMissionComplete.activeInHierarchy && !pnlSettings.activeInHierarchy && !pnlFuel.activeInHierarchy && !pnlRateUs.activeInHierarchy) {
					FncPauseGame(false);
				}

				pnlQuit.SetActive(false);
				break;

			case "Btn_RateUs":
				if (GoogleAnalyticsV3.instance) {
					GoogleAnalyticsV3.instance.LogScreen("Quit Rate Us");
				}

				Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.OffroadAdventure4x4Driving");

				// Marks the request as answered so RateUsDialog no longer opens the dialog.
				PlayerPrefs.SetInt(Prefs.RateUsPopup, 1);

				break;

			//pnlSelectLevel
			case "Btn_Level (1)":
				LoadLevel(1);
				break;
			case "Btn_Level (2)":
				LoadLevel(2);
				break;
			case "Btn_Level (3)":
				LoadLevel(3);
				break;
			case "Btn_Level (4)":
				LoadLevel(4);
				break;
			case "Btn_Level (5)":
				LoadLevel(5);
				break;
			case "Btn_Level (6)":
				LoadLevel(6);
				break;
			case "Btn_Level (7)":
				LoadLevel(7);
				break;
			case "Btn_Level (8)":
				LoadLevel(8);
				break;
			case "Btn_Level (9)":
				LoadLevel(9);
				break;
			case "Btn_Level (10)":
				LoadLevel(10);
				break;
			case "Btn_Level (11)":
				LoadLevel(11);
				break;
			case "Btn_Level (12)":
				LoadLevel(12);
				break;
			case "Btn_Level (13)":
				LoadLevel(13);
				break;
			case "Btn_Level (14)":
				LoadLevel(14);
				break;
			case "Btn_Level (15)":
				LoadLevel(15);
				break;
		}

		PlayAudio(AudioButtonClick);
	}

	/// <summary>
	/// Enables or disables every non-music source from the Awake snapshot. Unlike FncPauseGame, it
	/// leaves the time scale and the music untouched.
	/// </summary>
	public void FncStopAllAudios(bool isAudiosPaused) { //S1_GamePlay
		//If paused, true - stop audios
		if (isAudiosPaused) {
			for (int i = 0; i < inGameStartAudioSources.Length; i++) {
				if (inGameStartAudioSources[i].gameObject.tag != Tags.GameAudio) {
					inGameStartAudioSources[i].enabled = false;
				}
			}
		} else { //If unpaused, false - play audios
			for (int i = 0; i < inGameStartAudioSources.Length; i++) {
				if (inGameStartAudioSources[i].gameObject.tag != Tags.GameAudio) {
					inGameStartAudioSources[i].enabled = true;
				}
			}
		}
	}

	//V3 //S1_GamePlay
	public void FncUpdateFuel(float curVehSpeed, float fuelUsageSpeed) {
		// Drain mode uses scaled time and speed. For example, with fuelUsageSpeed 0.5 and a speed
		// of 20, fuel drops by 0.5 × 20/40 = 0.25 per second, and a stopped vehicle uses none.
		if (!isFuelFinished) {
			//Decrementing Current Fuel
			if (ScManager.Instance.CurrentVehicleFuel > 0.0f) {
				ScManager.Instance.CurrentVehicleFuel -= (fuelUsageSpeed * (curVehSpeed / 40) * Time.deltaTime);
			} else {
				// An empty tank switches to refill mode: the vehicle rigidbody and the game are
				// paused, the refill bar is shown and the full button is hidden.
				isFuelFinished = true;

				imgFuelRefillHolder.SetActive(true);
				btnFuelFull.SetActive(false);

				playerVehicle.GetComponent<RigidbodyPause>().pause = true;
				FncPauseGame(true);

				FncStopAllAudios(true);
			}
		} else {
			pnlFuel.SetActive(true);

			//Incrementing Current Fuel
			if (ScManager.Instance.CurrentVehicleFuel < ScManager.Instance.TotalVehicleFuel) {
				// The refill uses unscaled time because the time scale is 0 here. For example,
				// fuelUsageSpeed 0.5 adds 5 units per real second.
				ScManager.Instance.CurrentVehicleFuel += (fuelUsageSpeed * 10) * Time.unscaledDeltaTime;
			} else {
				// Once the tank is full, drain mode returns and Btn_FuelFull is shown; pressing it
				// closes the panel and resumes.
				isFuelFinished = false;

				imgFuelRefillHolder.SetActive(false);
				btnFuelFull.SetActive(true);
			}
		}

		//Update Bars
		imgFuelCurrent.fillAmount = (ScManager.Instance.CurrentVehicleFuel / ScManager.Instance.TotalVehicleFuel);
		// Both bars show the same ratio, so 30 out of 120 fills each a quarter.
		imgFuelRefillBarFg.fillAmount = (ScManager.Instance.CurrentVehicleFuel / ScManager.Instance.TotalVehicleFuel);

		//Update TextSpeedometer
		txtSpeedometer.text = string.Format("{0,5:0.0} km/h", (curVehSpeed * 3.6f));
	}

	public void FncPackageCollected(int numberOfObjects) {
		// Turning the object off and on in one call makes its components receive OnDisable and
		// OnEnable again. The text is cleared first so a pickup shows no message.
		txtWoodLogInfo.text = string.Empty;
		txtWoodLogInfo.gameObject.SetActive(false);
		txtWoodLogInfo.gameObject.SetActive(true);

		currentWoodLogs = ScManager.Instance.CurrentWoodLogs;

		if (!ScManager.Instance.IsPlayerVehicleParked) {
			// A value of 1 shows no message, -1 reports a dropped log and 0 reports a full load.
			// Messages are suppressed while the vehicle is parked.
			switch (numberOfObjects) {
				case 1:
					break;
				case -1:
					txtWoodLogInfo.text = "You dropped a log.";
					break;
				case 0:
					txtWoodLogInfo.text = "You can't carry anymore logs.";
					break;
			}
		}

		//Update txtWoodLogs
		txtWoodLogs.text = currentWoodLogs + " / " + totalWoodLogs;
	}

	public void FncPlayerFellInWater(bool isDrowning) {
		isVehicleDrowning = isDrowning;

		if (isVehicleDrowning) {
			// A 3-second countdown that CustomTimer runs down. The text truncates, so it reads 3,
			// then 2 at 2.99 seconds, and 0 during the last second.
			timerPlayerDrowned = 3.0f;
			txtWaterFellInfo.gameObject.SetActive(true);
			txtWaterFellInfo.text = "Your vehicle fell into water!";

			txtVehicleRespawnInfo.gameObject.SetActive(true);
			txtVehicleRespawnInfo.text = "Respawning in " + (int)timerPlayerDrowned;

			FncStopAllAudios(true);
		} else {
			txtWaterFellInfo.gameObject.SetActive(false);
			txtVehicleRespawnInfo.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Drains one unit per scaled second regardless of speed, has no refill branch, and updates
	/// only the main fuel bar.
	/// </summary>
	void CalculateVehicleFuel() {
		if (!isFuelFinished) {
			//Decrementing Current Fuel
			if (ScManager.Instance.CurrentVehicleFuel > 0.0f) {
				ScManager.Instance.CurrentVehicleFuel -= Time.deltaTime;
			} else {
				isFuelFinished = true;
			}
		}

		//Update Bars
		imgFuelCurrent.fillAmount = (ScManager.Instance.CurrentVehicleFuel / ScManager.Instance.TotalVehicleFuel);
	}

	void ChangeCameraView() {
		// The flag starts true, so the first press selects camera position 2 and the next press
		// returns to 1.
		isSmoothCamera = !isSmoothCamera;

		if (isSmoothCamera) {
			FindObjectOfType<VehicleCameraController>().FncChangeCameraPos(1);
		} else {
			FindObjectOfType<VehicleCameraController>().FncChangeCameraPos(2);
		}
	}

	/// <summary>
	/// Both timers use scaled time, so the countdown and the respawn message freeze while the game
	/// is paused.
	/// </summary>
	void CustomTimer() {
		if (timerPlayerDrowned > 0.0f) {
			timerPlayerDrowned -= Time.deltaTime;

			//Update txtTimer
			txtVehicleRespawnInfo.text = "Respawning in " + (int)timerPlayerDrowned;
			//End Updating timerText

			if (timerPlayerDrowned <= 0.0f) {
				timerPlayerDrowned = 0.0f;

				txtWaterFellInfo.gameObject.SetActive(false);
				txtVehicleRespawnInfo.text = "Respawned!";

				isVehicleDrowning = false;

				// After the respawn, "Respawned!" stays on screen for 2 seconds before both texts
				// are hidden.
				timerPlayerRespawnMsgLife = 2.0f;

				playerVehicle.GetComponent<VehicleHandler>().FncRespawnVehicle();
			}
		}

		if (timerPlayerRespawnMsgLife > 0.0f) {
			timerPlayerRespawnMsgLife -= Time.deltaTime;

			if (timerPlayerRespawnMsgLife <= 0.0f) {
				timerPlayerRespawnMsgLife = 0.0f;

				txtWaterFellInfo.gameObject.SetActive(false);
				txtVehicleRespawnInfo.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// These flags are static, so a readiness state reported in one scene still holds after the
	/// next scene loads.
	/// </summary>
	public void FncStatusAdmobBannerAd(bool isReady) {
		_isBannerAdLoaded = isReady;
	}

	public void FncStatusAdmobInterstitialAd(bool isReady) {
		_isInterstitialAdLoaded = isReady;
	}

	/// <summary>
	/// A new interstitial is requested only when none is ready. The loading panel is hidden in both
	/// cases.
	/// </summary>
	public void FncLoadAdmobInterstitialAd() {
		if (!_isInterstitialAdLoaded) {
			AdmobAd.Instance().LoadInterstitialAd(true);
		}

		pnlAdvertLoading.GetComponent<AdvertLoadingHandler>().FncHidePnlAdvert();
	}

	public void FncShowAdmobInterstitialAd() {
		if (_isInterstitialAdLoaded) {
			AdmobAd.Instance().ShowInterstitialAd();
		}
	}
	
	/// <summary>
	/// When a scene is given and an ad is ready, the loading panel's handler takes over the scene
	/// load. Otherwise the game and vehicle are resumed and the fader loads the scene at once. In
	/// Scene1 the vehicle must have been found in Awake.
	/// </summary>
	public void FncCheckAdmobInterstitialAd(string sceneToLoad) {
		if (sceneToLoad != null) {
			if (_isInterstitialAdLoaded) {
				pnlAdvertLoading.SetActive(true);
				pnlAdvertLoading.GetComponent<AdvertLoadingHandler>().FncLoadScene(sceneToLoad);
			} else {
				if (SceneManager.GetActiveScene().name == Scenes.Scene1) {
					playerVehicle.GetComponent<RigidbodyPause>().pause = false;
				}

				FncPauseGame(false);

				sceneFaderScript.FncLoadScene(sceneToLoad);
				pnlAdvertLoading.SetActive(false);
			}
		} else {
			if (_isInterstitialAdLoaded) {
				pnlAdvertLoading.SetActive(true);
			} else {
				if (SceneManager.GetActiveScene().name == Scenes.Scene1) {
					playerVehicle.GetComponent<RigidbodyPause>().pause = false;
				}

				FncPauseGame(false);

				pnlAdvertLoading.SetActive(false);
			}
		}
	}

	void UpdateTxtInterstitial(bool isTxtInterstitialActive, string txtVal) {
		if (isTxtInterstitialActive) {
			txtInterstitial.text = txtVal;
			txtInterstitial.gameObject.SetActive(true);
		} else {
			txtInterstitial.text = string.Empty;
			txtInterstitial.gameObject.SetActive(false);
		}
	}

	public void PlayV4VCAd(string zoneID, bool prePopup, bool postPopup){
		// When no video is available, AdColony is configured again and the failure is shown; no
		// reward is given.
		if (AdColony.IsV4VCAvailable (zoneID)) {
			txtAdColony.text = "Play AdColony V4VC Ad";

			// OfferV4VC allows for "pre-popup", which occurs before offering the video
			if(prePopup) { AdColony.OfferV4VC(postPopup, zoneID); }
			// ShowV4VC just plays the ad
			else {
				AdColony.ShowV4VC(postPopup, zoneID);
			}
		} else {
			AdColony.Configure (ProductInfo.BundleVersion, "YOUR_ADCOLONY_APP_ID", "YOUR_ADCOLONY_ZONE_ID");
			txtAdColony.text = "Video Ad V4VC Not Available";
		}
	}

	/// <summary>
	/// A successful video resumes play, closes the mission-complete panel and restarts the
	/// countdown with 30 more seconds. For example, a timer at 0 becomes 30 and shows "00:30".
	/// </summary>
	void OnV4VCResult(bool success, string name, int amount){
		if (success) {
			txtAdColony.text = "V4VC SUCCESS: name = " + name + ", amount = " + amount;

			FncPauseGame(false);
			pnlMissionComplete.SetActive(false);

			totalMissionTime += 30.0f;
			isMissionStarted = true;
		} else {
			txtAdColony.text = "V4VC FAILED!";
		}
	}

	void OnVideoFinished(bool ad_was_shown){
		txtAdColony.text = "Video Ad has finished playing.";
	}
}
