using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;

/// <summary>
/// Main menu controller. It switches screens through menuID, shows one preview plane, runs the
/// fuel, production and upgrade timers against UTC ticks, and hands mission settings to the game
/// scene through PlayerPrefs and Mission.dat.
/// </summary>
[System.Serializable]
public class MenuControl : MonoBehaviour {
	public float volume_music = 0.6f;
	public JSInterface jsInterface;
	public MyIAPManager myIAP;
	public MenuText menuText;
	public MenuMission menuMission;

	public Airplane[] airplanes;	// planes
	/// <summary>
	/// Power value per plane id: the sum of the four current specs × 25, compared with the mission
	/// PV.
	/// </summary>
	public float[] planePV;
	public int planeID;
	public long funds;
	public long diamonds;
	public int fuel;
	public long finishBD;
	public long[] finishUD = new long[4];

	public int mapID;			// campaigns
	public int[] missionID;
	public int missionPassed;
	public int missionsPassed;
	public int[] campaignPercent;
	public Text[] textPercent;
	public int skyID;
	/// <summary>
	/// 0-2 are campaigns (any value below 10), 10 and 20 are survival, 30 is the hanger opened from
	/// the main menu.
	/// </summary>
	public int gameMode;
	/// <summary>
	/// Screen ids used here: 0 main, 1 campaigns, 2/3 survival scene pick, 4 hanger from main, 5
	/// settings, 6 credits, 7 stats, 10 mission list, 11/21/31 hanger for campaign and survival,
	/// 12/22/32/42 their upgrade views, -1 store.
	/// </summary>
	public int menuID;
	public int menuBackID;
	public int specID;
	public float[] playerSpec;

	public int controlMode;
	public int invertY;
	public Toggle[] toggleCMode;
	public Toggle toggleInvertY;
	public int IGM;
	public int RPM = 1;
	public Scrollbar barVolume;
	public Toggle toggleIGM;
	public Toggle toggleRPM;

	public int[] hangerPlanes;
	public int hanger_i;
	public Image hangerDot;
	public Image sceneDot;
	public Image[] dots;
	public Image[] dotsMission;
	public Image[] dotsScene;
	public Sprite[] dotSprite;
	public Image[] imageScene;
	public Sprite picsLocked;
	public Sprite[] picsScene;
	public Sprite[] picsCampaign;

	public Airplane player;
	public Transform initTrans;
	public Transform Orbit;
	private int dir = 1;
	public Transform camPos;
	public Transform menuCam;
	public Vector2 lastXY;
	public Vector2 orbitXY;
	public bool dragPlane;
	public Cubemap cubeMap;
	public float missionX;

	public Text textTitle;
	public Text textFund;
	public Text textDiamond;
	public Text textFuel;
	public Text textFuelDial;
	public Text[] textPrice;
	public Transform canvasMain;
	public Transform canvasHanger;
	public Transform canvasStore;
	public Transform canvasScene;
	public Transform canvasCampaign;
	public Transform canvasMission;
	public Transform canvasSetting;
	public Transform canvasCredit;
	public Transform canvasStats;
	public Text textCredit;
	public Text textStats;
	public ScrollRect scrollDiamond;
	public ScrollRect scrollFund;
	public Transform scrollPack;
	public ScrollRect scrollScene;
	public Image fadeImage;
	public int fadeDir;
	public int fadeCount;
	public Transform[] uiTutorial;

	public Transform menuLocked;
	public Transform menuUnlocked;
	public Transform imageCompleted;
	public int rewardState;
	public RectTransform[] rewardHide;
	public Image imageSceneUnlocked;
	public Text textRewardPercent;
	public Text textRewardGold;
	public Text textUnlockGold;
	public Image imageRewardCampaign;
	public bool isEndCredit;

	public Transform menuPlane;
	public Transform panelStart;
	public Transform panelUpgrade;
	public Transform panelTraining;
	public Transform panelInfo;
	public Transform panelBuy;
	public Transform panelFinish;
	public RectTransform panelSpec;
	public Transform panelSceneLocked;
	public Transform panelSceneUnlocked;
	public Transform[] upgradeEnabled;
	public Transform[] upgradeDisabled;
	public Text textFinishTime;
	public Transform menuUpgrade;
	public Text textModel;
	public Text textPV;
	public Text textMissionCost;
	public Text textMissionPV;
	public Text[] textUTime;
	public Text[] textSpecStages;
	public Text[] textBPrice;
	public Text[] textUPrice;
	public Text[] textUPriceGold;
	public Text textBFPrice;
	public Text[] textUFPrice;
	public Text[] textUFinished;
	public Text textTime;

	public Transform dialog;
	public Text dialogTitle;
	public Text dialogDesc;
	public Transform dialogStore;
	public Transform buttonDialBuy;
	public Transform buttonDialDiam;
	public Transform buttonDialFund;
	public Transform buttonDialFuel;
	public Transform buttonDialFuelFull;
	public Transform buttonDialQuit;
	public Transform buttonDialOK;
	public Transform buttonDialRate;
	public Transform buttonDialUnlock;
	public Transform buttonDialReward;
	public Transform[] buttonUpgradeBuy;
	public Transform[] buttonUpgradeBuyGold;
	public Transform[] buttonUpgradeFin;
	public Transform buttonLeft;
	public Transform buttonRight;
	public Toggle toggleDiamond;
	public Toggle toggleFund;
	public Toggle togglePack;
	public Toggle[] toggleSky;
	public Toggle[] toggleSettings;
	public Transform[] panelSettings;
	public Button[] buttonCloud;
	public Text textCloud;
	public RectTransform[] uiSpec;
	public RectTransform[] uiDelta;

	public long startTicks;
	public int frameCount;
	public int rewardCount;
	public bool dragScene;
	public float dragSnap;
	public int dragState;

	public Transform splashImage;
	public Texture[] splashPics;
	public Text textTips;
	public int tips_i;

	public AudioSource menu_music;
	public AudioSource menu_sound;
	public AudioSource menu_sound2;
	public AudioClip[] sound_clips;
	public bool isDiamPlay;
	public bool isFundPlay;
	public bool isFuelPlay;

	public void Awake() {
		JSInterface[] jsInterfaces = (JSInterface[]) FindObjectsOfType(typeof(JSInterface));
		foreach(JSInterface j in jsInterfaces) {
			// Binds to the JSInterface whose init is 1. It points that instance at this menu and
			// clears its game-scene link so callbacks reach the menu.
			if(j.init == 1) {
				jsInterface = j;
				j.menuControl = this;
				j.gameControl = null;

				myIAP = (MyIAPManager) j.gameObject.GetComponent(typeof(MyIAPManager));
				break;
			}
		}

		// gameSave is static and loaded once per process, so coming back from the game scene keeps
		// the state in memory instead of reloading it.
		if(GameData.gameSave == null) {
			GameData.Init();
			GameData.LoadGame();
		}

		if(GameData.gameSave.missionStarts == 0) {
			uiTutorial[0].gameObject.SetActive(true);
			uiTutorial[1].gameObject.SetActive(true);
		}

		Shader.SetGlobalColor("GlobalColor", new Color(1.0f, 1.0f, 1.0f, 1.0f));
		Shader.SetGlobalTexture("CubeMap", cubeMap);

		// Fades in from opaque over 60 frames; UpdateFade hides the image when fadeCount reaches
		// 0.
		fadeDir = -1; fadeCount = 60;
		fadeImage.gameObject.SetActive(true);

		buttonDialFuel.transform.Find("Button-free").localScale = Vector3.zero;
	}
	// Use this for initialization
	public void Start () {
		Debug.Log ("devMenuControl--Start");

		int i;

		if(PlayerPrefs.HasKey("GameMode"))
			gameMode = PlayerPrefs.GetInt("GameMode");
		if(PlayerPrefs.HasKey("MapID"))
			mapID = PlayerPrefs.GetInt("MapID");
		if(PlayerPrefs.HasKey("MissionID0"))
			missionID[0] = PlayerPrefs.GetInt("MissionID0");
		if(PlayerPrefs.HasKey("MissionID1"))
			missionID[1] = PlayerPrefs.GetInt("MissionID1");
		if(PlayerPrefs.HasKey("MissionID2"))
			missionID[2] = PlayerPrefs.GetInt("MissionID2");
		if(PlayerPrefs.HasKey("MissionPassed"))
			missionPassed = PlayerPrefs.GetInt("MissionPassed");
		if(PlayerPrefs.HasKey("SkyID"))
			skyID = PlayerPrefs.GetInt("SkyID");
		if(PlayerPrefs.HasKey("MenuID"))
			menuID = PlayerPrefs.GetInt("MenuID");
		if(PlayerPrefs.HasKey("PlaneID"))
			i = PlayerPrefs.GetInt("PlaneID");
		else
			i = 0;
		if(PlayerPrefs.HasKey("volume_music"))
			volume_music = PlayerPrefs.GetFloat("volume_music");
		if(PlayerPrefs.HasKey("IGM"))
			IGM = PlayerPrefs.GetInt("IGM");
		if(PlayerPrefs.HasKey("RPM"))
			RPM = PlayerPrefs.GetInt("RPM");
		if(PlayerPrefs.HasKey("tips_i"))
			tips_i = PlayerPrefs.GetInt("tips_i");
		//view
		if(PlayerPrefs.HasKey("ControlMode"))
			controlMode = PlayerPrefs.GetInt("ControlMode");
		if(PlayerPrefs.HasKey("InvertY"))
			invertY = PlayerPrefs.GetInt("InvertY");

		if(controlMode == 0) {
			toggleCMode[0].isOn = true;
		} 
		else if(controlMode == 1) {
			toggleCMode[1].isOn = true;
		}

		if(invertY == 1)
			toggleInvertY.isOn = true;
		else
			toggleInvertY.isOn = false;	

		barVolume.value = volume_music;
		menu_music.volume = volume_music;

		if(IGM == 1)
			toggleIGM.isOn = true;
		else
			toggleIGM.isOn = false;

		if(RPM == 1)
			toggleRPM.isOn = true;
		else
			toggleRPM.isOn = false;

		InitPlane(i);

		// The stored screen is cleared after reading, so a return to a specific screen happens
		// only once after a mission.
		PlayerPrefs.SetInt("MenuID", 0);

		for(i = 0; i < GameData.campaignData.Length; i++) {
			campaignPercent[i] = 0;
			for(int j = 0; j < GameData.gameSave.campaignSave[i].missionState.Length; j++) {
				if(GameData.gameSave.campaignSave[i].missionState[j] == 1)
					campaignPercent[i]++;
			}
			// Integer share per mission: with 20 missions 100 / 20 = 5, so 20 passes give 100. A
			// campaign with an empty missionState array throws a divide-by-zero here.
			campaignPercent[i] *= 100 / GameData.gameSave.campaignSave[i].missionState.Length;
			textPercent[i].text = campaignPercent[i] + menuText.tarrDynamic[12];
		}

		// The weights add up to 1.0, so the total stays within 0-100 when each campaign does.
		GameData.gameSave.totalPercent = 0.2f * campaignPercent[0] + 0.4f * campaignPercent[1] + 0.4f * campaignPercent[2];

		// HUD & Dialog
		funds = GameData.gameSave.funds;
		diamonds = GameData.gameSave.diamonds;
		fuel = GameData.gameSave.fuel;
		textFund.text = funds.ToString("#,##0");
		textDiamond.text = diamonds.ToString("#,##0");
		textFuel.text = fuel.ToString("#,##0") + "/" + GameData.maxFuel.ToString("#,##0");
		textFuelDial.text = "<color=brown><size=80>" + fuel.ToString("#,##0") + "</size></color>/" + GameData.maxFuel.ToString("#,##0");
		AudioListener.pause = false;
		
		// frame
		Vector3 _eulerAngles = Orbit.eulerAngles;
		_eulerAngles.x = 2.0f;
		Orbit.eulerAngles = _eulerAngles;

		_eulerAngles = Orbit.eulerAngles;
		_eulerAngles.y = 150.0f;
		Orbit.eulerAngles = _eulerAngles;

		Vector3 _localPosition = camPos.localPosition;
		_localPosition.z = -30.0f;
		camPos.localPosition = _localPosition;

		dir = 1;

		//scene
		dragSnap = mapID * 0.2f;
		// Starts one step (0.2) past the target so the snap easing in Update visibly slides it
		// into place.
		scrollScene.horizontalNormalizedPosition = dragSnap + 0.2f;
		scrollFund.horizontalNormalizedPosition = -2.0f;
		scrollDiamond.horizontalNormalizedPosition = -2.0f;

		OnHideAll();
		ChinesizationControl.OnHideAll();
		StartCoroutine(ChinesizationControl.OnChinesization());

		HideAllMenu();

		menu_music.Play();

		if(menuID == 0) {
			canvasMain.gameObject.SetActive(true);
		}
		else if(menuID == 2) {
			ButtonSurvival(10);
		}
		else if(menuID == 3) {
			ButtonSurvival(20);
		}
		else if(menuID == 10) {
			ButtonCampaign(gameMode);
		}
		else {
			menuID = 0;
			canvasMain.gameObject.SetActive(true);

			UpdateMap();
		}
	}
	
	public void FixedUpdate() {
		frameCount++;
		if(frameCount == 30)
			frameCount = 0;

		// rewardCount counts fixed steps only in states 1-3 and -1. States 4, 5 and 6 sit behind a
		// dialog and do not advance until ButtonRate, ButtonCancel or ButtonBack set rewardCount
		// to 31, which clears their "> 30" gate.
		if(menuID == 10 && rewardState < 4)
			rewardCount++;
	}

	// Update is called once per frame
	public void Update () {
		// Escape is ignored while a reward sequence runs (rewardState != 0), so Back cannot
		// interrupt it.
		if(rewardState == 0 && Input.GetKeyUp(KeyCode.Escape)) ButtonBack();

		if(Input.GetMouseButtonDown(0)) lastXY = Input.mousePosition;

		// frame
		if(dragPlane) {
			// Mouse movement since the last frame, scaled by 0.2, is blended in at 80% per frame.
			// The drag direction also sets the idle spin direction on the main menu.
			orbitXY += (0.2f * ((new Vector2(Input.mousePosition.x, Input.mousePosition.y)) - lastXY) - orbitXY) * 0.8f;

			if(menuID == 0) {
				if(orbitXY.x > 0.0f) dir = 1;
				else dir = -1;
			}
			else {
				dir = 0;
			}
		}
		else {			
			// Without a drag the orbit eases toward a slow yaw drift of 10 × deltaTime per frame
			// in direction dir; dir 0 (hanger) settles to a stop.
			orbitXY += 0.1f * ((Time.deltaTime * new Vector2(10.0f, 0.0f) * dir) - orbitXY);
		}

		lastXY = Input.mousePosition;

		float _groundY = Mathf.Lerp(Orbit.position.y, player.GroundOffset.y, 0.02f);
		Vector3 _position = Orbit.position;
		_position.y = _groundY;
		Orbit.position = _position;


		float _eulerY = Orbit.eulerAngles.y + orbitXY.x;
		Vector3 _eulerAngles = Orbit.eulerAngles;
		_eulerAngles.y = _eulerY;
		Orbit.eulerAngles = _eulerAngles;

		// Pitch is clamped to 0-40 degrees. Because it never goes negative, the eulerAngles
		// readback cannot wrap to near 360.
		float _eulerX = Mathf.Clamp(Orbit.eulerAngles.x - orbitXY.y, 0, 40);
		_eulerAngles = Orbit.eulerAngles;
		_eulerAngles.x = _eulerX;
		Orbit.eulerAngles = _eulerAngles;

		// The camera eases toward 1.5 × the plane's ThirdCam.z (for example -20 gives -30). Planes
		// with ThirdCam.z at -24 or lower use a fixed -36.
		if(player.ThirdCam.z > -24.0f) {
			float _localZ = camPos.localPosition.z + Time.deltaTime * (player.ThirdCam.z * 1.5f - camPos.localPosition.z);
			Vector3 _localPosition = camPos.localPosition;
			_localPosition.z = _localZ;
			camPos.localPosition = _localPosition;
		}
		else {
			float _localZ = camPos.localPosition.z + Time.deltaTime * (-36.0f - camPos.localPosition.z);
			Vector3 _localPosition = camPos.localPosition;
			_localPosition.z = _localZ;
			camPos.localPosition = _localPosition;
		}
		menuCam.position = camPos.position;
		menuCam.LookAt(Orbit);

		// Outside the main menu and credits the camera tilts 1.5 degrees further down, leaving the
		// lower screen for panels.
		if(menuID != 0 && menuID != 6) {
			float _eulerAngleX = menuCam.eulerAngles.x + 1.5f;
			Vector3 eulerAngles = menuCam.eulerAngles;
			eulerAngles.x = _eulerAngleX;
			menuCam.eulerAngles = eulerAngles;
		}
		
		// frameCount wraps every 30 fixed steps. UpdateTime runs in each rendered frame while it
		// is 0, about every 0.6 s at the default step.
		if(frameCount == 0) {
			UpdateTime();
		}

		UpdateNumbers();
		UpdateFade();	// Fade in/out

		if(menuID == 2 || menuID == 3) {	// Campaign & Hanger
			// Snapping only runs for positions inside 0-1 and not during a drag. Swiping past ±500
			// velocity moves one scene step of 0.2, and dragState 1 blocks another step until the
			// speed drops below 500.
			if(scrollScene.horizontalNormalizedPosition >= 0f && scrollScene.horizontalNormalizedPosition <= 1f && !dragScene) {
				if(dragState == 0) {
					if(dragSnap < 1.0f && scrollScene.velocity.x < -500.0f) {
						dragSnap += 0.2f;
						dragState = 1;

						// dragSnap 0.6 gives mapID 3; each 0.2 equals one of the five steps.
						mapID = (int) (dragSnap * 5.0f);
						UpdateMap();
					}
					else if(dragSnap > 0.0f && scrollScene.velocity.x > 500.0f) {
						dragSnap -= 0.2f;
						dragState = 1;

						mapID = (int) (dragSnap * 5.0f);
						UpdateMap();
					}
				}
				else if(dragState == 1) {
					if(Mathf.Abs(scrollScene.velocity.x) < 500.0f) dragState = 0;
				}

				// Eases the scroll toward dragSnap at 8 × deltaTime of the gap per frame.
				scrollScene.horizontalNormalizedPosition += Time.deltaTime * 8.0f * (dragSnap - scrollScene.horizontalNormalizedPosition);

			}
		}
		else if(menuID == 6) {		// Stats
			float _localY;
			// Credits scroll up 60 units per second while alpha rises 0.5 per second to a cap of
			// 0.78. Past y 2150 the screen is left.
			_localY = textCredit.transform.localPosition.y + Time.deltaTime * 60.0f;
			Vector3 _localPosition = textCredit.transform.localPosition;
			_localPosition.y = _localY;
			textCredit.transform.localPosition = _localPosition;

			if(textCredit.color.a < 0.78f) {
				float _a;
				_a = textCredit.color.a + Time.deltaTime * 0.5f;
				Color _color = textCredit.color;
				_color.a = _a;
				textCredit.color = _color;
			}
			else {
				Color _color = textCredit.color;
				_color.a = 0.78f;
				textCredit.color = _color;
			}

			if(textCredit.transform.localPosition.y > 2150.0f) {
				if(isEndCredit) {
					HideAllMenu();
					ButtonCampaigns();
					isEndCredit = false;
				}
				else {
					ButtonBack();
				}
			}

		}
		else if(menuID == 10){
			UpdateReward();
		}
	}
	
	public void UpdateMap() {
		for(int i = 0; i < 6; i++) {
			GameData.gameSave.sceneUnlock [i] = 1;//为了演示Demo 都解锁
			dotsScene[i].transform.localScale = 1.0f * Vector3.one;
			if(GameData.gameSave.sceneUnlock[i] == 1)
				dotsScene[i].sprite = dotSprite[2];
			else
				dotsScene[i].sprite = dotSprite[0];
		}
		dotsScene[mapID].transform.localScale = 1.5f * Vector3.one;
		Debug.Log ("dev是否解锁成功：" + mapID);
		if(GameData.gameSave.sceneUnlock[mapID] == 1) {
			panelSceneLocked.gameObject.SetActive (false);
			panelSceneUnlocked.gameObject.SetActive (true);
		}
		else {
			panelSceneLocked.gameObject.SetActive (true);
			panelSceneUnlocked.gameObject.SetActive (false);
		}
	}

	public void UpdateFade() {
		if(fadeDir != 0) {
			if(fadeDir > 0)
				fadeCount++;
			else
				fadeCount--;

			// Alpha is clamped, so it stays fully opaque while fadeCount runs past 60 during a
			// scene load.
			float _fade = Mathf.Clamp01(fadeCount / 60f);
			Color _color = fadeImage.color;
			_color.a = _fade;
			fadeImage.color = _color;

			if(fadeDir == -1 && fadeCount == 0) {
				fadeDir = 0;
				fadeImage.gameObject.SetActive(false);
			}
			else if(fadeDir == 2 && fadeCount == 60) {
				fadeDir = -1;
			}
			else if(fadeDir == 1 && fadeCount == 60) {
				((RawImage) splashImage.GetComponent(typeof(RawImage))).texture = splashPics[(int) (GameData.gameSave.missionStarts % splashPics.Length)];
				splashImage.gameObject.SetActive(true);

				textTips.text = menuText.tips[tips_i];
				tips_i++;
				// The tip index wraps to 0 and is persisted, so the next load shows the following
				// tip.
				if(tips_i > menuText.tips.Length - 1) tips_i = 0;

				PlayerPrefs.SetInt("tips_i", tips_i);
			}
			else if(fadeDir == 1 && fadeCount == 360) {
				fadeDir = 0;
				SceneManager.LoadScene(2);
			}
		}
	}

	public void UpdateTime() {
		// Fuel & Refueling
		TimeSpan span = new TimeSpan();
		// fuelTime is the tick at which the next fuel unit is due. A negative _refill means it is
		// still pending, and the countdown shows the time left; a positive one means at least one
		// unit has come due.
		long _refill = DateTime.UtcNow.Ticks - GameData.gameSave.fuelTime;
		span = new TimeSpan(-_refill);
		textTime.text = span.Hours.ToString("D2") + ":" + span.Minutes.ToString("D2") + ":" + span.Seconds.ToString("D2");

		if(_refill > 0) {
			// Credits the unit due at fuelTime plus one more per whole fuelTicks since then. The
			// remainder pulls the next due time closer. With a 10-minute fuelTicks and 25 minutes
			// elapsed: quo 2, fuel +3, next unit due 5 minutes from now.
			long _quo = _refill / GameData.fuelTicks;
			GameData.gameSave.fuel += (int)(_quo + 1);
			_refill -= (GameData.fuelTicks * _quo);
			GameData.gameSave.fuelTime = DateTime.UtcNow.Ticks + GameData.fuelTicks - _refill;

			// At the cap, surplus units are dropped and the timer restarts a full period from now,
			// so no partial progress is kept while the tank is full.
			if(GameData.gameSave.fuel > GameData.maxFuel) {
				GameData.gameSave.fuel = GameData.maxFuel;
				GameData.gameSave.fuelTime = DateTime.UtcNow.Ticks + GameData.fuelTicks;
			}

			GameData.SaveGame();

			if(GameData.gameSave.fuel == GameData.maxFuel && rewardState == 0) {
				dialogDesc.text = menuText.tarrDynamic[19];
				textTime.gameObject.SetActive(false);
				buttonDialFuelFull.gameObject.SetActive(true);
				buttonDialFuel.gameObject.SetActive(false);
			}
		}

		// Planes
		for(long i = 0; i < GameData.planeData.Length; i++) {
			// planeSave state: 0 not bought, 1 owned, 2 in production until finishTime.
			if(GameData.gameSave.planeSave[i].state == 2) {	// Production
				if(GameData.gameSave.planeSave[i].finishTime < DateTime.UtcNow.Ticks) {
					GameData.gameSave.planeSave[i].state = 1;
					GameData.gameSave.planeSave[i].finishTime = 0;

					if(menuID == 11 || menuID == 21 || menuID == 31 || menuID == 4) UpdateHanger();
					if(i == planeID) {
						textFinishTime.text = string.Empty;

						if(menuID == 4) {
							panelStart.gameObject.SetActive(false);
							panelUpgrade.gameObject.SetActive(true);

							// Planes 10, 11 and 12 show the disabled upgrade panel instead of the
							// enabled one.
							if(i == 10 || i == 11 || i == 12) {
								upgradeEnabled[1].gameObject.SetActive(false);
								upgradeDisabled[1].gameObject.SetActive(true);
							}
							else {
								upgradeEnabled[1].gameObject.SetActive(true);
								upgradeDisabled[1].gameObject.SetActive(false);
							}
						}
						else {
							panelStart.gameObject.SetActive(true);
							if(i == 10 || i == 11 || i == 12) {
								upgradeEnabled[0].gameObject.SetActive(false);
								upgradeDisabled[0].gameObject.SetActive(true);
							}
							else {
								upgradeEnabled[0].gameObject.SetActive(true);
								upgradeDisabled[0].gameObject.SetActive(false);
							}
							panelUpgrade.gameObject.SetActive(false);
						}
						panelTraining.gameObject.SetActive(false);
						panelBuy.gameObject.SetActive(false);
						panelFinish.gameObject.SetActive(false);
					}
					if(i == planeID)
						ButtonSpecs();
					GameData.SaveGame();
				}
				else {
					if(i == planeID) {
						span = new TimeSpan(GameData.gameSave.planeSave[i].finishTime - DateTime.UtcNow.Ticks);
						long hour = (long) span.TotalHours;
						textFinishTime.text = menuText.tarrDynamic[16] + hour.ToString("D2") + ":" + span.Minutes.ToString("D2") + ":" + span.Seconds.ToString("D2");

						// The instant-finish cost grows with the cube root of the minutes left: 60
						// minutes gives 2 × 3.86, so 7 diamonds. Under a minute rounds to 0 and is
						// raised to 1. ButtonBuyFin charges this value.
						finishBD = (long) (2.0f * Mathf.Pow((float) span.TotalMinutes, 0.33f));
						if(finishBD < 1) finishBD = 1;
						textBFPrice.text = finishBD.ToString("#,##0");
					}
				}
			}


			for(long j = 0; j < GameData.gameSave.planeSave[i].upgradeState.Length; j++) {
				// upgradeState 2 means an upgrade is in progress until upgradeTime. When it is
				// done, the stage rises by one and the state returns to 0.
				if(GameData.gameSave.planeSave[i].upgradeState[j] == 2) {	// Upgrade States
					if(GameData.gameSave.planeSave[i].upgradeTime[j] < DateTime.UtcNow.Ticks) {
						GameData.gameSave.planeSave[i].upgradeState[j] = 0;
						GameData.gameSave.planeSave[i].upgradeStage[j]++;
						GameData.gameSave.planeSave[i].upgradeTime[j] = 0;
						
						if(i == planeID)
							ButtonSpecs();
						GameData.SaveGame();
					}
					else {
						if(i == planeID) {
							span = new TimeSpan(GameData.gameSave.planeSave[i].upgradeTime[j] - DateTime.UtcNow.Ticks);
							long hour = (long) span.TotalHours;
							textUTime[j].text = menuText.tarrDynamic[18] + hour.ToString("D2") + ":" + span.Minutes.ToString("D2") + ":" + span.Seconds.ToString("D2");
							
							// Same pricing as the production finish, per spec slot;
							// ButtonUpgradeFin charges finishUD for that slot.
							finishUD[j] = (long) (2.0f * Mathf.Pow((float) span.TotalMinutes, 0.33f));
							if(finishUD[j] < 1) finishUD[j] = 1;
							textUFPrice[j].text = finishUD[j].ToString("#,##0");
						}
					}
				}
			}
		}
	}

	public void UpdateNumbers() {
		// Balance
		if(funds != GameData.gameSave.funds) {
			// Funds move 5% of the gap per frame (a gap of 1000 moves 50) and snap once within 20,
			// so the truncating cast cannot stall the count.
			funds = (long) (funds + 0.05f * (GameData.gameSave.funds - funds));	// Linear-Logarithmic

			if(Mathf.Abs((GameData.gameSave.funds - funds)) < 20f) {
				funds = GameData.gameSave.funds;
			}

			textFund.text = funds.ToString("#,##0");

			if( ! isFundPlay) {
				menu_sound2.Play();
				isFundPlay = true;
			}
		}
		else {
			if(isFundPlay) {
				// menu_sound2 is shared by funds and diamonds and stops only when neither is still
				// counting.
				if( ! isDiamPlay) menu_sound2.Stop();

				isFundPlay = false;
			}
		}

		if(diamonds != GameData.gameSave.diamonds) {
			// Gaps over 100 ease like funds; smaller gaps count one diamond per frame.
			if(Mathf.Abs((GameData.gameSave.diamonds - diamonds)) > 100f) {
				diamonds = (long) (diamonds + 0.05f * (GameData.gameSave.diamonds - diamonds));	// Linear-Logarithmic
			}
			else {
				if(diamonds < GameData.gameSave.diamonds)
					diamonds++;
				else if(diamonds > GameData.gameSave.diamonds)
					diamonds--;
			}

			textDiamond.text = diamonds.ToString("#,##0");

			if( ! isDiamPlay) {
				menu_sound2.Play();
				isDiamPlay = true;
			}
		}
		else {
			if(isDiamPlay) {
				if( ! isFundPlay) menu_sound2.Stop();

				isDiamPlay = false;
			}
		}

		// Fuel
		if(fuel != GameData.gameSave.fuel) {
			// Fuel counts one unit per frame either way; the sound plays only while it rises.
			if(fuel < GameData.gameSave.fuel) {
				fuel++;

				if( ! isFuelPlay) {
					PlaySound(3);
					isFuelPlay = true;
				}
			}
			else if(fuel > GameData.gameSave.fuel) fuel--;

			textFuel.text = fuel.ToString("#,##0") + "/" + GameData.maxFuel.ToString("#,##0");
			textFuelDial.text = "<color=brown><size=80>" + fuel.ToString("#,##0") + "</size></color>/" + GameData.maxFuel.ToString("#,##0");
		}
		else {
			if(isFuelPlay) isFuelPlay = false;
		}
	}

	public void SceneDragBegin() {
		dragScene = true;
		dragState = 0;
	}

	public void SceneDragEnd() {
		dragScene = false;
	}

	// Drag Handling through EventSystem
	public void DragBegin() {
		dragPlane = true;
	}
	
	public void DragEnd() {
		dragPlane = false;
	}
	
	public void MissionDragBegin() {
		missionX = Input.mousePosition.x;
	}

	public void MissionDragEnd() {
		// A swipe of more than 10 pixels to the right selects the previous mission; one to the
		// left selects the next.
		if(Input.mousePosition.x - missionX > 10f) {
			ButtonMissionL();
		}
		else if(Input.mousePosition.x - missionX < -10f) {
			ButtonMissionR();
		}
	}

	/// <summary>
	/// Replaces the preview plane with a fresh instance of airplanes[pID] and refreshes spec bars,
	/// PV, panels and the mission info. It always ends with UpdateTime so the timers for the new
	/// plane are current.
	/// </summary>
	public void  InitPlane (int pID) {
		int uFinished = 0;

		planeID = pID;

		if(player != null)
			Destroy(player.gameObject);
		
		player = Instantiate (airplanes [pID], initTrans.position, initTrans.rotation);
		player.isAI = true;

		player.SetGearDown();

		Vector3 _groundOffset;
		// GroundOffset y and z lift and shift the plane onto the ground; its x is applied as extra
		// pitch instead of position.
		_groundOffset = player.GroundOffset;
		_groundOffset.x = 0;
		player.transform.position += _groundOffset;
		
		float _localEulerX = player.transform.eulerAngles.x + player.GroundOffset.x;
		Vector3 localEulerAngles = player.transform.eulerAngles;
		localEulerAngles.x = _localEulerX;
		player.transform.eulerAngles = localEulerAngles;
		
		player.isMenu = true;
		
		textModel.text = menuText.tarrModels[pID];


		// Stats
		planePV[pID] = 0;

		for(int i = 0; i < 4; i++) {
			// Each spec is its base value plus upgradeStage × plus. Four specs of 0.5 give 2.0,
			// and × 25 a PV of 50.
			float up = GameData.gameSave.planeSave[pID].upgradeStage[i] * GameData.planeData[pID].plus[i];

			float fSpecs = GameData.planeData[pID].spec[i] + up;
			Vector3 localScale = uiSpec[i].localScale;
			localScale.x = fSpecs;
			uiSpec[i].localScale = localScale;

			planePV[pID] += uiSpec[i].localScale.x; // use for compare to mission planePV 

			Vector3 localScale1 = uiDelta[i].localScale;
			localScale1.x = 0;
			uiDelta[i].localScale = localScale1;

			textSpecStages[i].text = GameData.gameSave.planeSave[pID].upgradeStage[i].ToString() + "<size=30>/ 5</size>";

			uFinished += GameData.gameSave.planeSave[pID].upgradeStage[i];
		}

		planePV[pID] *= 25;

		// Training shows only base specs on the bars, while planePV above already includes
		// upgrades.
		if(gameMode == 0) {	// Training Mode
			for(int i = 0; i < 4; i++) {
				float fSpecs = GameData.planeData[pID].spec[i];
				Vector3 localScale = uiSpec[i].localScale;
				localScale.x = fSpecs;
				uiSpec[i].localScale = localScale;

				Vector3 localScale1 = uiDelta[i].localScale;
				localScale1.x = 0.0f;
				uiDelta[i].localScale = localScale1;
			}

			panelStart.gameObject.SetActive(false);
			panelUpgrade.gameObject.SetActive(false);
			panelTraining.gameObject.SetActive(true);
			panelBuy.gameObject.SetActive(false);
			panelFinish.gameObject.SetActive(false);
		}
		else {
			if(GameData.gameSave.planeSave[pID].state == 1) {
				if(menuID == 4) {
					panelStart.gameObject.SetActive(false);
					panelUpgrade.gameObject.SetActive(true);

					if(pID == 10 || pID == 11 || pID == 12) {
						upgradeEnabled[1].gameObject.SetActive(false);
						upgradeDisabled[1].gameObject.SetActive(true);
					}
					else {
						upgradeEnabled[1].gameObject.SetActive(true);
						upgradeDisabled[1].gameObject.SetActive(false);
					}
				}
				else {
					panelStart.gameObject.SetActive(true);
					panelUpgrade.gameObject.SetActive(false);

					if(pID == 10 || pID == 11 || pID == 12) {
						upgradeEnabled[0].gameObject.SetActive(false);
						upgradeDisabled[0].gameObject.SetActive(true);
					}
					else {
						upgradeEnabled[0].gameObject.SetActive(true);
						upgradeDisabled[0].gameObject.SetActive(false);
					}
				}

				panelTraining.gameObject.SetActive(false);
				panelBuy.gameObject.SetActive(false);
				panelFinish.gameObject.SetActive(false);

				// Four specs × five stages gives the maximum of 20.
				textUFinished[0].text = uFinished + "/20";
				textUFinished[1].text = textUFinished[0].text;
			}
			else if(GameData.gameSave.planeSave[pID].state == 0) {
				panelStart.gameObject.SetActive(false);
				panelUpgrade.gameObject.SetActive(false);
				panelTraining.gameObject.SetActive(false);
				
				textBPrice[0].text = GameData.planeData[pID].priceFund.ToString("#,##0");
				textBPrice[1].text = GameData.planeData[pID].priceFund.ToString("#,##0");
				
				panelBuy.gameObject.SetActive(true);
				panelFinish.gameObject.SetActive(false);
			}
			else if(GameData.gameSave.planeSave[pID].state == 2) {
				panelStart.gameObject.SetActive(false);
				panelUpgrade.gameObject.SetActive(false);
				panelTraining.gameObject.SetActive(false);
				panelBuy.gameObject.SetActive(false);
				panelFinish.gameObject.SetActive(true);
			}
		}
		
		if(gameMode < 10) {
			panelInfo.gameObject.SetActive(true);
			textMissionCost.text = menuText.tarrDynamic[14] + "<b>" + GameData.campaignData[gameMode].missionData[missionID[gameMode]].fuel.ToString() + "</b>";
			// The 0.001 margin keeps a PV equal to the requirement, up to float error, from
			// counting as too low.
			if(planePV[pID] + 0.001f < GameData.campaignData[gameMode].missionData[missionID[gameMode]].PV) {
				textPV.text = "<color=red>" + planePV[pID].ToString("#,##0.0") + "</color>";
				textMissionPV.text = menuText.tarrDynamic[15] + "<color=red><b>" + GameData.campaignData[gameMode].missionData[missionID[gameMode]].PV.ToString("#,##0.0") + "</b></color>";
			}
			else {
				textPV.text = planePV[pID].ToString("#,##0.0");
				textMissionPV.text = menuText.tarrDynamic[15] + "<b>" + GameData.campaignData[gameMode].missionData[missionID[gameMode]].PV.ToString("#,##0.0") + "</b>";
			}
		}
		else {
			textPV.text = planePV[pID].ToString("#,##0.0");
			panelInfo.gameObject.SetActive(false);
		}
		
		UpdateTime();
	}

	public void PlaySound(int c) {
		menu_sound.clip = sound_clips[c];
		menu_sound.Play();
	}

	public void ButtonCampaigns() {
		canvasMain.gameObject.SetActive(false);
		canvasCampaign.gameObject.SetActive(true);
		textTitle.text = menuText.tarrDynamic[0];	// Campaigns

		menuID = 1;
		PlaySound(0);

		for(var i = 0; i < GameData.campaignData.Length; i++) {
			campaignPercent[i] = 0;
			for(var j = 0; j < GameData.gameSave.campaignSave[i].missionState.Length; j++) {
				if(GameData.gameSave.campaignSave[i].missionState[j] == 1)
					campaignPercent[i]++;
			}
			campaignPercent[i] *= 100 / GameData.gameSave.campaignSave[i].missionState.Length;
			textPercent[i].text = campaignPercent[i] + menuText.tarrDynamic[12];
		}

		if(GameData.gameSave.missionStarts != 0){
			uiTutorial[0].gameObject.SetActive(false);
			uiTutorial[1].gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Shows the scene picker and rebuilds its six dots. The dots must exist before UpdateMap,
	/// which indexes dotsScene by mapID.
	/// </summary>
	public void ButtonSurvival(int mode) {	// 10:Marine | 20:sky
		canvasMain.gameObject.SetActive(false);
		canvasScene.gameObject.SetActive(true);
		Debug.Log ("dev点击Survival按钮--:");
		PlaySound(0);

		if(mode == 10) {
			textTitle.text = menuText.tarrDynamic[1];	// training
			gameMode = 10;
			menuID = 2;
		}
		else if(mode == 20) {
			textTitle.text = menuText.tarrDynamic[2];	// war
			gameMode = 20;
			menuID = 3;
		}
		
		dragSnap = mapID * 0.2f;

		scrollScene.horizontalNormalizedPosition = dragSnap + 0.2f;

		for(int i = 0; i < dotsScene.Length; i++) {
			if(dotsScene[i] != null) {
				Destroy(dotsScene[i].gameObject);
			}
		}
		dotsScene = new Image[6];
		
		for(int i = 0; i < 6; i++) {
			GameData.gameSave.sceneUnlock[i] = 1;

			dotsScene[i] = Instantiate(sceneDot);
			dotsScene[i].transform.SetParent(canvasScene, false);
			
			// Centres the six dots 40 units apart: x = -100, -60, ... , 100.
			float localPosX = 20.0f * (i * 2 - 6 + 1);
			Vector3 localPosition = dotsScene[i].transform.localPosition;
			localPosition.x = localPosX;
			dotsScene[i].transform.localPosition = localPosition;
			
			if(GameData.gameSave.sceneUnlock[i] == 1)
				imageScene[i].sprite = picsScene[i];
			else
				imageScene[i].sprite = picsLocked;
		}
		
		UpdateMap();

		toggleSky[skyID].isOn = true;
	}

	public void ButtonHanger() {
		gameMode = 30;

		canvasMain.gameObject.SetActive(false);
		PlaySound(0);
		
		// 6 is not a scene index; it tells ButtonScene to keep mapID unchanged.
		ButtonScene(6);	// take out contents
	}
	
	public void ButtonSettings() {
		canvasMain.gameObject.SetActive(false);
		canvasSetting.gameObject.SetActive(true);
		textTitle.text = menuText.tarrDynamic[4];	// Settings

		Debug.Log("设置按钮的title是：" + textTitle.text);

		textCloud.text = string.Empty;	
		
		menuID = 5;
		PlaySound(0);
		
		toggleSettings[0].isOn = true;
	}
	
	public void ButtonCredit() {
		canvasSetting.gameObject.SetActive(false);

		Vector3 _position = textCredit.transform.position;
		_position.y = 320f;
		textCredit.transform.position = _position;

		Color _color = textCredit.color;
		_color.a = 0f;
		textCredit.color = _color;

		canvasCredit.gameObject.SetActive(true);

		textTitle.text = menuText.tarrDynamic[6];	// Credits
		menuID = 6;
		PlaySound(0);
	}
	
	public void ButtonStats() {
		canvasMain.gameObject.SetActive(false);
		canvasStats.gameObject.SetActive(true);
		textTitle.text = menuText.tarrDynamic[5];	// Stats
		
		menuID = 7;
		PlaySound(0);
		
		if(jsInterface) jsInterface.jsShowBanner();

		// totalPlayTime is taken as whole seconds.
		TimeSpan played = new TimeSpan(0, 0, (int) GameData.gameSave.totalPlayTime);
		textStats.text = GameData.gameSave.totalPercent.ToString("#,##0.0") + "%\n";
		textStats.text += played.ToString() + "\n";
		textStats.text += GameData.gameSave.totalDistance.ToString("#,##0.0") + " km\n";
		textStats.text += GameData.gameSave.missionCompletes.ToString("#,##0") + "\n";
		textStats.text += GameData.gameSave.missionFails.ToString("#,##0") + "\n";
		textStats.text += GameData.gameSave.missionStarts.ToString("#,##0") + "\n";
		textStats.text += GameData.gameSave.planeKills.ToString("#,##0") + "\n";
		textStats.text += GameData.gameSave.shipKills.ToString("#,##0") + "\n";
		textStats.text += GameData.gameSave.carKills.ToString("#,##0") + "\n";
		textStats.text += GameData.gameSave.buildingKills.ToString("#,##0") + "\n";
		textStats.text += GameData.gameSave.totalDeath.ToString("#,##0") + "\n";
		textStats.text += GameData.gameSave.maxSurvivalKills.ToString("#,##0") + "\n";
		textStats.text += GameData.gameSave.maxSurvivalWaves.ToString("#,##0") + "\n";
		textStats.text += GameData.gameSave.totalSurvivalKills.ToString("#,##0") + "\n";
		textStats.text += GameData.gameSave.totalSurvivalWaves.ToString("#,##0") + "\n";
		textStats.text += "$" + GameData.gameSave.totalFundsEarned.ToString("#,##0") + "\n";
		textStats.text += "$" + GameData.gameSave.totalFundsSpent.ToString("#,##0") + "\n";
		textStats.text += GameData.gameSave.totalGoldEarned.ToString("#,##0") + "\n";
		textStats.text += GameData.gameSave.totalGoldSpent.ToString("#,##0") + "\n";
	}

	public void ButtonAchievement() {
		PlaySound (0);
		// Without sign-in this only starts authentication; the player has to tap again to open the
		// UI.
		if(Social.localUser.authenticated)
			Social.ShowAchievementsUI();
		else {
			Social.localUser.Authenticate((bool success) => {
			});
		}
	}

	public void ButtonLeaderboard() {
		PlaySound (0);
		if(Social.localUser.authenticated)
			Social.ShowLeaderboardUI();
		else {
			Social.localUser.Authenticate((bool success) => {
			});
		}
	}

	public void ButtonFacebook() {
		PlaySound (0);
	}
	
	public void ButtonCampaign(int mID) {
		PlaySound(0);
		menuID = 10;
		gameMode = mID;
		
		canvasCampaign.gameObject.SetActive(false);
		canvasMission.gameObject.SetActive(true);

		uiTutorial[2].gameObject.SetActive(false);
		uiTutorial[3].gameObject.SetActive(false);

		if(mID == 0) {
			textTitle.text = menuText.tarrDynamic[7];	// Training

			if(GameData.gameSave.missionStarts == 0){
				uiTutorial[2].gameObject.SetActive(true);
				uiTutorial[3].gameObject.SetActive(true);
			}
		}
		else if(mID == 1)
			textTitle.text = menuText.tarrDynamic[8];	// Offensive
		else if(mID == 2)
			textTitle.text = menuText.tarrDynamic[9];	// Defensive

		textPercent[3].text = campaignPercent[mID] + menuText.tarrDynamic[12];
		
		for(int i = 0; i < dotsMission.Length; i++) {
			if(dotsMission[i] != null) {
				Destroy(dotsMission[i].gameObject);
			}
		}
		dotsMission = new Image[GameData.campaignData[gameMode].missionData.Length];

		for(int i = 0; i < GameData.campaignData[gameMode].missionData.Length; i++) {
			dotsMission[i] = Instantiate(hangerDot);
			dotsMission[i].transform.SetParent(canvasMission, false);

			// Same centring for any number of missions: 40-unit spacing around x = 0.
			float _localPos = 20.0f * (i * 2 - GameData.campaignData[gameMode].missionData.Length + 1);
			Vector3 _localPosition = dotsMission[i].transform.localPosition;
			_localPosition.x = _localPos;
			dotsMission[i].transform.localPosition = _localPosition;

			// With no reward pending, the loop keeps overwriting missionID, so the highest-index
			// mission still in state 0 becomes the selection.
			if(missionPassed == 0 && GameData.gameSave.campaignSave[gameMode].missionState[i] == 0)
				missionID[gameMode] = i;
		}
		
		UpdateMission();

		menuMission.InitMission();

		// A nonzero missionPassed, read from PlayerPrefs in Start after returning from a mission,
		// starts the reward sequence. The panels are pushed 60 units apart and the badge and extra
		// items are hidden until state 3 restores them.
		if(missionPassed != 0) {
			Vector2 _anchoredPosition = rewardHide[0].anchoredPosition;
			_anchoredPosition.y = 60.0f;
			rewardHide[0].anchoredPosition = _anchoredPosition;
			_anchoredPosition = rewardHide[1].anchoredPosition;
			_anchoredPosition.y = -60.0f;
			rewardHide[1].anchoredPosition = _anchoredPosition;
			rewardHide[2].gameObject.SetActive(false);
			rewardHide[3].gameObject.SetActive(false);
			imageCompleted.gameObject.SetActive(false);
			
			rewardCount = 0;
			rewardState = 1;
		}
	}
	
	/// <summary>
	/// Timed post-mission sequence on the mission screen, driven by rewardState and rewardCount
	/// (fixed steps): 1 shows the completed badge, 2 picks a gold reward or a scene unlock, 4 and 5
	/// are dialogs, 6 is the campaign-complete dialog, -1 advances to the next mission and 3 slides
	/// the panels back and ends at 0.
	/// </summary>
	public void UpdateReward() {
		float localY;
		Vector2 anchoredPosition;
		float localY1;
		Vector2 anchoredPosition1;
		
		int _percent = 0, _gold = 0;
		int _nextRewardState = 0;
		
		if(rewardState == 1) {
			// 45 fixed steps, about 0.9 s at Unity's default 0.02 s step.
			if(rewardCount > 45) {
				imageCompleted.gameObject.SetActive(true);

				PlaySound(2);
				
				rewardCount = 0;
				rewardState = 2;

				missionsPassed = 0;

				// The count of passed missions decides the reward; missionsPassed - 1 is the
				// zero-based index of the latest pass that the reward tables are keyed on.
				for(int i = 0; i < GameData.gameSave.campaignSave[gameMode].missionState.Length; i++) {
					if(GameData.gameSave.campaignSave[gameMode].missionState[i] == 1)
						missionsPassed++;
				}

			}
		}
		else if(rewardState == 2) {
			if(rewardCount > 30) {
				int i;

				for(i = 0; i < GameData.goldReward.Length; i++) {
					if(GameData.goldReward[i].gameMode == gameMode && GameData.goldReward[i].missionID == missionsPassed - 1) {
						_percent = GameData.goldReward[i].percent;
						_gold = GameData.goldReward[i].gold;
						imageRewardCampaign.sprite = picsCampaign[gameMode];
						_nextRewardState = 4;
						break;
					}
				}

				for(i = 0; i < GameData.sceneUnlock.Length; i++) {
					Debug.Log ("devUpdateReward--更新前一关是否过关ID：" + (missionsPassed - 1) + "\tMissionId:" + GameData.sceneUnlock[i].missionID + "\tMode:" + (GameData.sceneUnlock[i].gameMode == gameMode));
					// A gold reward takes precedence. A scene unlock for the same index is then
					// looked up again in state 4, after the gold dialog is closed.
					if(_nextRewardState != 4 && GameData.sceneUnlock[i].gameMode == gameMode && GameData.sceneUnlock[i].missionID == missionsPassed - 1) {
						GameData.gameSave.sceneUnlock[i] = 1;
						_nextRewardState = 5;
						break;
					}
				}

				if(_nextRewardState == 4) {
					GameData.gameSave.diamonds += _gold;
					GameData.gameSave.totalGoldEarned += _gold;
					dialogTitle.text = menuText.tarrDynamic[23];	// Bonus Reward
					textRewardPercent.text = _percent.ToString() + menuText.tarrDynamic[24];
					textRewardGold.text = _gold.ToString();
					dialogDesc.text = string.Empty;
					dialog.gameObject.SetActive(true);
					PlaySound(3);
					DialogButton(9);	// Dialog reward button

					rewardCount = 0;
					rewardState = 4;

					missionPassed = 0;
					PlayerPrefs.SetInt("MissionPassed", 0);

					GameData.SaveGame();
				}
				else if(_nextRewardState == 5) {
					dialogTitle.text = menuText.tarrDynamic[25];	// New Scene Available!
					// i still holds the index where the unlock loop broke, so it selects the
					// matching scene picture.
					imageSceneUnlocked.sprite = picsScene[i];
					dialogDesc.text = string.Empty;
					dialog.gameObject.SetActive(true);
					PlaySound(3);
					DialogButton(8);	// Dialog unlock button

					rewardCount = 0;
					rewardState = 5;
				}
				else if((gameMode == 0 && missionsPassed == 5) || (gameMode == 1 && missionsPassed == 5) || (gameMode == 2 && missionsPassed == 5)) {
					dialogTitle.text = menuText.tarrDynamic[26];	// Congratulations!
					dialogDesc.text = menuText.tarrDynamic[27];		// Mission rating button
					dialog.gameObject.SetActive(true);
					PlaySound(0);
					DialogButton(7);

					rewardCount = 0;
					rewardState = 6;
				}
				else {
					ButtonMissionR();

					rewardCount = 0;
					rewardState = 3;
				}
			}

		}
		else if(rewardState == 3) {
			if(rewardCount > 15) {	
				// From step 16 the two panels ease toward y = 0 at 5 × deltaTime of the gap per
				// frame. At step 46 they are snapped exactly to 0 in case the easing has not
				// arrived.
				localY = rewardHide[0].anchoredPosition.y + 5.0f * Time.deltaTime * (0.0f - rewardHide[0].anchoredPosition.y);
				anchoredPosition = rewardHide[0].anchoredPosition;
				anchoredPosition.y = localY;
				rewardHide[0].anchoredPosition = anchoredPosition;
				
				localY1 = rewardHide[1].anchoredPosition.y + 5.0f * Time.deltaTime * (0.0f - rewardHide[1].anchoredPosition.y);
				anchoredPosition1 = rewardHide[1].anchoredPosition;
				anchoredPosition1.y = localY1;
				rewardHide[1].anchoredPosition = anchoredPosition1;
			}
			
			if(rewardCount > 45) {
				Vector2 anchoredPositon = rewardHide[0].anchoredPosition;
				anchoredPositon.y = 0.0f;
				rewardHide[0].anchoredPosition = anchoredPositon;

				Vector2 anchoredPositon1 = rewardHide[1].anchoredPosition;
				anchoredPositon1.y = 0.0f;
				rewardHide[1].anchoredPosition = anchoredPositon1;
				rewardHide[2].gameObject.SetActive(true);
				rewardHide[3].gameObject.SetActive(true);
				
				rewardCount = 0;
				rewardState = 0;
				
				missionPassed = 0;
				PlayerPrefs.SetInt("MissionPassed", 0);
				
				// Twenty passes in campaign 1 or 2 rolls the end credits. isEndCredit makes the
				// credits return to the campaign list instead of to settings.
				if((gameMode == 1 && missionsPassed == 20) || (gameMode == 2 && missionsPassed == 20)){
					HideAllMenu();
					ButtonCredit();
					isEndCredit = true;
				}
				else if(gameMode == 0 && missionsPassed == 10) {
					HideAllMenu();
					ButtonCampaigns();
				}
			}
		}
		else if(rewardState == 4) {
			if(rewardCount > 30) {
				int i;
				
				for(i = 0; i < GameData.sceneUnlock.Length; i++) {
						Debug.Log ("devUpdateReward--更新前一关是否过关ID：" + (missionsPassed - 1) + "\tMissionId:" + GameData.sceneUnlock[i].missionID + "\tMode:" + (GameData.sceneUnlock[i].gameMode == gameMode));
						if(GameData.sceneUnlock[i].gameMode == gameMode && GameData.sceneUnlock[i].missionID == missionsPassed - 1) {
							GameData.gameSave.sceneUnlock[i] = 1;
							_nextRewardState = 5;
							break;
						}
				}
				
				if(_nextRewardState == 5) {
					dialogTitle.text = menuText.tarrDynamic[25];	// New Scene Available!
					imageSceneUnlocked.sprite = picsScene[i];
					dialogDesc.text = string.Empty;
					dialog.gameObject.SetActive(true);
					PlaySound(3);
					DialogButton(8);	// Dialog unlock button
					
					rewardCount = 0;
					rewardState = 5;
				}
				else {
					rewardCount = 0;
					rewardState = -1;
				}
			}
		}
		else if(rewardState == 5) {
			if(rewardCount > 30) {
				rewardCount = 0;
				rewardState = -1;
			}
		}
		else if(rewardState == 6) {	// Mission Rate
			if(rewardCount > 30) {
				rewardCount = 0;
				rewardState = -1;
			}
		}
		else if(rewardState == -1) {
			if(rewardCount > 30) {
				ButtonMissionR();
				
				rewardCount = 0;
				rewardState = 3;
			}
		}
	}
	
	public void ButtonMissionL() {
		PlaySound(0);
		
		// Mission 0 is the lowest index; the selection does not wrap.
		if(missionID[gameMode] > 0)	// Training Test Fly
			missionID[gameMode]--;
		Debug.Log ("devMisssion左键");
		UpdateMission();
	}
	
	public void ButtonMissionR() {
		Debug.Log ("devMisssion右键");
		PlaySound(0);

		// Stops at the last mission without wrapping.
		if(missionID[gameMode] < GameData.campaignData[gameMode].missionData.Length - 1)
			missionID[gameMode]++;
		UpdateMission();
	}
	
	public void UpdateMission() {
		for(int i = 0; i < GameData.campaignData[gameMode].missionData.Length; i++) {
			dotsMission[i].transform.localScale = 1.0f * Vector3.one;
			// missionState: -1 locked, 0 open, 1 passed.
			if(GameData.gameSave.campaignSave[gameMode].missionState[i] == -1)
				dotsMission[i].sprite = dotSprite[0];
			else if(GameData.gameSave.campaignSave[gameMode].missionState[i] == 1)
				dotsMission[i].sprite = dotSprite[2];
			else
				dotsMission[i].sprite = dotSprite[1];
		}
		dotsMission[missionID[gameMode]].transform.localScale = 1.5f * Vector3.one;
		
		// A locked mission shows its gold unlock price instead of the start menu.
		if(GameData.gameSave.campaignSave[gameMode].missionState[missionID[gameMode]] >= 0) {
			menuLocked.gameObject.SetActive(false);
			menuUnlocked.gameObject.SetActive(true);
		}
		else {
			textUnlockGold.text = GameData.campaignData[gameMode].missionData[missionID[gameMode]].unlockGold.ToString();
			menuLocked.gameObject.SetActive(true);
			menuUnlocked.gameObject.SetActive(false);
		}
	}
	
	public void ButtonMission() {
		PlaySound(0);

		menuID = 11;
		canvasMission.gameObject.SetActive(false);
		
		ButtonScene(missionID[gameMode]);	// take out contents
	}
	
	public void ButtonUnlockMission() {
		if(GameData.gameSave.diamonds >= GameData.campaignData[gameMode].missionData[missionID[gameMode]].unlockGold) {
			PlaySound(0);
			
			GameData.gameSave.diamonds -= GameData.campaignData[gameMode].missionData[missionID[gameMode]].unlockGold;
			GameData.gameSave.totalGoldSpent += GameData.campaignData[gameMode].missionData[missionID[gameMode]].unlockGold;
			// State 0 makes the mission playable but not passed.
			GameData.gameSave.campaignSave[gameMode].missionState[missionID[gameMode]] = 0;
			
			UpdateMission();

			menuMission.InitMission();
			
			GameData.SaveGame();
		}

		else {
			PlaySound(1);
			
			dialogTitle.text = menuText.tarrDynamic[28];	// Diamonds Shop
			dialogDesc.text = menuText.tarrDynamic[29];	// Not enough Gold - go to Diamond Shop?
			dialog.gameObject.SetActive(true);
			
			DialogButton(2);
		}
	}
	
	public void ButtonScene(int sID) {
		PlaySound(0);

		// For campaigns sID is the mission index; otherwise it is the map index, except 6, which
		// leaves mapID unchanged.
		if(gameMode < 10)
			missionID[gameMode] = sID;
		else {
			// 6 - Hanger from Main Menu
			if(sID != 6)
				mapID = sID;
		}

		for(int i = 0; i < 4; i++) {
			Vector3 localScale = uiDelta[i].localScale;
			localScale.x = 0.0f;
			uiDelta[i].localScale = localScale;
		}

		
		menuPlane.gameObject.SetActive(true);

		Vector3 localPosition = panelSpec.localPosition;
		localPosition.y = -215.0f;
		panelSpec.localPosition = localPosition;

		menuUpgrade.gameObject.SetActive(false);
		
		canvasScene.gameObject.SetActive(false);
		canvasHanger.gameObject.SetActive(true);
		textTitle.text = menuText.tarrDynamic[3];	// Hanger
		

		
		// Hanger ids are derived from the screen it was opened from; 11 was already set by
		// ButtonMission.
		if(menuID == 2)
			menuID = 21;
		else if(menuID == 3)
			menuID = 31;
		else if(menuID == 0) {
			menuID = 4;
		}
		
		for(int i = 0; i < dots.Length; i++) {	// Planes List dots
			if(dots[i] != null) {
				Destroy(dots[i].gameObject);
			}
		}
		
		if(menuID == 21)	// Survival-Training -  planes-Marine - 7 - Training
			hangerPlanes = (new int[11] {0, 2, 4, 13, 6, 8, 1, 3, 5, 7, 9});
		else if(menuID == 31 || menuID == 4)	// Survival-War & Hanger-Upgrade - planes-Sky - 10 - War
			hangerPlanes = (new int[14] {0, 2, 4, 13, 6, 8, 10, 12, 1, 3, 5, 7, 9, 11});
		else
			hangerPlanes = GameData.campaignData[gameMode].missionData[missionID[gameMode]].hangerPlanes;
		
		if(menuID == 4) {
			for(int i = 0; i < hangerPlanes.Length; i++) {
				if(planeID == hangerPlanes[i]) {
					hanger_i = i;
					break;
				}
			}
		}
		else if(menuID == 11 && gameMode > 0) {
			hanger_i = 0;
			for(int i = 0; i < hangerPlanes.Length; i++) {
				if(GameData.gameSave.planeSave[hangerPlanes[i]].state == 1)
					hanger_i = i;
			}
		}
		else
			hanger_i = 0;
		
		InitPlane(hangerPlanes[hanger_i]);
		
		// Dots and arrows exist only for lists of two or more, which matches the guard in
		// UpdateHanger.
		if(hangerPlanes.Length > 1) {
			dots = new Image[hangerPlanes.Length];
			
			for(int i = 0; i < hangerPlanes.Length; i++) {
				dots[i] = Instantiate(hangerDot);
				dots[i].transform.SetParent(menuPlane, false);
				
				float localPosX = 20.0f * (i * 2 - hangerPlanes.Length + 1);
				Vector3 _localPosition = dots[i].transform.localPosition;
				_localPosition.x = localPosX;
				dots[i].transform.localPosition = _localPosition;
			}
			
			UpdateHanger();
			
			buttonLeft.gameObject.SetActive(true);
			buttonRight.gameObject.SetActive(true);
		}
		else {	// Hanger-Generic
			buttonLeft.gameObject.SetActive(false);
			buttonRight.gameObject.SetActive(false);
		}

		Vector3 _eulerAngles = Orbit.eulerAngles;
		_eulerAngles.x = 5.0f;
		Orbit.eulerAngles = _eulerAngles;
		
		_eulerAngles = Orbit.eulerAngles;
		_eulerAngles.y = 150.0f;
		Orbit.eulerAngles = _eulerAngles;

		Vector3 _localPosition1 = camPos.localPosition;
		_localPosition1.z = -30.0f;
		camPos.localPosition = _localPosition1;

		Vector3 _position = Orbit.position;
		_position.y = 2.0f;
		Orbit.position = _position;

		dir = 0;
	}
	
	public void ToggleSky(int sID) {
		PlaySound(0);
		
		skyID = sID;
	}
	
	public void UpdateHanger() {
		// Dots are created only for two or more planes, so this guard keeps the dots indexing in
		// range.
		if(hangerPlanes.Length >= 2) {
			for(int i = 0; i < hangerPlanes.Length; i++) {
				dots[i].transform.localScale = 1.0f * Vector3.one;
				
				// Dot sprites: 2 owned, 1 in production, 0 not bought.
				if(GameData.gameSave.planeSave[hangerPlanes[i]].state == 1)
					dots[i].sprite = dotSprite[2];
				else if(GameData.gameSave.planeSave[hangerPlanes[i]].state == 2)
					dots[i].sprite = dotSprite[1];
				else
					dots[i].sprite = dotSprite[0];
			}
			dots[hanger_i].transform.localScale = 1.5f * Vector3.one;
		}
	}
	
	public void ButtonLeft() {
		PlaySound(0);

		// Left and right stop at the ends of hangerPlanes without wrapping.
		if(hanger_i > 0) {
			hanger_i--;
			InitPlane(hangerPlanes[hanger_i]);
			
			UpdateHanger();
		}
	}
	
	public void ButtonRight() {
		PlaySound(0);

		if(hanger_i < hangerPlanes.Length - 1) {
			hanger_i++;
			InitPlane(hangerPlanes[hanger_i]);
			
			UpdateHanger();
		}
	}
	
	public void ButtonStart() {
		// The PV requirement applies to campaigns 1-9 only, so training mission 0 starts with any
		// plane.
		if(gameMode > 0 && gameMode < 10) {	// campaigns
			PlaySound(1);
			if(planePV[planeID] + 0.001f < GameData.campaignData[gameMode].missionData[missionID[gameMode]].PV) {
				dialogTitle.text = menuText.tarrDynamic[30];	// Hangar Warning
				dialogDesc.text = menuText.tarrDynamic[31];	// Plane's PV too low
				dialog.gameObject.SetActive(true);
				DialogButton(6);
				return;
			}
		}
		int fuelReq;
		// Campaign missions cost their own fuel, sky survival (20) costs none, and anything else
		// costs 3.
		if(gameMode < 10)
			fuelReq = GameData.campaignData[gameMode].missionData[missionID[gameMode]].fuel;
		else if(gameMode == 20)
			fuelReq = 0;
		else
			fuelReq = 3;

		if(GameData.gameSave.fuel >= fuelReq)	// Combat Readiness
		{
			PlaySound(0);
			GameData.gameSave.fuel -= fuelReq;
			// The game scene reads these PlayerPrefs; SecWeapon and missionStarts apply only to
			// campaign missions.
			PlayerPrefs.SetInt("GameMode", gameMode);
			PlayerPrefs.SetInt("MapID", mapID);
			PlayerPrefs.SetInt("MissionID0", missionID[0]);
			PlayerPrefs.SetInt("MissionID1", missionID[1]);
			PlayerPrefs.SetInt("MissionID2", missionID[2]);
			PlayerPrefs.SetInt("SkyID", skyID);
			PlayerPrefs.SetInt("PlaneID", planeID);
			if(gameMode < 10)
			{
				PlayerPrefs.SetInt("SecWeapon", GameData.campaignData[gameMode].missionData[missionID[gameMode]].sec_weapon);
				GameData.gameSave.missionStarts++;
			}

			for(int i = 0; i < 4; i++)
			{
				float up = GameData.gameSave.planeSave[planeID].upgradeStage[i] * GameData.planeData[planeID].plus[i];
				playerSpec[i] = GameData.planeData[planeID].spec[i] + up;
			}
			PlayerPrefs.SetFloat("playerSpec0", playerSpec[0]);
			PlayerPrefs.SetFloat("playerSpec1", playerSpec[1]);
			PlayerPrefs.SetFloat("playerSpec2", playerSpec[2]);
			PlayerPrefs.SetFloat("playerSpec3", playerSpec[3]);

			// Replay 0 marks a fresh start; LoadMission sets 1 when the saved mission is replayed.
			PlayerPrefs.SetInt("Replay", 0);

			SaveMission();
			GameData.SaveGame();

			// fadeDir 1 ends in UpdateFade loading scene 2, after the splash and tip are shown.
			fadeDir = 1;	// Fade out
			fadeCount = 0;
			fadeImage.gameObject.SetActive(true);
		}
		else {
			PlaySound(1);
			
			dialogTitle.text = menuText.tarrDynamic[32];	// Not enough fuel
			dialogDesc.text = menuText.tarrDynamic[33] + fuelReq.ToString("#,##0") + menuText.tarrDynamic[34];
			dialog.gameObject.SetActive(true);
			DialogButton(4);
		}
	}

	public void SaveMission() {
		// Every write is the same 44 bytes (seven int32 and four float32), so opening without
		// truncation leaves no older bytes. LoadMission reads them back in this exact order.
		FileStream file = new FileStream(Application.persistentDataPath + "/Mission.dat", FileMode.OpenOrCreate, FileAccess.ReadWrite);
		BinaryWriter bw = new BinaryWriter(file);
		
		bw.Write(gameMode);		// int
		bw.Write(mapID);		// int
		bw.Write(skyID);		// int
		bw.Write(planeID);		// int
		for(int i=0; i < 3; i++)
			bw.Write(missionID[i]);	// int
		for(int i = 0; i < 4; i++)
			bw.Write(playerSpec[i]);
		bw.Close();
		file.Close();
	}
	
	public void LoadMission() {
		// FileMode.Open throws if no mission has been saved yet.
		FileStream file = new FileStream(Application.persistentDataPath + "/Mission.dat", FileMode.Open, FileAccess.Read);
		BinaryReader br = new BinaryReader(file);
		
		gameMode = br.ReadInt32();
		mapID = br.ReadInt32();
		skyID = br.ReadInt32();
		planeID = br.ReadInt32();
		for(int i = 0; i < 3; i++)
			missionID[i] = br.ReadInt32();
		for(int i = 0; i < 4; i++)
			playerSpec[i] = br.ReadSingle();
		
		br.Close();
		file.Close();
		
		PlayerPrefs.SetInt("GameMode", gameMode);
		PlayerPrefs.SetInt("MapID", mapID);
		PlayerPrefs.SetInt("MissionID0", missionID[0]);
		PlayerPrefs.SetInt("MissionID1", missionID[1]);
		PlayerPrefs.SetInt("MissionID2", missionID[2]);
		PlayerPrefs.SetInt("SkyID", skyID);
		PlayerPrefs.SetInt("PlaneID", planeID);
		PlayerPrefs.SetFloat("playerSpec0", playerSpec[0]);
		PlayerPrefs.SetFloat("playerSpec1", playerSpec[1]);
		PlayerPrefs.SetFloat("playerSpec2", playerSpec[2]);
		PlayerPrefs.SetFloat("playerSpec3", playerSpec[3]);
		
		PlayerPrefs.SetInt("Replay", 1);
		
		fadeDir = 1;	// Fade out
		fadeCount = 0;
		fadeImage.gameObject.SetActive(true);
	}
	
	public void ButtonUpgrade() {
		PlaySound(0);
		
		textTitle.text = menuText.tarrDynamic[10];	// Upgrades

		if(menuID == 11)
				menuID = 12;
		else if(menuID == 21)
				menuID = 22;
		else if(menuID == 31)
				menuID = 32;
		else if(menuID == 4)
				menuID = 42;
		
		ButtonSpecs();
		
		menuPlane.gameObject.SetActive(false);
		menuUpgrade.gameObject.SetActive(true);
		
		Vector3 localPosition = panelSpec.localPosition;
		localPosition.y = 200.0f;
		panelSpec.localPosition = localPosition;
	}
	
	public void ButtonBuyPlane() {
		if(GameData.gameSave.funds >= GameData.planeData[planeID].priceFund) {
			Debug.Log ("购买飞机：" + menuText.tarrDynamic [36]);
			PlaySound(0);
			
			dialogTitle.text = menuText.tarrDynamic[35];	// Orders
			dialogDesc.text = menuText.tarrDynamic[36];	// production
			dialog.gameObject.SetActive(true);
			DialogButton(1);
		}
		else {
			PlaySound(1);
			Debug.Log ("购买飞机2：" + menuText.tarrDynamic[38]);

			dialogTitle.text = menuText.tarrDynamic[37];	// Not enough funds
			dialogDesc.text = menuText.tarrDynamic[38];	// go to Funds Shop?
			dialog.gameObject.SetActive(true);

			DialogButton(3);
		}

	}

	public void ButtonBuyFin() {
		if(GameData.gameSave.diamonds >= finishBD) {
			PlaySound(0);
			
			GameData.gameSave.diamonds -= finishBD;
			GameData.gameSave.totalGoldSpent += finishBD;
			GameData.gameSave.planeSave[planeID].state = 1;	// Add plane
			GameData.gameSave.planeSave[planeID].finishTime = 0;
			
			if(menuID == 4) {
				panelStart.gameObject.SetActive(false);
				panelUpgrade.gameObject.SetActive(true);
				
				if(planeID == 10 || planeID == 11 || planeID == 12) {
					upgradeEnabled[1].gameObject.SetActive(false);
					upgradeDisabled[1].gameObject.SetActive(true);
				}
				else {
					upgradeEnabled[1].gameObject.SetActive(true);
					upgradeDisabled[1].gameObject.SetActive(false);
				}
			}
			else {
				panelStart.gameObject.SetActive(true);
				
				if(planeID == 10 || planeID == 11 || planeID == 12) {
					upgradeEnabled[0].gameObject.SetActive(false);
					upgradeDisabled[0].gameObject.SetActive(true);
				}
				else {
					upgradeEnabled[0].gameObject.SetActive(true);
					upgradeDisabled[0].gameObject.SetActive(false);
				}
				
				panelUpgrade.gameObject.SetActive(false);
			}

			panelTraining.gameObject.SetActive(false);
			panelBuy.gameObject.SetActive(false);
			panelFinish.gameObject.SetActive(false);
			
			UpdateHanger();	// menuID==21、31、11、4
			ButtonSpecs();
			
			GameData.SaveGame();
		}
		else {
			PlaySound(1);

			dialogTitle.text = menuText.tarrDynamic[28];	// Diamonds Shop
			dialogDesc.text = menuText.tarrDynamic[29];	// Not enough Gold - go to Diamond Shop?
			dialog.gameObject.SetActive(true);

			DialogButton(2);
		}
	}
	
	/// <summary>
	/// Confirms a plane purchase: charges funds and starts production, finishing after planeData
	/// time.
	/// </summary>
	public void ButtonDialBuy() {
		PlaySound(0);

		dialog.gameObject.SetActive(false);

		// Funds were checked in ButtonBuyPlane before dialog 1 offered this button; nothing is
		// rechecked here.
		GameData.gameSave.funds -= GameData.planeData[planeID].priceFund;
		GameData.gameSave.totalFundsSpent += GameData.planeData[planeID].priceFund;
		GameData.gameSave.planeSave[planeID].state = 2;	// Production

		// planeData time is in ticks; the plane moves to state 1 when UpdateTime sees finishTime
		// pass.
		GameData.gameSave.planeSave[planeID].finishTime = DateTime.UtcNow.Ticks + GameData.planeData[planeID].time;
		
		TimeSpan span = new TimeSpan(GameData.planeData[planeID].time);
		textFinishTime.text = span.Hours.ToString("D2") + ":" + span.Minutes.ToString("D2") + ":" + span.Seconds.ToString("D2");
		
		panelFinish.gameObject.SetActive(true);
		panelStart.gameObject.SetActive(false);
		panelBuy.gameObject.SetActive(false);
		
		UpdateTime();
		UpdateHanger();
		GameData.SaveGame();
	}
	
	public void ButtonSpecs() {
		int uFinished = 0;

		planePV[planeID] = 0;

		for(int i = 0; i < 4; i++) {
			// stage is the 1-based next stage, so upgradeData[stage - 1] holds its price. Stages
			// past 5 are maxed, and all upgrade buttons are hidden.
			int stage = 1 + GameData.gameSave.planeSave[planeID].upgradeStage[i];
			
			float up = GameData.gameSave.planeSave[planeID].upgradeStage[i] * GameData.planeData[planeID].plus[i];

			float fSpecs = GameData.planeData[planeID].spec[i] + up;
			Vector3 localScale = uiSpec[i].localScale;
			localScale.x = fSpecs;
			uiSpec[i].localScale = localScale;

			planePV[planeID] += (GameData.planeData[planeID].spec[i]+up); // use for compare to mission planePV 
			
			Vector3 localScale1 = uiDelta[i].localScale;
			localScale1.x = 0;
			uiDelta[i].localScale = localScale1;
			
			textSpecStages[i].text = GameData.gameSave.planeSave[planeID].upgradeStage[i].ToString() + "<size=30>/ 5</size>";
			
			uFinished += GameData.gameSave.planeSave[planeID].upgradeStage[i];
			
			if(stage <= 5) {	// Max Upgrade Level (6th = MAX)
				if(GameData.gameSave.planeSave[planeID].upgradeState[i] == 0) {
					textUTime[i].text = menuText.tarrDynamic[17];	// UPGRADE
					up = stage * GameData.planeData[planeID].plus[i];
					
					// The preview bar for the next stage is shown only on the upgrade screens.
					if(menuID == 12 || menuID == 22 || menuID == 32 || menuID == 42) {
						fSpecs = GameData.planeData[planeID].spec[i] + up;
						Vector3 localScale2 = uiDelta[i].localScale;
						localScale2.x = fSpecs;
						uiDelta[i].localScale = localScale2;
					}
					
					// A zero fund price means the stage is sold for diamonds and applied at once
					// in ButtonBuyUpgradeGold, with no timer.
					if(GameData.planeData[planeID].upgradeData[stage-1].priceFund != 0) {
						textUPrice[i].text = GameData.planeData[planeID].upgradeData[stage-1].priceFund.ToString("#,##0");
						
						buttonUpgradeBuy[i].gameObject.SetActive(true);
						buttonUpgradeBuyGold[i].gameObject.SetActive(false);
						buttonUpgradeFin[i].gameObject.SetActive(false);
					}
					else {
						textUPriceGold[i].text = GameData.planeData[planeID].upgradeData[stage-1].priceDiamond.ToString("#,##0");
						
						buttonUpgradeBuy[i].gameObject.SetActive(false);
						buttonUpgradeBuyGold[i].gameObject.SetActive(true);
						buttonUpgradeFin[i].gameObject.SetActive(false);
					}
				}
				else if(GameData.gameSave.planeSave[planeID].upgradeState[i] == 2) {
					
					up = stage * GameData.planeData[planeID].plus[i];
					
					if(menuID == 12 || menuID == 22 || menuID == 32 || menuID == 42) {
						fSpecs = GameData.planeData[planeID].spec[i] + up;
						Vector3 localScale2 = uiDelta[i].localScale;
						localScale2.x = fSpecs;
						uiDelta[i].localScale = localScale2;
					}
					
					buttonUpgradeBuy[i].gameObject.SetActive(false);
					buttonUpgradeBuyGold[i].gameObject.SetActive(false);
					buttonUpgradeFin[i].gameObject.SetActive(true);
				}
			}
			else {
				textUTime[i].text = string.Empty;
				
				buttonUpgradeBuy[i].gameObject.SetActive(false);
				buttonUpgradeBuyGold[i].gameObject.SetActive(false);
				buttonUpgradeFin[i].gameObject.SetActive(false);
			}
		}

		planePV[planeID] *= 25;

		if(gameMode < 10) { // if not Hanger	// Compare plane PV with mission PV
			if(planePV[planeID] + 0.001f < GameData.campaignData[gameMode].missionData[missionID[gameMode]].PV) {
				textPV.text = "<color=red>" + planePV[planeID].ToString("#,##0.0") + "</color>";
				textMissionPV.text = menuText.tarrDynamic[15] + "<color=red><b>" + GameData.campaignData[gameMode].missionData[missionID[gameMode]].PV.ToString("#,##0.0") + "</b></color>";
			}
			else {
				textPV.text = planePV[planeID].ToString("#,##0.0");
				textMissionPV.text = menuText.tarrDynamic[15] + "<b>" + GameData.campaignData[gameMode].missionData[missionID[gameMode]].PV.ToString("#,##0.0") + "</b>";
			}
		}
		else
			textPV.text = planePV[planeID].ToString("#,##0.0");
		
		UpdateTime();
		
		textUFinished[0].text = uFinished.ToString() + "/20";
		textUFinished[1].text = textUFinished[0].text;
	}
	
	public void ButtonBuyUpgrade(int sID) {
		// The current 0-based stage indexes the same entry ButtonSpecs priced as stage - 1.
		int stage = GameData.gameSave.planeSave[planeID].upgradeStage[sID];	// Get Current Stage
		
		if(GameData.gameSave.funds >= GameData.planeData[planeID].upgradeData[stage].priceFund) {
			PlaySound(0);
			
			GameData.gameSave.funds -= GameData.planeData[planeID].upgradeData[stage].priceFund;
			GameData.gameSave.totalFundsSpent += GameData.planeData[planeID].upgradeData[stage].priceFund;
			
			// Fund upgrades start a timer. The stage is raised later by UpdateTime or
			// ButtonUpgradeFin.
			GameData.gameSave.planeSave[planeID].upgradeState[sID] = 2;
			GameData.gameSave.planeSave[planeID].upgradeTime[sID] = DateTime.UtcNow.Ticks + GameData.planeData[planeID].upgradeData[stage].time;
			
			ButtonSpecs();
			
			GameData.SaveGame();
		}
		else {
			PlaySound(1);
			
			dialogTitle.text = menuText.tarrDynamic[37];	// Not enough funds
			dialogDesc.text = menuText.tarrDynamic[38];	// go to Funds Shop?
			dialog.gameObject.SetActive(true);
			
			DialogButton(3);
		}
	}
	
	public void ButtonBuyUpgradeGold(int sID) {
		int stage = GameData.gameSave.planeSave[planeID].upgradeStage[sID];	// Get Current Stage
		
		if(GameData.gameSave.diamonds >= GameData.planeData[planeID].upgradeData[stage].priceDiamond) {
			PlaySound(0);
			
			GameData.gameSave.diamonds -= GameData.planeData[planeID].upgradeData[stage].priceDiamond;
			GameData.gameSave.totalGoldSpent += GameData.planeData[planeID].upgradeData[stage].priceDiamond;
			
			GameData.gameSave.planeSave[planeID].upgradeStage[sID]++;
			
			ButtonSpecs();
			
			GameData.SaveGame();
		}
		else {
			PlaySound(1);
			
			dialogTitle.text = menuText.tarrDynamic[28];	// Diamonds Shop
			dialogDesc.text = menuText.tarrDynamic[29];	// Not enough Gold - go to Diamond Shop?
			dialog.gameObject.SetActive(true);
			
			DialogButton(2);
		}
	}
	
	public void ButtonUpgradeFin(int sID) {
		if(GameData.gameSave.diamonds >= finishUD[sID]) {
			PlaySound(0);
			
			GameData.gameSave.diamonds -= finishUD[sID];
			GameData.gameSave.totalGoldSpent += finishUD[sID];
			
			GameData.gameSave.planeSave[planeID].upgradeState[sID] = 0;
			GameData.gameSave.planeSave[planeID].upgradeStage[sID]++;
			GameData.gameSave.planeSave[planeID].upgradeTime[sID] = 0;
			
			ButtonSpecs();
			
			GameData.SaveGame();
		}
		else {
			PlaySound(1);
			
			dialogTitle.text = menuText.tarrDynamic[28];	// Diamonds Shop
			dialogDesc.text = menuText.tarrDynamic[29];	// Not enough Gold - go to Diamond Shop?
			dialog.gameObject.SetActive(true);
			
			DialogButton(2);
		}
	}
	
	public void ButtonStore(int tab) {
		Debug.Log ("dev点击商店：" + tab);
		// A null store controller means purchasing has not initialised, so the store is not
		// opened.
		if(myIAP.m_StoreController == null) {
			PlaySound(1);
			dialogTitle.text = menuText.tarrDynamic[39];	// Shop
			dialogDesc.text = menuText.tarrDynamic[40];	// Billing not available
			dialog.gameObject.SetActive(true);
			DialogButton(6);
		}
		else {
			PlaySound(0);
			
			for(int i = 0; i < myIAP.m_StoreController.products.all.Length; i++) {
				// textPrice must have at least as many entries as the store reports products, in
				// the same order.
				textPrice[i].text = myIAP.m_StoreController.products.all[i].metadata.localizedPriceString;
			}
			HideAllMenu();
			
			if(menuID == 7 && jsInterface) jsInterface.jsHideBanner();
			
			// Reopening the store from the store keeps the earlier back target.
			if(menuID != -1) {
				menuBackID = menuID;
			}
			menuID = -1;	// Can't be accessed from Back button
			
			textTitle.text = menuText.tarrDynamic[11];	// Shop
			canvasStore.gameObject.SetActive(true);

			scrollFund.horizontalNormalizedPosition = -2.0f;
			scrollDiamond.horizontalNormalizedPosition = -2.0f;
		
			if(tab == 0) {
				toggleDiamond.isOn = true;
				toggleFund.isOn = false;
				togglePack.isOn = false;

				ToggleDiamond(true);
				ToggleFund(false);
				TogglePack(false);
			}
			else if(tab == 1) {
				toggleDiamond.isOn = false;
				toggleFund.isOn = true;
				togglePack.isOn = false;
				
				ToggleDiamond(false);
				ToggleFund(true);
				TogglePack(false);
			}
			else if(tab == 2) {
				toggleDiamond.isOn = false;
				toggleFund.isOn = false;
				togglePack.isOn = true;
				
				ToggleDiamond(false);
				ToggleFund(false);
				TogglePack(true);
			}

		}
	}
	
	public void ButtonBuyProduct(int product_i) {
		Debug.Log ("dev购买产品的ID：" + product_i);
		PlaySound(0);

		jsInterface.jsProductReceived(product_i);

	}
	
	public void ProductSuccess(int kind, long amountG, long amountC) {
		if(kind >= 1 && kind <= 3) {
			PlaySound(0);
			
			dialogTitle.text = menuText.tarrDynamic[41];		// Purchase Succeed
			
			if(kind == 1)
				dialogDesc.text = menuText.tarrDynamic[43].Replace("GG", amountG.ToString("#,##0"));
			else if(kind == 2)
				dialogDesc.text = menuText.tarrDynamic[44].Replace("CC", amountC.ToString("#,##0"));
			else if(kind == 3)
				dialogDesc.text = menuText.tarrDynamic[45].Replace("GG", amountG.ToString("#,##0"));
			
			dialogDesc.text = dialogDesc.text.Replace("CC", amountC.ToString("#,##0"));
			
			dialogDesc.text = "感谢您的购买，购买成功！";
			dialog.gameObject.SetActive(true);
			DialogButton(6);
		}
	}
	
	public void ButtonFuel() {
		Debug.Log ("dev购买Fuel：");
		PlaySound(0);

		dialogTitle.text = menuText.tarrDynamic[32];	// Not enough fuel
		dialogDesc.text = string.Empty;
		dialog.gameObject.SetActive(true);
		DialogButton(4);
	}
	
	public void ButtonRefill() {	// Fuel
		Debug.Log ("dev购买ButtonRefill：");
		// Magic Number 5
		if(GameData.gameSave.diamonds >= 5) {
			PlaySound(0);
			
			GameData.gameSave.diamonds -= 5;
			GameData.gameSave.totalGoldSpent += 5;
			GameData.gameSave.fuel = GameData.maxFuel;
			GameData.SaveGame();
			
			dialogDesc.text = menuText.tarrDynamic[19];	// Refilled OK - Fuel
			textTime.gameObject.SetActive(false);
			buttonDialFuelFull.gameObject.SetActive(true);
			buttonDialFuel.gameObject.SetActive(false);
		}
		else {
			PlaySound(1);

			dialogTitle.text = menuText.tarrDynamic[28];	// Diamonds Shop
			dialogDesc.text = menuText.tarrDynamic[29];	// Not enough Gold - go to Diamond Shop?
			dialog.gameObject.SetActive(true);

			DialogButton(2);
		}

	}
	
	/// <summary>
	/// Hides every dialog button and then shows the one set chosen by dial.
	/// </summary>
	public void DialogButton(int dial) {
		buttonDialBuy.gameObject.SetActive(false);
		buttonDialDiam.gameObject.SetActive(false);
		buttonDialFund.gameObject.SetActive(false);
		buttonDialFuel.gameObject.SetActive(false);
		buttonDialFuelFull.gameObject.SetActive(false);
		buttonDialQuit.gameObject.SetActive(false);
		buttonDialOK.gameObject.SetActive(false);
		buttonDialRate.gameObject.SetActive(false);
		buttonDialUnlock.gameObject.SetActive(false);
		buttonDialReward.gameObject.SetActive(false);
		
		if(dial == 1)
			buttonDialBuy.gameObject.SetActive(true);
		else if(dial == 2)
			buttonDialDiam.gameObject.SetActive(true);
		else if(dial == 3)
			buttonDialFund.gameObject.SetActive(true);
		else if(dial == 4) {
			if(menuID == 7 && jsInterface) jsInterface.jsHideBanner();
			// A full tank shows the "full" text and button instead of the countdown and refill
			// button.
			if(GameData.gameSave.fuel == GameData.maxFuel) {
				dialogDesc.text = menuText.tarrDynamic[19];	// Refilled OK - Fuel
				textTime.gameObject.SetActive(false);
				buttonDialFuelFull.gameObject.SetActive(true);
			}
			else {
				textTime.gameObject.SetActive(true);
				buttonDialFuel.gameObject.SetActive(true);
			}
		}
		else if(dial == 5)
			buttonDialQuit.gameObject.SetActive(true);
		else if(dial == 6)
			buttonDialOK.gameObject.SetActive(true);
		else if(dial == 7) {
			buttonDialRate.gameObject.SetActive(false);
		}
		else if(dial == 8) {
			buttonDialUnlock.gameObject.SetActive(true);
		}
		else if(dial == 9) {
			buttonDialReward.gameObject.SetActive(true);
		}
	}
	
	public void ButtonRate() {
		PlaySound(0);
		
		Application.OpenURL("market://details?id=com.example.app");

		dialog.gameObject.SetActive(false);
		
		// Setting rewardCount past 30 releases the reward sequence, which is waiting in state 4, 5
		// or 6 for this dialog to close.
		if(menuID == 10 && rewardState > 3) {
			rewardCount = 31;
		}
	}
	
	public void ButtonYes() {
		PlaySound(0);

		GameData.SaveGame();
		
		Application.Quit();

	}
	
	public void ButtonCancel() {
		PlaySound(0);
		
		dialog.gameObject.SetActive(false);
		
		if(menuID == 10 && rewardState > 3) {
			rewardCount = 31;
		}
		else if(menuID == 7 && jsInterface) {	// Restore Stats banner when back
			jsInterface.jsShowBanner();
		}
	}
	
	public void ButtonBack() {
		PlaySound(0);
		
		// With a dialog open, Back only closes it. It resumes a pending reward step or restores
		// the stats banner, and stays on the current screen.
		if(dialog.gameObject.activeSelf) {
			dialog.gameObject.SetActive(false);
			
			if(menuID == 10 && rewardState > 3) {
				rewardCount = 31;
			}
			else if(menuID == 7 && jsInterface) {	// Show stats banner when back
				jsInterface.jsShowBanner();
			}
			
			return;
		}
		
		HideAllMenu();

		if(menuID == 0)
		{
			// Back on the main menu hands off to an Android bridge call with the current activity.
			// The code below still runs afterwards.
			new AndroidJavaClass("org.roid.sharp.ILBridge").CallStatic("exit", new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity"));
		}

		// menuID -1 (store) skips this mapping, so menuBackID keeps the screen saved in
		// ButtonStore and Back returns there.
		if(menuID != -1) 
		{
			if(menuID == 1) 
				menuBackID = 0;
			else if(menuID == 2) 
				menuBackID = 0;
			else if(menuID == 3) 
				menuBackID = 0;
			else if(menuID == 4) 
				menuBackID = 0;
			else if(menuID == 5)
			{
				// Settings are persisted only when leaving the settings screen with Back.
				PlayerPrefs.SetInt("ControlMode", controlMode);
				PlayerPrefs.SetInt("InvertY", invertY);//"InvertY"
				
				PlayerPrefs.SetFloat("volume_music", volume_music);	//"Volume"
				PlayerPrefs.SetInt("IGM", IGM);	//"Engine sound"
				PlayerPrefs.SetInt("RPM", RPM);	//"RPM indicator"
				menuBackID = 0;
			} 
			else if(menuID == 6)
			{
				// End credits go back to the campaign list; credits opened from settings go back
				// there.
				if(isEndCredit == true)
				{
					menuBackID = 1;
					isEndCredit = false;
				}
				else
					menuBackID = 5;

			}
			else if(menuID == 7) 
			{
				menuBackID = 0;
				
				if(jsInterface) 
					jsInterface.jsHideBanner();
			} 
			else if(menuID == 10) 
				menuBackID = 1;
			else if(menuID == 11) 
				menuBackID = 10;
			else if(menuID == 21) 
				menuBackID = 2;
			else if(menuID == 31) 
				menuBackID = 3;
			else if(menuID == 12) 
				menuBackID = 11;
			else if(menuID == 22) 
				menuBackID = 21;
			else if(menuID == 32) 
				menuBackID = 31;
			else if(menuID == 42) 
				menuBackID = 4;
		}

		if(menuBackID == 0) 
		{
			textTitle.text = string.Empty;
			canvasMain.gameObject.SetActive(true);
			
			// menuID still holds the screen being left here; the assignment to menuBackID happens
			// at the end.
			if(menuID != 6) 
			{
				Vector3 _eulerAngles = Orbit.eulerAngles;
				_eulerAngles.x = 2.0f;
				Orbit.eulerAngles = _eulerAngles;

				_eulerAngles = Orbit.eulerAngles;
				_eulerAngles.y = 150.0f;
				Orbit.eulerAngles = _eulerAngles;

				Vector3 _localPosition = camPos.localPosition;
				_localPosition.z = -30.0f;
				camPos.localPosition = _localPosition;

				dir = 1;
				orbitXY = new Vector2(0f, 0f);
			}
		}
		else if(menuBackID == 1) {
			canvasCampaign.gameObject.SetActive(true);
			textTitle.text = menuText.tarrDynamic[0];
		}
		else if(menuBackID == 2) 
		{
			canvasScene.gameObject.SetActive(true);
			
			dragSnap = mapID * 0.2f;
			scrollScene.horizontalNormalizedPosition = dragSnap + 0.2f;
			
			textTitle.text = menuText.tarrDynamic[1];
		}
		else if(menuBackID == 3) {
			canvasScene.gameObject.SetActive(true);
			
			dragSnap = mapID * 0.2f;
			scrollScene.horizontalNormalizedPosition = dragSnap + 0.2f;
			
			textTitle.text = menuText.tarrDynamic[2];
		}
		else if(menuBackID == 5)
		{
			textTitle.text = menuText.tarrDynamic[4];	// Settings
			canvasSetting.gameObject.SetActive(true);
		}
		else if(menuBackID == 6) {
			textTitle.text = menuText.tarrDynamic[6];	

			canvasCredit.gameObject.SetActive(true);
		}
		else if(menuBackID == 7)
		{
			textTitle.text = menuText.tarrDynamic[5];
			canvasStats.gameObject.SetActive(true);
			
			if(jsInterface) 
				jsInterface.jsShowBanner();
		}
		else if(menuBackID == 10) {
			if(gameMode == 0)
				textTitle.text = menuText.tarrDynamic[7];
			else if(gameMode == 1)
				textTitle.text = menuText.tarrDynamic[8];
			else if(gameMode == 2)
				textTitle.text = menuText.tarrDynamic[9];
			canvasMission.gameObject.SetActive(true);
		}
		else if(menuBackID == 11) {
			textTitle.text = menuText.tarrDynamic[3];
			
			for(int i = 0; i < 4; i++) {
				Vector3 localScale = uiDelta[i].localScale;
				localScale.x = 0.0f;
				uiDelta[i].localScale = localScale;
			}

			menuPlane.gameObject.SetActive(true);
			menuUpgrade.gameObject.SetActive(false);
			
			canvasHanger.gameObject.SetActive(true);
			
			Vector3 localPosition = panelSpec.localPosition;
			localPosition.y = -215.0f;
			panelSpec.localPosition = localPosition;
		}
		else if(menuBackID == 21) {
			textTitle.text = menuText.tarrDynamic[3];

			for(int i = 0; i < 4; i++) {
				Vector3 localScale = uiDelta[i].localScale;
				localScale.x = 0.0f;
				uiDelta[i].localScale = localScale;
			}

			menuPlane.gameObject.SetActive(true);
			menuUpgrade.gameObject.SetActive(false);
			
			canvasHanger.gameObject.SetActive(true);
			
			Vector3 localPosition = panelSpec.localPosition;
			localPosition.y = -215.0f;
			panelSpec.localPosition = localPosition;
		}
		else if(menuBackID == 31) {
			textTitle.text = menuText.tarrDynamic[3];	// Hanger
			
			for(int i = 0; i < 4; i++) {
				Vector3 localScale = uiDelta[i].localScale;
				localScale.x = 0.0f;
				uiDelta[i].localScale = localScale;
			}
			
			menuPlane.gameObject.SetActive(true);
			menuUpgrade.gameObject.SetActive(false);
			
			canvasHanger.gameObject.SetActive(true);

			Vector3 localPosition = panelSpec.localPosition;
			localPosition.y = -215.0f;
			panelSpec.localPosition = localPosition;
		}
		else if(menuBackID == 4) {
			textTitle.text = menuText.tarrDynamic[3];
			
			for(int i = 0; i < 4; i++) {
				Vector3 localScale = uiDelta[i].localScale;
				localScale.x = 0.0f;
				uiDelta[i].localScale = localScale;
			}
			
			menuPlane.gameObject.SetActive(true);
			menuUpgrade.gameObject.SetActive(false);
			
			canvasHanger.gameObject.SetActive(true);
			
			Vector3 localPosition = panelSpec.localPosition;
			localPosition.y = -215.0f;
			panelSpec.localPosition = localPosition;
		}
		else if(menuBackID == 12) {
			textTitle.text = menuText.tarrDynamic[10];	// Upgrades
			canvasHanger.gameObject.SetActive(true);
		}
		else if(menuBackID == 22) {
			textTitle.text = menuText.tarrDynamic[10];	// Upgrades
			canvasHanger.gameObject.SetActive(true);
		}
		else if(menuBackID == 32) {
			textTitle.text = menuText.tarrDynamic[10];	// Upgrades
			canvasHanger.gameObject.SetActive(true);
		}
		else if(menuBackID == 42) {
			textTitle.text = menuText.tarrDynamic[10];	// Upgrades
			canvasHanger.gameObject.SetActive(true);
		}
		// The screen switches by copying menuBackID into menuID; every branch above only activated
		// the canvas and title.
		menuID = menuBackID;
	}
	
	public void ToggleDiamond(bool isOn) {
		Debug.Log ("dev打开DiamondScroll" + isOn);
		PlaySound(0);

		if(isOn) {
			// Returns early when already shown, so re-selecting the tab does not reset its scroll
			// position.
			if(scrollDiamond.gameObject.activeSelf){
				return;
			}
			else{
				scrollDiamond.gameObject.SetActive(true);

				scrollDiamond.horizontalNormalizedPosition = -2.0f;
			}

		}
		else {

			scrollDiamond.horizontalNormalizedPosition = -2.0f;

			scrollDiamond.gameObject.SetActive(false);
		}
	}
	
	public void ToggleFund(bool isOn) {
		Debug.Log ("dev打开--scrollFund" + isOn);
		PlaySound(0);
		
		if(isOn) {
			if(scrollFund.gameObject.activeSelf){
				return;
			}
			else{
				scrollFund.gameObject.SetActive(true);
				
				scrollFund.horizontalNormalizedPosition = -2.0f;
			}
			
		}
		else {
			
			scrollFund.horizontalNormalizedPosition = -2.0f;
			
			scrollFund.gameObject.SetActive(false);
		}
	}
	
	public void TogglePack(bool isOn) {
		PlaySound(0);
		
		Debug.Log ("dev打开--TogglePack" + isOn);
		if(isOn) {
			scrollPack.gameObject.SetActive(true);
		}
		else {
			scrollPack.gameObject.SetActive(false);
		}
	}
	
	public void ToggleControl(bool isOn) {
		PlaySound(0);

		if(isOn) {		// Scroll Controls Panel
			panelSettings[0].gameObject.SetActive(true);
		}
		else {
			panelSettings[0].gameObject.SetActive(false);
		}
	}
	
	public void ToggleAudio(bool isOn) {
		PlaySound(0);

		if(isOn) {		// Scroll Audio Panel
			panelSettings[1].gameObject.SetActive(true);
		}
		else {
			panelSettings[1].gameObject.SetActive(false);
		}
	}
	
	public void ToggleCloud(bool isOn) {
		PlaySound(0);
		
		if(isOn) {		// Scroll Cloud Panel
			panelSettings[2].gameObject.SetActive(true);
		}
		else {
			panelSettings[2].gameObject.SetActive(false);
		}
	}
	
	public void ToggleTilt(bool isOn) {
		if(isOn)
			controlMode = 0;
	}
	
	public void ToggleTouch(bool isOn) {
		if(isOn)
			controlMode = 1;
	}

	public void ToggleInvertY(bool isOn) {
		if(isOn)
			invertY = 1;
		else
			invertY = 0;
	}
	
	public void HideAllMenu() {
		canvasMain.gameObject.SetActive(false);
		canvasScene.gameObject.SetActive(false);
		canvasHanger.gameObject.SetActive(false);
		canvasStore.gameObject.SetActive(false);
		canvasCampaign.gameObject.SetActive(false);
		canvasMission.gameObject.SetActive(false);
		canvasSetting.gameObject.SetActive(false);
		canvasCredit.gameObject.SetActive(false);
		canvasStats.gameObject.SetActive(false);
		dialog.gameObject.SetActive(false);
	}


	public void ShowRewardedAd() {	// Reward Ads
		if(jsInterface) jsInterface.jsShowReward();
	}
	
	public void HandleReward()
	{
		// One fuel unit per rewarded ad, never above maxFuel.
		if(GameData.gameSave.fuel < GameData.maxFuel) {
			GameData.gameSave.fuel += 1;
			GameData.SaveGame();
		} 

		if(GameData.gameSave.fuel == GameData.maxFuel) {
			dialogDesc.text = menuText.tarrDynamic[20];	// 补充满了
			textTime.gameObject.SetActive(false);
			buttonDialFuelFull.gameObject.SetActive(true);
			buttonDialFuel.gameObject.SetActive(false);
		}
		else {
			dialogDesc.text = menuText.tarrDynamic[21];	// 补充成功
		}


	}
	
	public void DialogNoFill() {	// No advertisement to show
		dialogDesc.text = menuText.tarrDynamic[22];
		
		PlaySound(1);
	}
	
	public void DialogFill() {
		dialogDesc.text = string.Empty; 
	}
	
	public void ButtonCloudSave() {
		PlaySound(0);
		
		// Both cloud buttons are disabled while the request runs; nothing in this method turns
		// them back on.
		if(Social.localUser.authenticated) {
			buttonCloud[0].interactable = false;
			buttonCloud[1].interactable = false;
			textCloud.text = menuText.tarrDynamic[50];	// CLOUD SAVING
			
			jsInterface.jsSaveGame();
		}
		else {
			Social.localUser.Authenticate((bool success) => {
			});
		}
	}
	
	public void ButtonCloudLoad() {
		PlaySound(0);
		
		if(Social.localUser.authenticated) {
			buttonCloud[0].interactable = false;
			buttonCloud[1].interactable = false;
			textCloud.text = menuText.tarrDynamic[50];	// CLOUD SAVING
			
			jsInterface.jsLoadGame();
		}
		else {
			Social.localUser.Authenticate((bool success) => {
			});
		}
	}
	
	public void ButtonCloudSaveUI() {
		PlaySound(0);

		jsInterface.jsCloudSaveUI();
	}
	
	
	public void BarVolume() {
		volume_music = barVolume.value;
		menu_music.volume = volume_music;	//mainAudio
	}
	
	public void ToggleIGM(bool isOn) {	// Engine sound
		if(isOn)
			IGM = 1;
		else
			IGM = 0;
	}
	
	public void ToggleRPM(bool isOn) {
		if(isOn)
			RPM = 1;
		else
			RPM = 0;
	}

	private void OnShowChild(Transform parent)
	{
		for (int i = 0; i < parent.childCount; i++) {
			Debug.Log("父对象的名字是" + parent.name + "子对象的名字是" + parent.GetChild(i).name);
			OnShowChild (parent.GetChild (i));
		}
	}
		
	private void OnShowText(Transform parent)
	{
		Text[] texts = parent.transform
			.GetComponentsInChildren<Text>(); //包括隐藏在内

		for (int i = 0; i < texts.Length; i++) {
			Debug.Log ("字体父对象的名字是：" + texts [i].transform.parent.name 
				+ "字体的名字是：" + texts [i].transform.name + "字体是" + texts [i].text);
		}

	}

	/// <summary>
	/// Hides items by zero scale, so they stay active and keep their layout slots. Each path must
	/// match the hierarchy, because a failed Find returns null and the next access throws.
	/// </summary>
	public void OnHideAll () {
		canvasSetting.transform.Find ("Button-Credit").localScale = Vector3.zero;
		canvasSetting.transform.Find ("bar").localScale = Vector3.zero;
		canvasMain.transform.Find ("ButtonFacebook").localScale = Vector3.zero;
		canvasMain.transform.Find ("ButtonLeader").localScale = Vector3.zero;
		canvasMain.transform.Find ("ButtonAchieve").localScale = Vector3.zero;
		canvasSetting.transform.Find ("Text-version (1)").transform.localScale = Vector3.zero;
		canvasSetting.transform.Find ("Panel-toggle/Toggle-cloud").transform.localScale = Vector3.zero;
		// The audio toggle takes the cloud toggle's place, so no gap is left where the hidden
		// toggle was.
		canvasSetting.transform.Find ("Panel-toggle/Toggle-audio").localPosition = canvasSetting.transform.Find ("Panel-toggle/Toggle-cloud").localPosition;
		canvasScene.transform.Find ("ScrollRect-scene/Contents/Item-scene06").transform.localScale = Vector3.zero;
		canvasHanger.transform.Find ("Panel-spec/Panel-PR/Text-PR").GetComponent<Text> ().resizeTextForBestFit = true;
		canvasHanger.transform.Find ("menu-Upgrades/Item-armor/TextUTime (2)").GetComponent<Text> ().text = "下一阶段：";
		canvasHanger.transform.Find ("Panel-spec/Panel-PR/Text-PR").GetComponent<Text> ().text = "等级";
	
	}
}
