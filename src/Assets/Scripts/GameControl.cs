/*
 * Runs one flight session of an air-combat game in Unity. Awake reads saved settings from
 * PlayerPrefs and GameData, loads the mission prefab, sky and player aircraft, and enters the
 * first objective. Start shows the HUD and fades in. FixedUpdate then runs a state machine keyed
 * by gameState and, while flying, by the type of objectives[obj_index]: it checks fail conditions
 * and calls ObjInit to advance, and ObjInit rebuilds the HUD and radar markers through InitHUD.
 * Update and OnGUI redraw the crosshair, markers, radar, fade and gauges each frame. MissionFail
 * and the type 101 objective write results to GameData.gameSave, after which the button handlers
 * save, report to Social and load another scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using UnityEngine.Events;

public class GameControl : MonoBehaviour
{

    /// <summary>
    /// Prefab name tables for the mission loader in Awake. Index 3 serves gameMode 20 and index 4
    /// serves gameMode 10, both by mapID. Index 5 serves missions 0 and 1 of gameMode 0 under touch
    /// control. Any other mode below 10 uses the table at its own index, by missionID.
    /// </summary>
    public MAPSTRINGS[] mapStrings;

    /// <summary>
    /// When true, Awake loads no mission prefab and uses whichever Mission object is already in the
    /// scene.
    /// </summary>
    public bool isTest;

    /// <summary>
    /// Found in Awake and linked back to this controller. Used for banner, interstitial and
    /// rewarded-ad calls, and every such call checks it for null first, so the scene also runs
    /// without one.
    /// </summary>
    public JSInterface jsInterface;

    /// <summary>
    /// Sky prefabs. Modes 10 and 20 pick one by the saved SkyID; all other modes use the skyID
    /// stored on the loaded mission.
    /// </summary>
    public Sky[] skies;
    /// <summary>
    /// Aircraft prefabs, indexed by the saved PlaneID for the player and by the planeID entries of
    /// survival waves for spawned enemies.
    /// </summary>
    public Airplane[] airplanes;


    public Mission mission;
    /// <summary>
    /// One mission index per campaign, read from MissionID0, MissionID1 and MissionID2. Awake
    /// writes indices 0 to 2, so the serialized array needs at least three entries.
    /// </summary>
    public int[] missionID;
    /// <summary>
    /// Fuel deducted by UIRetry. Campaign modes below 10 take the mission's fuel value from
    /// campaign data, mode 20 costs nothing and any other mode costs 3.
    /// </summary>
    public int fuelcost;
    public Sky sky;
    /// <summary>
    /// Values below 10 pick a campaign and also index GameData.campaignData and missionID. Value 10
    /// is the survival mode and 20 the firing range, as the comments in Awake name them.
    /// </summary>
    public int gameMode = 0;
    public int mapID;
    public int skyID;
    public int playerID;
    /// <summary>
    /// Instantiated in Awake and marked as non-AI with type -1. Almost every update reads its
    /// position, speed, health and weapon state.
    /// </summary>
    public Airplane player;
    /// <summary>
    /// Four values passed to player.InitSpec. Each serialized default is replaced by the saved
    /// playerSpec0 to playerSpec3 when that key exists.
    /// </summary>
    public float[] playerSpec;
    public bool isArcade = true; //Added for mobile version
    public int controlMode;//Added for mobile version
    public int invertY;//Added for mobile version
    public Vector2 calibrate; //Added for mobile version
    /// <summary>
    /// Session state: 1 loading (set in Awake), 2 flying, 3 completed with the result camera
    /// running, 4 stopped after a fail, 10 paused. FixedUpdate checks objectives only in state 2,
    /// and Update refreshes the fuel timer only above 2.
    /// </summary>
    public int gameState;

    /// <summary>
    /// Index of the objective being run. It advances by one through obj_index++ followed by
    /// ObjInit. The survival loop steps back by one to respawn a wave.
    /// </summary>
    public int obj_index;//current objective index
    public Objective[] objectives;
    /// <summary>
    /// Used by type 11 objectives: 1 waits for all enemies to die, 2 waits for all friendlies to
    /// die. A waypoint objective with gearState 1 sets it to 1, and reaching a waypoint or
    /// finishing state 1 clears it to 0.
    /// </summary>
    public int bossState;//Trigger that tells this wasn't killed by the player

    //Surivial
    public SurvivalWave[] survivalWaves;
    /// <summary>
    /// Survival waves cleared so far. Shown as wave + 1 on the HUD, and it picks the next wave
    /// definition through waveClamp.
    /// </summary>
    public int wave;
    /// <summary>
    /// Index into survivalWaves of the next wave to spawn. It equals wave until the table runs out,
    /// then cycles over the last mission.waveRepeat entries.
    /// </summary>
    public int waveClamp;

    //HUD
    public CameraControl GameCam;
    /// <summary>
    /// Moved each frame to the projected point 200 units ahead of the player. UpdateLock turns its
    /// image red while a lock is found and white otherwise.
    /// </summary>
    public Transform GUI_cross;//The crosshair

    /// <summary>
    /// Shown only in live play when the player carries secondary weapon 3 and the first enemy of an
    /// enemy or type 11 objective is not tagged AirR.
    /// </summary>
    public Transform mark;

    public TouchStick ui_touchStick;//Added for mobile version
    public Slider ui_throttle; //Added for mobile version
    public Button ui_gun; //Added for mobile version
    public Button ui_bomb; //Added for mobile version
    public Image ui_circle; //Added for mobile version
    /// <summary>
    /// Secondary weapon icons indexed directly by player.sec_weapon, so it needs an entry for each
    /// value from 0 to 4 that UISwitch cycles through.
    /// </summary>
    public Sprite[] ui_icon; //Added for mobile version
    public Text ui_speed; //Added for mobile version
    public Text ui_alt; //Added for mobile version
    public Text ui_weapon; //Added for mobile version

    public Image ui_gear; //Added for mobile version
    /// <summary>
    /// The serialized sprite pair for the gear button; nothing in this class reads it.
    /// </summary>
    public Sprite[] ui_gearIcon; //Added for mobile version


    public RectTransform ui_blood;
    public RectTransform ui_eblood;
    public RectTransform ui_stall;
    public Transform ui_msgbox;
    public Text ui_msg;
    public Text ui_msgCine;
    public Text ui_reason;
    /// <summary>
    /// Fading images. InitBH sets one to full opacity, and UpdateBH lowers its alpha by 0.01 each
    /// fixed step until it is hidden.
    /// </summary>
    public Image[] ui_BH;//BreakingHeight
    public Transform ui_letterH;
    public Transform ui_letterL;
    public Transform ui_result;

    /// <summary>
    /// Four HUD text slots. ObjInit writes labels into 0 and 2, and FixedUpdate writes the matching
    /// values into 1 and 3 each step.
    /// </summary>
    public Text[] textInfo;
    public Text textObjective;
    public Text textMissionTime;
    public Text textDistance;
    public Text textBonus;
    public Text textReward;

    public Text textSuvivalTime;
    public Text textSuvivalWaves;
    public Text textSuvivalKills;
    public Text textSuvivalReward;

    /// <summary>
    /// Cycles through 0 to 59 in Update, so the fuel timer is refreshed once every 60 frames when
    /// gameState is above 2.
    /// </summary>
    public int frameCount;
    /// <summary>
    /// Fixed-step countdown, reloaded from the objective's countdown by ObjInit and by each dialog
    /// line. FixedUpdate hides the message text when it reads 2 and the box when it reads 1.
    /// Several objective types advance when it reaches 1 or 0.
    /// </summary>
    public int msgCountdown;
    /// <summary>
    /// Counts up from 1 while msgCountdown runs. The message text is activated only on the step
    /// where it still equals 1.
    /// </summary>
    public int msgCountUp;

    /// <summary>
    /// One of three parallel arrays that InitHUD rebuilds together: the world object, its HUD
    /// marker and its radar blip. Update walks all three with one index, so they must keep the same
    /// length.
    /// </summary>
    public Transform[] targets;//position of the targets
    public Transform hud_target_pb;
    public Transform[] hud_targets;
    public Sprite[] hud_sprites;//0 = arrow, 1 = gunsight, 2 = diamond, 3 = rectangle
    
    public Transform radar;
    public Transform radar_target_pb;
    public Transform[] radar_targets;
    public Sprite[] radar_sprites;//0 = WP   1 = Land   2 = Plane   3 = Ship   4 = Dot

    public RectTransform canvasControl;
    public RectTransform canvasReplay;
    public RectTransform canvasResult;
    public RectTransform canvasDead;

    public RectTransform canvasSurvival;
    public RectTransform textFail;
    public RectTransform canvasPause;
    public RectTransform panelCalib;
    public RectTransform panelTop;
    public Image fadeImage;
    /// <summary>
    /// Direction for UpdateFade: -1 fades the overlay from opaque to clear, 1 fades it from clear
    /// to opaque, and 0 stops the fade.
    /// </summary>
    public int fadeDir;
    /// <summary>
    /// Fade progress in frames, from 0 to 60. The overlay alpha is fadeCount / 60.
    /// </summary>
    public int fadeCount;
    public Transform dialog;
    public Text dialogTitle;
    public Text dialogDesc;
    public Text textDebug;
    public Text textTime;
    public Text textFuelDial;
    public Transform buttonDialFuel;
    public Transform buttonDialFuelFull;
    public Transform buttonDialOK;

    public float volume_music=1f;
    /// <summary>
    /// Start checks IGM during live play and RPM during replays before starting music; 1 plays it.
    /// </summary>
    public int IGM;//1=on 0=off    PC setting
    public int RPM = 1;//1=on 0=off    PC setting
    /// <summary>
    /// Music clips for Start, picked as GameData.gameSave.missionStarts modulo the array length.
    /// </summary>
    public AudioClip[] B;
    /// <summary>
    /// Result clips: index 0 plays when the type 101 objective completes the mission, index 1 plays
    /// in MissionFail.
    /// </summary>
    public AudioClip[] C;
    public AudioSource BGM;
    public AudioSource sndDialog;

    /// <summary>
    /// Shared loop counter used by Update, UpdateLock, FixedUpdate, ObjInit and UpdateBH. None of
    /// these may run inside another's loop over it. InitHUD and AchievementLeaderboard declare
    /// their own local i instead.
    /// </summary>
    private int i;
    /// <summary>
    /// Index of the next line to show in a type 4 dialog objective. ObjInit resets it to 0.
    /// </summary>
    private int msg_i;

    private Vector3 viewPos;
    /// <summary>
    /// Viewport position of the lead point; UpdateHUD subtracts the target's viewport position to
    /// get an offset.
    /// </summary>
    private Vector3 viewPosLead;//For display the lead target on HUD
    private float targetDist;
    private float leadTime;
    private Vector3 leadPos;
    private Vector3 localPos;
    private float localEZ;

    //for target lock
    public bool gunLock;
    /// <summary>
    /// Rotation facing the lead point of the best-aligned target. It holds a meaningful value only
    /// while gunLock is true.
    /// </summary>
    public Quaternion lockRotation;
    private Vector3 dir;

    /// <summary>
    /// Number appended to F10 screenshot names, written with five digits.
    /// </summary>
    private int screenshotCount;

    /// <summary>
    /// Fixed steps left before the result panel appears in gameState 3. Set to 90 on mission
    /// completion.
    /// </summary>
    public int resultCount;
    //Stat
    public int isReplay;
    /// <summary>
    /// Incremented at the end of each FixedUpdate. Steps that return early on a mission fail skip
    /// it.
    /// </summary>
    public long frame_i;
    /// <summary>
    /// Time.fixedTime at Start. Mission time limits, the mode 20 timer and the final mission time
    /// are measured from it.
    /// </summary>
    public float gameStartTime;
    public float gameEndTime;
    /// <summary>
    /// Time.fixedTime when the current objective's timer started. It is kept unchanged across
    /// objectives whose timeLimit is -1.
    /// </summary>
    public float objectiveStartTime;
    /// <summary>
    /// Reset to zero at Start. Mode 10 uses it for the HUD, the reward and the saved survival
    /// records.
    /// </summary>
    public int planeKills;
    /// <summary>
    /// Reset to zero at Start and after each save. Divided by 30000 wherever it is shown or added
    /// to totalDistance.
    /// </summary>
    public double distance;

    public GameText gameText;

    /// <summary>
    /// Builds the whole session before Start runs. The order matters: the mission must exist before
    /// the sky, player and camera read from it, and ObjInit(0) needs the player, objectives, camera
    /// and HUD references already set.
    /// </summary>
    public virtual void Awake()//
    {
        Debug.Log("lordetec--GameControl--Start");

        // Registers this controller with the interface object and clears that object's menu
        // reference.
        jsInterface = (JSInterface)FindObjectOfType(typeof(JSInterface));
        if (jsInterface)
        {
            jsInterface.menuControl = null;
            jsInterface.gameControl = this;
        }

        // Loads the save only when none is in memory yet.
        if (GameData.gameSave == null)
        {
            GameData.Init();
            GameData.LoadGame();
        }


        // Each setting keeps its serialized default unless its PlayerPrefs key exists.
        if (PlayerPrefs.HasKey("GameMode")) gameMode = PlayerPrefs.GetInt("GameMode");
        if (PlayerPrefs.HasKey("MapID")) mapID = PlayerPrefs.GetInt("MapID");
        if (PlayerPrefs.HasKey("MissionID0")) missionID[0] = PlayerPrefs.GetInt("MissionID0");
        if (PlayerPrefs.HasKey("MissionID1")) missionID[1] = PlayerPrefs.GetInt("MissionID1");
        if (PlayerPrefs.HasKey("MissionID2")) missionID[2] = PlayerPrefs.GetInt("MissionID2");
        if (PlayerPrefs.HasKey("SkyID")) skyID = PlayerPrefs.GetInt("SkyID");
        if (PlayerPrefs.HasKey("ControlMode")) controlMode = PlayerPrefs.GetInt("ControlMode");
        if (PlayerPrefs.HasKey("InvertY")) invertY = PlayerPrefs.GetInt("InvertY");



        // For example, gameMode 1 with MissionID1 = 4 reads campaignData[1].missionData[4].fuel.
        if (gameMode < 10) fuelcost = GameData.campaignData[gameMode].missionData[missionID[gameMode]].fuel;
        else if (gameMode == 20) fuelcost = 0;
        else fuelcost = 3;


        // Must run before FindText below and before any gameText.tarrDynamic lookup in ObjInit.
        gameText.Init();
        //Mission Loader
        if (!isTest)
        {
            // Prefab paths are "Missions/" plus a table entry. For example, gameMode 2 with
            // missionID[2] = 0 loads mapStrings[2].names[0]. The gameMode 0 special cases are
            // tested before the general campaign branch, so they win when controlMode is 1.
            if (gameMode == 20) Instantiate(Resources.Load("Missions/" + mapStrings[3].names[mapID]));
            else if (gameMode == 10) Instantiate(Resources.Load("Missions/" + mapStrings[4].names[mapID]));
            else if (gameMode == 0 && missionID[0] == 0 && controlMode == 1) Instantiate(Resources.Load("Missions/" + mapStrings[5].names[0]));//mobilex
            else if (gameMode == 0 && missionID[0] == 1 && controlMode == 1) Instantiate(Resources.Load("Missions/" + mapStrings[5].names[1]));//mobilex
            else if (gameMode < 10) Instantiate(Resources.Load("Missions/" + mapStrings[gameMode].names[missionID[gameMode]]));
        }

        // Finds the Mission object, whether it was just instantiated or already sat in the scene
        // in test mode. Its texts are replaced with the looked-up versions before Init runs.
        mission = (Mission)FindObjectOfType(typeof(Mission));
        mission.texts = gameText.FindText(mission.texts);
        mission.Init();

        // These arrays are shared with the mission, so edits made later (copied time limits,
        // replaced enemy arrays) also change the mission's arrays.
        objectives = mission.objectives;
        survivalWaves = mission.survivalWaves;

        if (gameMode == 10 || gameMode == 20) sky = Instantiate(skies[skyID]);
        else sky = Instantiate(skies[mission.skyID]);

        // Applies the sky's fog, ambient light and global shader values. The camera clears to the
        // fog colour so the background matches the fog.
        RenderSettings.fogMode = sky.fogMode;
        RenderSettings.fogColor = sky.fogColor;
        RenderSettings.fogDensity = sky.fogDensity;
        RenderSettings.ambientLight = sky.ambientLight;
        GameCam.GetComponent<Camera>().backgroundColor = sky.fogColor;
        Shader.SetGlobalColor("GlobalColor", sky.globalColor);
        Shader.SetGlobalTexture("CubeMap", sky.cubeMap);
        Shader.SetGlobalTexture("FogMap", sky.fogMap);

        if (PlayerPrefs.HasKey("PlaneID")) playerID = PlayerPrefs.GetInt("PlaneID");

        // Spawns the player at the first objective's start transform.
        player = Instantiate(airplanes[playerID], objectives[0].initTrans.position, objectives[0].initTrans.rotation);
        player.isAI = false;
        player.type = -1; // 0=red 1=blue -1=player
        player.GCtrl = this;
        // Puts the first two collision objects, and a third if one exists, on layer 0.
        player.collisions[0].gameObject.layer = 0;
        player.collisions[1].gameObject.layer = 0;
        if (player.collisions.Length > 2) player.collisions[2].gameObject.layer = 0;
        player.isArcade = isArcade;//Added for mobile version
        if (gameMode == 10) player.sec_weapon = 0;//the survival mode will initial with guns
        else if (gameMode == 20) player.sec_weapon = 4;//this is firing range with nothing
        else player.sec_weapon = mission.sec_weapon;

        // X and Y are read as a pair whenever CalibX exists. Without a saved value the tilt
        // calibration defaults to (-0.7071, -0.7071) until UICalibrate stores a measured one.
        if (PlayerPrefs.HasKey("CalibX")) { calibrate.x = PlayerPrefs.GetFloat("CalibX"); calibrate.y = PlayerPrefs.GetFloat("CalibY"); }
        else { calibrate = new Vector2(-0.7071f, -0.7071f); }
        player.calibrate = calibrate;


        if (PlayerPrefs.HasKey("playerSpec0")) playerSpec[0] = PlayerPrefs.GetFloat("playerSpec0");
        if (PlayerPrefs.HasKey("playerSpec1")) playerSpec[1] = PlayerPrefs.GetFloat("playerSpec1");
        if (PlayerPrefs.HasKey("playerSpec2")) playerSpec[2] = PlayerPrefs.GetFloat("playerSpec2");
        if (PlayerPrefs.HasKey("playerSpec3")) playerSpec[3] = PlayerPrefs.GetFloat("playerSpec3");

        player.InitSpec(playerSpec[0], playerSpec[1], playerSpec[2], playerSpec[3]);

        // Replay flag left by the previous scene. A missing key reads as 0, which means live play.
        isReplay = PlayerPrefs.GetInt("Replay");
        if (PlayerPrefs.HasKey("volume_music")) volume_music = PlayerPrefs.GetFloat("volume_music");
 

        if (PlayerPrefs.HasKey("IGM")) IGM = PlayerPrefs.GetInt("IGM");
        if (PlayerPrefs.HasKey("RPM")) RPM = PlayerPrefs.GetInt("RPM");


        // The camera follows the player with its offsets and takes the mission's home-camera
        // settings.
        GameCam.target = player.transform;
        GameCam.ThirdCam = player.ThirdCam;
        GameCam.FPCam = player.FPCam;
        GameCam.homeCam = mission.homeCam;
        GameCam.compCamDir = mission.compCamDir;

        // Enters the first objective. This also builds the HUD and radar markers through InitHUD.
        ObjInit(0);


        //Dynamically loaded images
        ((Image)ui_bomb.GetComponent(typeof(Image))).sprite = ui_icon[player.sec_weapon];

        // Weapons 0 and 4 have no secondary button, and weapon 4 also hides the gun button. Weapon
        // 1 shows the rocket count, and the other weapons show 1. UISwitch repeats this rule.
        if (player.sec_weapon==0|| player.sec_weapon ==4)
        {
            ui_weapon.text = string.Empty;
            ui_bomb.gameObject.SetActive(false);
            if (player.sec_weapon == 4) ui_gun.gameObject.SetActive(false);
        
        }

        else if (player.sec_weapon == 1) ui_weapon.text = player.rocketAmmo.ToString();
        else ui_weapon.text = "1";
        //--Dynamically loaded images 

        player.waypoint = new Transform[1];
        // The player's waypoint list holds only the start transform.
        player.waypoint[0] = objectives[0].initTrans;


        // Both control canvases stay hidden during loading until Start picks one by the replay
        // flag.
        canvasControl.gameObject.SetActive(false);
        canvasReplay.gameObject.SetActive(false);
        gameState = 1;//loading
        Time.timeScale = 1;
        AudioListener.pause = false;
        // Touch control moves the widgets into the touch layout.
        if (controlMode == 1) TouchInit();

        


    }

    /// <summary>
    /// Moves the throttle, gun and gear widgets for touch play. Each line replaces one component of
    /// a vector and keeps the others, so the order of x and y edits does not matter. It then shows
    /// the touch stick and hides the calibration panel.
    /// </summary>
    public virtual void TouchInit()
    {

        // Scales the throttle slider to 80% on x and y.
        ui_throttle.transform.localScale = new Vector3(0.8f, ui_throttle.transform.localScale.y, ui_throttle.transform.localScale.z);
        ui_throttle.transform.localScale = new Vector3(ui_throttle.transform.localScale.x, 0.8f, ui_throttle.transform.localScale.z);
        ui_throttle.GetComponent<RectTransform>().anchorMin = new Vector2(1, ui_throttle.GetComponent<RectTransform>().anchorMin.y);
        ui_throttle.GetComponent<RectTransform>().anchorMax = new Vector2(1, ui_throttle.GetComponent<RectTransform>().anchorMax.y);
        ui_throttle.GetComponent<RectTransform>().pivot = new Vector2(1, ui_throttle.GetComponent<RectTransform>().pivot.y);

        // The throttle is anchored to the right edge, so x offsets from -135 to -15 give a
        // 120-unit-wide bar 15 units in from the edge. Y offsets from 30 to 390 make it 360 units
        // tall.
        ui_throttle.GetComponent<RectTransform>().offsetMin = new Vector2(-135, ui_throttle.GetComponent<RectTransform>().offsetMin.y);
        ui_throttle.GetComponent<RectTransform>().offsetMax = new Vector2(-15, ui_throttle.GetComponent<RectTransform>().offsetMax.y);
        ui_throttle.GetComponent<RectTransform>().offsetMin = new Vector2(ui_throttle.GetComponent<RectTransform>().offsetMin.x, 30);
        ui_throttle.GetComponent<RectTransform>().offsetMax = new Vector2(ui_throttle.GetComponent<RectTransform>().offsetMax.x, 390);


        // The gun button becomes 190 by 190 (x from -325 to -135, y from 142 to 332). Its anchors
        // stay as set in the scene.
        ui_gun.GetComponent<RectTransform>().offsetMin = new Vector2(-325, ui_gun.GetComponent<RectTransform>().offsetMin.y);
        ui_gun.GetComponent<RectTransform>().offsetMax = new Vector2(-135, ui_gun.GetComponent<RectTransform>().offsetMax.y);
        ui_gun.GetComponent<RectTransform>().offsetMin = new Vector2(ui_gun.GetComponent<RectTransform>().offsetMin.x, 142);
        ui_gun.GetComponent<RectTransform>().offsetMax = new Vector2(ui_gun.GetComponent<RectTransform>().offsetMax.x, 332);
        

        // The gear icon is anchored to the right edge and sits 120 units wide between -460 and
        // -340.
        ui_gear.rectTransform.anchorMin = new Vector2(1, ui_gear.rectTransform.anchorMin.y);
        ui_gear.rectTransform.anchorMax = new Vector2(1, ui_gear.rectTransform.anchorMax.y);
        ui_gear.rectTransform.offsetMin = new Vector2(-460, ui_gear.rectTransform.offsetMin.y);
        ui_gear.rectTransform.offsetMax = new Vector2(-340, ui_gear.rectTransform.offsetMax.y);
        
        ui_touchStick.gameObject.SetActive(true);
        panelCalib.gameObject.SetActive(false);

    }

    // Use this for initialization
    public virtual void Start()
    {

        // Runs after Awake, so the mission, player and first objective already exist.
        GameCam.CameraMode = 0;

        OnChinesization();

        if (isReplay != 0)//For replay only
        {
            canvasControl.gameObject.SetActive(false);
            canvasReplay.gameObject.SetActive(true);
            GameCam.UICamMode = 2;//Turn off the UI
        }
        else
        {
            canvasControl.gameObject.SetActive(true);
            canvasReplay.gameObject.SetActive(false);
            GameCam.UICamMode = 0;
        }


        // From here on FixedUpdate runs the objective checks each step.
        gameState = 2;//flying
        canvasPause.gameObject.SetActive(false);
        canvasResult.gameObject.SetActive(false);
        canvasSurvival.gameObject.SetActive(false);
        canvasDead.gameObject.SetActive(false);
        panelTop.gameObject.SetActive(false);

        // Fades the overlay from opaque to clear over 60 frames of UpdateFade.
        fadeDir = -1;
        fadeCount = 60;

        gameStartTime = Time.fixedTime;


        // The statistics counters start at zero for every session.
        planeKills = 0; //for survival
        distance = 0;

        // && binds tighter than ||, so this reads (replay and RPM on) or (live play and IGM on).
        if ( isReplay!=0 && RPM == 1 || isReplay==0 && IGM == 1)
        {
            BGM.volume = volume_music;
            BGM.loop = true;
            // For example, missionStarts 7 with three clips plays B[1]. The clip is set even at
            // zero volume, but Play is skipped then.
            BGM.clip = B[(int)(GameData.gameSave.missionStarts % B.Length)];
            if (volume_music > 0) BGM.Play();
        }

    }

    // Update is called once per frame
    public virtual void Update()
    {




        // Runs each rendered frame, even while Time.timeScale is 0. Markers, radar, fades and the
        // crosshair therefore keep updating during a pause.
        frameCount++;
        if (frameCount == 60) frameCount = 0;


        // F10 captures a screenshot only on the Windows player or editor. It is saved under
        // persistentDataPath/capture with a five-digit counter, such as Screenshot00003.png.
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (Input.GetKeyDown(KeyCode.F10))
            {
                Application.CaptureScreenshot(Application.persistentDataPath + "/capture/Screenshot" + string.Format("{0:D5}", screenshotCount) + ".png");
                screenshotCount++;
            }
        }



        // Escape pauses during flight, except while a type 3 cinematic is playing.
        if (gameState == 2 && objectives[obj_index].type != 3 && Input.GetKeyUp(KeyCode.Escape)) PauseGame();



        // The indices line up because InitHUD builds targets, hud_targets and radar_targets
        // together.
        for (i = 0; i < hud_targets.Length; i++)
        {
            UpdateHUD(hud_targets[i], targets[i]);
            UpdateRadar(radar_targets[i], targets[i]);
        }

        // Rotates the radar by the player's yaw, so blips placed in world axes turn with the
        // heading.
        float ey = player.transform.localEulerAngles.y;
        radar.localEulerAngles = new Vector3(radar.localEulerAngles.x, radar.localEulerAngles.y, ey);



        UpdateFade();

        //Update look target, no GUI cross for replay
        if (isReplay == 0 && GameCam.CameraMode == 0 && GameCam.UICamMode == 0)
        {
            // Projects a point 200 units along the nose into viewport coordinates (0 to 1), then
            // centres and scales it to canvas units. For example, viewport x 0.6 on a 1280-wide
            // canvas gives x = 128. Outside live play, the normal camera or UI mode 0, the
            // crosshair is centred instead.
            viewPos = GameCam.GetComponent<Camera>().WorldToViewportPoint(player.transform.position + 200 * player.transform.forward);
            localPos.x = canvasControl.sizeDelta.x * (viewPos.x - 0.5f);
            localPos.y = canvasControl.sizeDelta.y * (viewPos.y - 0.5f);
            localPos.z = 0;
            GUI_cross.localPosition = localPos;
        }
        else GUI_cross.localPosition = Vector3.zero;


        // Refreshes the fuel countdown once per 60 frames while the result, fail or pause screens
        // can show it.
        if (frameCount == 0 && gameState > 2) UpdateTime();



    }

    /// <summary>
    /// Moves the fade one step per frame in the direction of fadeDir, with alpha = fadeCount / 60,
    /// so 45 gives 0.75. A fade to clear ends at 0 and deactivates the overlay. A fade to opaque
    /// ends at 60 and leaves the overlay up.
    /// </summary>
    public virtual void UpdateFade()
    {
        if (fadeDir != 0)
        {
            if (fadeDir > 0) fadeCount++;
            else fadeCount--;
            float a = fadeCount / 60f;
            fadeImage.color = new Color(fadeImage.color.r, fadeImage.color.g, fadeImage.color.b, a);
            if (fadeDir == -1 && fadeCount == 0)
            {
                fadeDir = 0;
                fadeImage.gameObject.SetActive(false);
            }
            else if (fadeDir == 1 && fadeCount == 60) fadeDir = 0;
        }
    }

    /// <summary>
    /// Gun-lock search run each fixed step. Only living targets tagged AirR within 300 units count.
    /// For each it computes a lead point and the angle between the player's rotation and the
    /// rotation facing that point. Any angle under 1 degree locks, and lockMin shrinks each time,
    /// so the smallest angle wins. Example: a target 200 units away at 100 units/s gives leadTime
    /// 0.2 and a lead point 20 units ahead along its velocity.
    /// </summary>
    public virtual void UpdateLock()
    {
        Quaternion targetrotation = new Quaternion();
        float lockMin = 1;
        // Clears the lock and resets the crosshair to white before searching.
        gunLock = false;
        ((Image)GUI_cross.GetComponent(typeof(Image))).color = Color.white;
        for (i = 0; i < targets.Length; i++)
        {
            // Every AirR entry needs a Target component, and any within range also needs a
            // Rigidbody for its velocity.
            if (targets[i] != null && targets[i].tag == "AirR" && !((Target)targets[i].GetComponent(typeof(Target))).isDead)
            {
                targetDist = (targets[i].position - player.transform.position).magnitude;
                if (targetDist < 300)
                {
                    leadTime = 0.001f * targetDist;
                    leadPos = targets[i].position + leadTime * targets[i].GetComponent<Rigidbody>().velocity;
                    targetrotation = Quaternion.LookRotation(leadPos - player.transform.position, player.transform.up);

                    float tangle = Quaternion.Angle(player.transform.rotation, targetrotation);
                    if (tangle < lockMin)
                    {
                        gunLock = true;
                        lockRotation = targetrotation;
                        lockMin = tangle;
                        ((Image)GUI_cross.GetComponent(typeof(Image))).color = Color.red;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Per fixed step it first writes the HUD values, runs the message countdown and the BH fade,
    /// and updates the gun lock. Then it runs the logic for gameState. In state 2 it checks fail
    /// conditions, then the current objective's completion, which advances through obj_index++ and
    /// ObjInit.
    /// </summary>
    public virtual void FixedUpdate()
    {
        if (objectives[obj_index].timeLimit > 0)
        {
            // Remaining objective time. For example, a 120 s limit with 95 s gone gives 26 s,
            // shown in red because it is under 30. On the first step it reads limit + 1, which is
            // 02:01 for 120.
            float t = objectives[obj_index].timeLimit + 1 - (Time.fixedTime - objectiveStartTime);
            textInfo[3].text = string.Empty;
            if (t < 30) textInfo[1].text = "<color=#FF0000C0>" + DisplayTime(t) + "</color>";
            else textInfo[1].text = "<color=#FFFFFFC0>" + DisplayTime(t) + "</color>";
        }
        else if (gameMode == 10)
        {
            // Survival shows the wave number and kills; mode 20 shows elapsed time instead.
            textInfo[1].text = "<color=#FFFFFFC0>" + (wave + 1) + "</color>";
            textInfo[3].text = "<color=#FFFFFFC0>" + planeKills + "</color>";
        }
        else if (gameMode == 20)
        {
            textInfo[1].text = "<color=#FFFFFFC0>" + DisplayTime(Time.fixedTime - gameStartTime) + "</color>";
            textInfo[3].text = string.Empty;
        }
        else
        {
            textInfo[1].text = string.Empty;
            textInfo[3].text = string.Empty;
        }

        // The text shows while msgCountUp is 1, hides when the countdown reads 2, and the box
        // hides at 1 before the countdown ticks down. Handlers below see the value after this
        // decrement. A handler testing 1 fires on the step that began at 2, and one testing 0
        // fires on the step that began at 1.
        if(msgCountUp==1) ui_msg.gameObject.SetActive(true);
        if (msgCountdown == 1) ui_msgbox.gameObject.SetActive(false);
        else if (msgCountdown == 2) ui_msg.gameObject.SetActive(false);
        if (msgCountdown > 0)
        {
            msgCountdown--;
            msgCountUp++;

        }
        //For break-the-height clearance display
        UpdateBH();

        UpdateLock();

        if (gameState == 1)//Initializing, do nothing
        {

        }
        else if (gameState == 2)//Normal Flying
        {

            // The fail checks run in this order and each returns at once. Only the first reason
            // found is shown, and frame_i is not advanced on that step.
            if (player.isDead)
            {
                MissionFail(gameText.tarrDynamic[0]);
                return;
            }

            // The whole-mission limit is measured from gameStartTime; the objective limit below is
            // measured from objectiveStartTime.
            if (mission.timeLimit > 0 && Time.fixedTime - gameStartTime > mission.timeLimit)
            {
                MissionFail(gameText.tarrDynamic[1]);
                return;
            }

            if (objectives[obj_index].timeLimit>0 && Time.fixedTime - objectiveStartTime > objectives[obj_index].timeLimit)
            {
                MissionFail(gameText.tarrDynamic[1]);
                return;
            }

            // In a waypoint objective, a nonzero initVel.y works as an altitude ceiling in feet.
            // For example, 500 fails the mission as soon as player.feet passes 500, and the HUD
            // shows the ceiling in red.
            if (objectives[obj_index].type == 0 && objectives[obj_index].initVel.y != 0)
            {
                textInfo[1].text = "<color=#FF0000C0>" + objectives[obj_index].initVel.y + " 英尺</color>";
                if (player.feet > objectives[obj_index].initVel.y)
                {
                    MissionFail(gameText.tarrDynamic[2]);
                    return;
                }
            }

            // A critical object that is destroyed (null) or marked dead fails the mission with
            // mission.failText, or the default text when that is empty. For a dead one the camera
            // first turns to it at its deathCamZ distance.
            for (i = 0; i < mission.criticals.Length; i++)
            {
                if (mission.criticals[i] == null)
                {
                    if (mission.failText == string.Empty) MissionFail(gameText.tarrDynamic[3]);
                    else MissionFail(mission.failText);
                    return;
                }
                else if (((Target)mission.criticals[i].GetComponent(typeof(Target))).isDead)
                {
                    GameCam.target = mission.criticals[i].transform;
                    GameCam.ThirdCam.z = mission.criticals[i].deathCamZ;
                    if (mission.failText == string.Empty) MissionFail(gameText.tarrDynamic[3]);
                    else MissionFail(mission.failText);
                    return;
                }
            }

            if (objectives[obj_index].type == 0)
            {

                // A bombR waypoint is kept 1200 units from initTrans, on the horizontal line
                // toward the player. A player due east of initTrans puts it 1200 units east.
                if (objectives[obj_index].waypoint.tag == "bombR" && objectives[obj_index].initTrans != null)
                {
                    Vector3 awayDir = player.transform.position - objectives[obj_index].initTrans.position;
                    awayDir.y = 0;
                    awayDir.Normalize();
                    objectives[obj_index].waypoint.position = objectives[obj_index].initTrans.position + awayDir * 1200;

                }

                // The distance runs from the first listed enemy to the waypoint when the objective
                // has enemies, otherwise from the player. It is shown in kilometres at the 0.001
                // scale, so 12345 units reads 12.3.
                if (objectives[obj_index].enemy.Length > 0) dir = objectives[obj_index].enemy[0].position - objectives[obj_index].waypoint.position;
                else dir = player.transform.position - objectives[obj_index].waypoint.position;
                

                float distance = 0.001f * dir.magnitude;
                textInfo[3].text = "<color=#FFFFFFC0>" + distance.ToString("#,##0.0") + " 千米</color>";

                // WP and bombR markers turn to face the camera.
                if (objectives[obj_index].waypoint.tag == "WP" || objectives[obj_index].waypoint.tag == "bombR" )
                    objectives[obj_index].waypoint.LookAt(GameCam.transform, Vector3.up);

                // Inside the radius the marker is hidden, bossState is cleared and the next
                // objective starts.
                if (dir.magnitude < objectives[obj_index].radius )
                {
                    if(objectives[obj_index].waypoint.tag == "WP" || objectives[obj_index].waypoint.tag == "bombR" ) objectives[obj_index].waypoint.gameObject.SetActive(false);

                    bossState = 0;
                    obj_index++; ObjInit(obj_index);
                }

            }
            else if (objectives[obj_index].type == (int)ObjectiveType.enemy)
            {
                // Null or dead entries count as gone. The objective completes once the living
                // count drops to gearState or below, so 6 enemies with gearState 2 advance when 2
                // remain.
                int enemiesAlive = 0;
                for (i = 0; i < objectives[obj_index].enemy.Length; i++)
                {
                    if (objectives[obj_index].enemy[i] != null && !((Target)objectives[obj_index].enemy[i].GetComponent(typeof(Target))).isDead) enemiesAlive++;
                }

                // The count goes into slot 3 when slot 1 holds the timer, and into slot 1
                // otherwise.
                if (objectives[obj_index].timeLimit > 0) textInfo[3].text = "<color=#FF0000C0>" + enemiesAlive + "/" + objectives[obj_index].enemy.Length + "</color>";
                else textInfo[1].text = "<color=#FF0000C0>" + enemiesAlive + "/" + objectives[obj_index].enemy.Length + "</color>";

                if (enemiesAlive <= objectives[obj_index].gearState)
                {
                    obj_index++; ObjInit(obj_index);
                }

            }
            else if (objectives[obj_index].type == 2)
            {
                // Defend objective. It fails when living friendlies drop below gearState, using
                // msgs[1] when present, and completes when every enemy is gone or dead.
                int friendliesAlive = 0;
                for (i = 0; i < objectives[obj_index].friendly.Length; i++)
                {
                    if (objectives[obj_index].friendly[i] != null && !((Target)objectives[obj_index].friendly[i].GetComponent(typeof(Target))).isDead) friendliesAlive++;
                }
                if (friendliesAlive < objectives[obj_index].gearState)
                {
                    if (objectives[obj_index].msgs.Length > 1) MissionFail(objectives[obj_index].msgs[1]);
                    else MissionFail(gameText.tarrDynamic[3]);
                    return;
                }
                int enemiesAlive = 0;
                for (i = 0; i < objectives[obj_index].enemy.Length; i++)
                {
                    if (objectives[obj_index].enemy[i] != null && !((Target)objectives[obj_index].enemy[i].GetComponent(typeof(Target))).isDead) enemiesAlive++;
                }

                textInfo[1].text = "<color=#00FF00C0>" + friendliesAlive + "/" + objectives[obj_index].friendly.Length + "</color>";
                textInfo[3].text = "<color=#FF0000C0>" + enemiesAlive + "/" + objectives[obj_index].enemy.Length + "</color>";

                if (enemiesAlive == 0)
                {
                    obj_index++; ObjInit(obj_index);
                }
            }
            else if (objectives[obj_index].type == 11)//boss battle state 1-fighting  2-wait for the reinforcement flyin
            {
                // Boss objective. In bossState 1 it advances and clears bossState when all enemies
                // are gone or dead. In bossState 2 it advances when all friendlies are.
                if (bossState == 1)
                {
                    int allDead = 1;
                    for (i = 0; i < objectives[obj_index].enemy.Length; i++)
                    {
                        if (objectives[obj_index].enemy[i] != null && !((Target)objectives[obj_index].enemy[i].GetComponent(typeof(Target))).isDead) { allDead = 0; break; }
                    }
                    if (allDead == 1) { bossState = 0; obj_index++; ObjInit(obj_index); }
                }
                else if (bossState == 2)
                {
                    int allDead = 1;
                    for (i = 0; i < objectives[obj_index].friendly.Length; i++)
                    {
                        if (objectives[obj_index].friendly[i] != null && !((Target)objectives[obj_index].friendly[i].GetComponent(typeof(Target))).isDead) { allDead = 0; break; }
                    }
                    if (allDead == 1) { obj_index++; ObjInit(obj_index); }
                }

            }
            else if (objectives[obj_index].type == 3)//Cinematic camera
            {
                // The cinematic ends on the step where msgCountdown goes from 2 to 1. The camera
                // returns to the player, the controls reappear and the letterbox bars hide.
                if (msgCountdown == 1)
                {
                    GameCam.CameraMode = 0;
                    GameCam.target = player.transform;
                    GameCam.CamSet = false;
                    if (isReplay == 0) canvasControl.gameObject.SetActive(true);
                    else canvasReplay.gameObject.SetActive(true);
                    ui_letterH.gameObject.SetActive(false);
                    ui_letterL.gameObject.SetActive(false);
                    // If the cinematic hid the player (gearState 1 or 2), the player comes back
                    // flying forward at knots / 1.94 units per second, so 194 knots gives 100. All
                    // gun inputs are released, and the gear is set from the player's own
                    // gearState.
                    if (objectives[obj_index].gearState == 1 || objectives[obj_index].gearState == 2)
                    {
                        player.gameObject.SetActive(true);
                        player.GetComponent<Rigidbody>().velocity = (1f / 1.94f)*player.knots * player.transform.forward;
                        player.EAudio.Play();
                        player.gunOn = false; player.gunOnTouch = false; player.gunOnPC = false;//Added for mobile version
                        if (player.gearState == 1 || player.gearState == -1) player.SetGearUp();
                        else player.SetGearDown();
                    }
                    obj_index++; ObjInit(obj_index);
                }
            }
            else if (objectives[obj_index].type == 13)//Cinematic camera
            {
                // Ends like type 3, and also restores the player's third-person offset and resets
                // the target-camera counter.
                if (msgCountdown == 1)
                {
                    GameCam.CameraMode = 0;
                    GameCam.target = player.transform;
                    GameCam.ThirdCam = player.ThirdCam;
                    GameCam.CamSet = false;
                    GameCam.TargetCamCount = 0;
                    if (isReplay == 0) canvasControl.gameObject.SetActive(true);
                    else canvasReplay.gameObject.SetActive(true);
                    ui_letterH .gameObject.SetActive(false);
                    ui_letterL.gameObject.SetActive(false);
                    obj_index++; ObjInit(obj_index);
                }
            }
            else if (objectives[obj_index].type == 4)//dialog
            {
                // Each time the countdown reaches 1, the next line of msgs is shown and the
                // countdown restarts. An empty line hides the box for its turn. After the last
                // line, the box hides and the objective advances. Three lines therefore take four
                // countdowns.
                if (msgCountdown == 1)
                {
                    if (msg_i >= objectives[obj_index].msgs.Length)
                    {
                        ui_msgbox.gameObject.SetActive(false);
                        obj_index++; ObjInit(obj_index);
                    }
                    else
                    {
                        // The literal two-character sequence backslash-n in the data becomes a
                        // real line break.
                        ui_msg.text = objectives[obj_index].msgs[msg_i].Replace("\\n", "\n");
                        if (objectives[obj_index].msgs[msg_i] != string.Empty)
                        {
                            if (isReplay == 0)
                            {
                                ui_msgbox.gameObject.SetActive(true);
                                sndDialog.Play();
                            }
                        }
                        else ui_msgbox.gameObject.SetActive(false);
                        msgCountdown = objectives[obj_index].countdown;
                        msgCountUp = 1;
                        msg_i++;
                    }
                }
            }
            else if (objectives[obj_index].type == 5)//delay
            {
                // Advances once the countdown reaches 0.
                if (msgCountdown == 0)
                {
                    obj_index++; ObjInit(obj_index);
                }
            }
            else if (objectives[obj_index].type == 6)//survival loop
            {
                // Survival combat. When every spawned enemy is gone or dead, the wave counter
                // rises and the loop steps back one objective. That previous objective must be the
                // type 7 countdown, which spawns the next wave.
                int all_death = 1;
                for (i = 0; i < objectives[obj_index].enemy.Length; i++)
                {
                    if (objectives[obj_index].enemy[i] != null && !((Target)objectives[obj_index].enemy[i].GetComponent(typeof(Target))).isDead)
                    {
                        all_death = 0; break;
                    }
                }
                if (all_death == 1)
                {
                    wave++;
                    // For example, 10 waves with waveRepeat 3 give s = 7, so waves 10, 11, 12 and
                    // 13 use entries 7, 8, 9 and 7.
                    if (wave < survivalWaves.Length) waveClamp = wave;
                    else
                    {
                        int s = survivalWaves.Length - mission.waveRepeat;
                        waveClamp = (wave - s) % mission.waveRepeat + s;
                    }
                    obj_index--; ObjInit(obj_index);

                }
            }
            else if (objectives[obj_index].type == 7)//ali survival count down to next wave
            {
                // Announces the next wave at 120, 90, 60 and 30 steps left, each time with a
                // different trailing text. At 0 the combat loop objective starts.
                if (msgCountdown == 120) ui_msg.text = gameText.tarrDynamic[4] + (wave + 1) + gameText.tarrDynamic[6];
                else if (msgCountdown == 90) ui_msg.text = gameText.tarrDynamic[4] + (wave + 1) + gameText.tarrDynamic[7];
                else if (msgCountdown == 60) ui_msg.text = gameText.tarrDynamic[4] + (wave + 1) + gameText.tarrDynamic[8];
                else if (msgCountdown == 30) ui_msg.text = gameText.tarrDynamic[4] + (wave + 1) + gameText.tarrDynamic[9];
                else if (msgCountdown == 0)
                {
                    obj_index++; ObjInit(obj_index);
                }
            }
            else if (objectives[obj_index].type == 8)//Mission complete
            {

            }
            else if (objectives[obj_index].type == 9)//delay with AI
            {
                if (msgCountdown == 0)
                {
                    obj_index++; ObjInit(obj_index);
                }
            }
            else if (objectives[obj_index].type == 10)//Land at assinged waypoint
            {
                // Landing needs the player within the waypoint radius and slower than 1 knot.
                dir = player.transform.position - objectives[obj_index].waypoint.position;
                float distance = 0.001f * dir.magnitude;
                textInfo[3].text = "<color=#FFFFFFC0>" + distance.ToString("#,##0.0") + " 千米</color>";
                if (dir.magnitude < objectives[obj_index].radius && player.knots<1)
                {
                    obj_index++; ObjInit(obj_index);
                }

            }
            else if (objectives[obj_index].type == 20)//Display missing objectives dialog
            {
                // In live play the listed enemies are deactivated when the countdown ends; in a
                // replay they stay as they are.
                if (msgCountdown == 0)
                {
                    if (isReplay == 0)
                    {
                        for (i = 0; i < objectives[obj_index].enemy.Length; i++)
                        {
                            objectives[obj_index].enemy[i].gameObject.SetActive(false);
                        }
                    }
                    obj_index++; ObjInit(obj_index);
                }
            }
            else if (objectives[obj_index].type == (int)ObjectiveType.launch)//Objective dummy for interface
            {
                // Advances once the countdown reaches 0.
                if (msgCountdown == 0)
                {
                    obj_index++; ObjInit(obj_index);
                }
            }
            else if (objectives[obj_index].type == 101)//Mission complete timer
            {

            }
        }
        else if (gameState == 3)//The chase cam to view the default camera
        {
            // Counts resultCount down, and at 1 shows the result panel with the dialog sound, 89
            // steps after completion sets it to 90.
            if (resultCount > 0)
            {
                if (resultCount == 1)
                {
                    ui_result.gameObject.SetActive(true);
                    sndDialog.Play();
                }
                resultCount--;
            }
        }
        else if (gameState == 4)//Mission stop
        {

        }
        else if (gameState == 5)//Menuing
        {


            
        }

        // Reached only when no fail check returned earlier in the step.
        frame_i++;

    }

    //Basic Methods

    //From old mobile versions
    public virtual void MissionFailOut()
    {
        MissionFail(gameText.tarrDynamic[35]);
    }

    /// <summary>
    /// Ends the run in failure. Objective 0's start transform is moved to the player, at least 1000
    /// high, with its z scale set to 100. The fuel timer is refreshed and the state set to 4.
    /// Survival gets its reward and results canvas, other modes the death canvas. The cinematic
    /// camera and fail music start, and in live play the statistics are saved.
    /// </summary>
    public virtual void MissionFail(string msg)
    {
        objectives[0].initTrans.position = player.transform.position;
        if (objectives[0].initTrans.position.y < 1000) objectives[0].initTrans.position = new Vector3(objectives[0].initTrans.position.x, 1000, objectives[0].initTrans.position.z);
        objectives[0].initTrans.localScale = new Vector3(objectives[0].initTrans.localScale.x, objectives[0].initTrans.localScale.y, 100);
        UpdateTime();

        gameState = 4;
        gameEndTime = Time.fixedTime - gameStartTime;
        ui_reason.text = msg;
        canvasControl.gameObject.SetActive(false);
        canvasReplay.gameObject.SetActive(false);
        long reward = 0;
        if (gameMode == 10)
        {
            // planeKills to the power 1.3, truncated, times 400 and capped at 128000. 10 kills
            // give 19 × 400 = 7600, and 85 kills or more reach the cap.
            reward = (long)Mathf.Pow(planeKills, 1.3f);
            reward = (long)Mathf.Clamp(reward * 400, 0, 128000);
            canvasSurvival.gameObject.SetActive(true);
            // DisplayTime gives minutes and seconds, shown here after a "00:" prefix.
            textSuvivalTime.text = "00:" + DisplayTime(gameEndTime);
            textSuvivalWaves.text = wave.ToString("#,##0");
            textSuvivalKills.text = planeKills.ToString("#,##0");
            textSuvivalReward.text = reward.ToString("#,##0");

        }
        else 
        {
            canvasDead.gameObject.SetActive(true);
            // Mode 20 shows the death canvas without the fail text.
            if (gameMode == 20)  textFail.gameObject.SetActive(false);
            else textFail.gameObject.SetActive(true);
        }

        panelTop.gameObject.SetActive(true);
        ui_msgbox.gameObject.SetActive(false);
        GameCam.CameraMode = 1; //All cinematic camera
        GameCam.CineCamMode = 2;
        GameCam.CamSet = false;

        BGM.volume = 0.75f;
        BGM.loop = false;
        BGM.clip = C[1];
        BGM.Play();

        // Replays leave the save untouched.
        if (isReplay == 0)
        {
            GameData.gameSave.totalPlayTime += gameEndTime;
            // Only campaign modes count fails. Survival adds its reward to funds and updates best
            // and total waves and kills.
            if (gameMode < 10) GameData.gameSave.missionFails++;
            if (gameMode == 10)
            {
                GameData.gameSave.funds += reward;
                GameData.gameSave.totalFundsEarned += reward;
                if (wave > GameData.gameSave.maxSurvivalWaves) GameData.gameSave.maxSurvivalWaves = wave;
                if (planeKills > GameData.gameSave.maxSurvivalKills) GameData.gameSave.maxSurvivalKills = planeKills;
                GameData.gameSave.totalSurvivalWaves += wave;
                GameData.gameSave.totalSurvivalKills += planeKills;

            }

            // Deaths are counted only when the player is dead, not for time-outs or lost critical
            // targets.
            if (player.isDead) GameData.gameSave.totalDeath++;

            GameData.SaveGame();
        }
    }

    /// <summary>
    /// Refreshes the speed, altitude and health-bar gauges; OnGUI can run more than once per frame.
    /// The health bar scales to blood / fullblood, so 45 of 60 gives 0.75.
    /// </summary>
    public virtual void OnGUI()//This is only for mobile version
    {
        ui_speed.text = player.knots.ToString();
        ui_alt.text = player.feet.ToString();
        float hudbar = 1.0f * player.blood / player.fullblood;

        ui_blood.localScale = new Vector3(hudbar, ui_blood.localScale.y, ui_blood.localScale.z);


        // The stall warning turns on above height 4 below 60 knots, and off below height 4 or
        // above 70 knots. Between 60 and 70 knots it keeps its previous state, so it does not
        // flicker around one threshold.
        if (player.height > 4 && player.knots < 60 && !ui_stall.gameObject.activeSelf) ui_stall.gameObject.SetActive(true);
        else if ((player.height < 4 || player.knots > 70) && ui_stall.gameObject.activeSelf) ui_stall.gameObject.SetActive(false);

    }

    /// <summary>
    /// Cycles GameCam.UICamMode: live play goes 0, 1, 0 and replays go 0, 1, 2, 3, 0. The crosshair
    /// image is enabled in mode 1, and in mode 0 during live play, and disabled in every other
    /// case.
    /// </summary>
    public virtual void UICamera()//Turn off the HUD
    {
        GameCam.CamSet = false;
        GameCam.UICamMode++;
        if (isReplay == 0 && GameCam.UICamMode == 2) GameCam.UICamMode = 0;
        else if (isReplay != 0 && GameCam.UICamMode == 4) GameCam.UICamMode = 0;
        if (GameCam.UICamMode == 1)
        {
            ((Image)GUI_cross.GetComponent(typeof(Image))).enabled = true;
        }
        else if (isReplay == 0 && GameCam.UICamMode == 0)
        {
            ((Image)GUI_cross.GetComponent(typeof(Image))).enabled = true;
        }
        else ((Image)GUI_cross.GetComponent(typeof(Image))).enabled = false;

    }

    public virtual void UIThrottle(float throttle)//This is only for mobile version
    {

       

    }

    /// <summary>
    /// Cycles the secondary weapon 0, 1, 2, 3, 4, 0 and refreshes the icon, buttons and ammo text
    /// by the same rule as Awake. The gun and bomb buttons are first re-enabled, then hidden again
    /// where the rule says.
    /// </summary>
    public virtual void UISwitch()//This is only for mobile version
    {

        if (player.sec_weapon == 4) player.sec_weapon = 0;
        else player.sec_weapon++;       
        ((Image)ui_bomb.GetComponent(typeof(Image))).sprite = ui_icon[player.sec_weapon];
        ui_gun.gameObject.SetActive(true);
        ui_bomb.gameObject.SetActive(true);
        if (player.sec_weapon == 0 || player.sec_weapon == 4)
        {
            ui_weapon.text = string.Empty;
            ui_bomb.gameObject.SetActive(false);
            if (player.sec_weapon == 4) ui_gun.gameObject.SetActive(false);
        }
        else
        {
            if (player.sec_weapon == 1) ui_weapon.text = player.rocketAmmo.ToString();
            else ui_weapon.text = "1";
        }

        //special for guiding missile
        if (objectives[obj_index].enemy.Length > 0)
        {
            // Re-checks the mark for the new weapon by the same rule ObjInit uses.
            if (player.sec_weapon == 3 &&  isReplay==0 && objectives[obj_index].enemy[0] != null && objectives[obj_index].enemy[0].tag != "AirR" && (objectives[obj_index].type == (int)ObjectiveType.enemy  ||objectives[obj_index].type ==11))
            {
                mark.gameObject.SetActive(true);
            }
            else mark.gameObject.SetActive(false);

        }
        else mark.gameObject.SetActive(false);

    }

    public virtual void UIGunDown()//This is only for mobile version
    {

    
        // Held while the button is down; UIGunUp releases it.
        player.gunOnTouch = true;

    }

    public virtual void UIGunUp()//This is only for mobile version
    {

        player.gunOnTouch = false;

    }

    public virtual void UIBomb()//This is only for mobile version
    {

        // Sets a flag on the player for Airplane to act on; UIGear does the same for the gear.
        player.bombdrop = true;

    }

    public virtual void UIGear()//This is only for mobile version
    {

        player.gearMove = true;

    }

    /// <summary>
    /// Stores the accelerometer's current y and z as the neutral tilt. They are saved under the
    /// CalibX and CalibY keys that Awake reads, passed to the player, and the game resumes.
    /// </summary>
    public virtual void UICalibrate()//This is only for mobile version
    {

        calibrate.x = Input.acceleration.y;
        calibrate.y = Input.acceleration.z;
        PlayerPrefs.SetFloat("CalibX", calibrate.x);
        PlayerPrefs.SetFloat("CalibY", calibrate.y);
        player.calibrate = calibrate;
        ResumeGame();

    }

    /// <summary>
    /// Leaves to the menu scene. It clears the replay flag, covers the screen and shows an
    /// interstitial. It picks the menu page by mode (campaign 10, survival 2, mode 20 3), adds
    /// distance to the totals in live play, saves, reports achievements and loads scene 1.
    /// </summary>
    public virtual void UIFinish()//retry /next mission
    {

        PlayerPrefs.SetInt("Replay", 0);


        fadeImage.color = new Color(fadeImage.color.r, fadeImage.color.g, fadeImage.color.b, 1f);
        fadeImage.gameObject.SetActive(true);

        if (jsInterface) jsInterface.jsHideBanner();
        if (jsInterface) jsInterface.jsShowInterstitial();

        if (gameMode < 10) PlayerPrefs.SetInt("MenuID", 10);
        else if (gameMode == 10) PlayerPrefs.SetInt("MenuID", 2);
        else if (gameMode == 20) PlayerPrefs.SetInt("MenuID", 3);

        // Distance is credited only in live play and then reset, so later calls add nothing twice.
        if (isReplay == 0) GameData.gameSave.totalDistance += distance / 30000;
        distance = 0;
        GameData.SaveGame();

        AchievementLeaderboard();

        SceneManager.LoadScene(1);
        return;

    }

    /// <summary>
    /// In live play it stores the replay first. It then sets the Replay flag and reloads scene 2,
    /// so the next Awake reads the flag and Start shows the replay canvas.
    /// </summary>
    public virtual void UIReplay()//This is only for mobile version
    {

        if (isReplay == 0) player.SaveReplay();
        PlayerPrefs.SetInt("Replay", 1);


        fadeImage.color = new Color(fadeImage.color.r, fadeImage.color.g, fadeImage.color.b, 1f);
        fadeImage.gameObject.SetActive(true);

        if (jsInterface) jsInterface.jsHideBanner();
        if (jsInterface) jsInterface.jsShowInterstitial();

        if (isReplay == 0) GameData.gameSave.totalDistance += distance / 30000;
        distance = 0;
        GameData.SaveGame();

        AchievementLeaderboard();

        SceneManager.LoadScene(2);
        return;

    }


    /// <summary>
    /// Restarts only if the fuel covers fuelcost. It deducts the fuel, credits distance, saves and
    /// reloads scene 2 in live mode. Otherwise it opens the fuel dialog: UpdateTime refreshes the
    /// timer and count, and DialogButton(4) picks the buttons.
    /// </summary>
    public virtual void UIRetry()//This is only for mobile version
    {

        if (GameData.gameSave.fuel>=fuelcost)
        {
            GameData.gameSave.fuel -= fuelcost;

            if (isReplay == 0) GameData.gameSave.totalDistance += distance/30000;
            distance = 0;
            GameData.SaveGame();


            Time.timeScale = 1;
            PlayerPrefs.SetInt("Replay", 0);


            fadeImage.color = new Color(fadeImage.color.r, fadeImage.color.g, fadeImage.color.b, 1f);
            fadeImage.gameObject.SetActive(true);

            if (jsInterface) jsInterface.jsHideBanner();
            if (jsInterface) jsInterface.jsShowInterstitial();

            AchievementLeaderboard();

            SceneManager.LoadScene(2);
            return;

        }
        else
        {
            dialogTitle.text= gameText.tarrDynamic[10];
            // Builds the message from two text pieces around the cost.
            dialogDesc.text = gameText.tarrDynamic[11] + fuelcost.ToString("#,##0") + gameText.tarrDynamic[12];
            if (jsInterface) jsInterface.jsHideBanner();
            UpdateTime();
            dialog.gameObject.SetActive(true);
            panelTop.gameObject.SetActive(true);
            DialogButton(4);
        }

    }

    /// <summary>
    /// Hides all three buttons, then shows a subset. Dial 4 shows the full-fuel button when fuel is
    /// at maximum, otherwise the refill button with the timer. Dial 6 shows only OK, and any other
    /// value leaves all three hidden.
    /// </summary>
    public virtual void DialogButton(int dial)
    {
        buttonDialFuel.gameObject.SetActive(false);
        buttonDialFuelFull.gameObject.SetActive(false);
        buttonDialOK.gameObject.SetActive(false);



        if (dial == 4)
        {
            if (jsInterface) jsInterface.jsHideBanner();
            if (GameData.gameSave.fuel == GameData.maxFuel)
            {
                dialogDesc.text = gameText.tarrDynamic[14];
                textTime.gameObject.SetActive(false);
                buttonDialFuelFull.gameObject.SetActive(true);
            }
            else
            {
                textTime.gameObject.SetActive(true);
                buttonDialFuel.gameObject.SetActive(true);
            }
        }
        else if (dial == 6) { buttonDialOK.gameObject.SetActive(true); }
    }

    /// <summary>
    /// Rebuilds the markers for the current objective's targets. It destroys the old markers,
    /// allocates new arrays, and for each non-null target puts a marker under canvasControl and a
    /// blip under the radar, coloured by tag. Null entries leave null slots, which UpdateHUD and
    /// UpdateRadar skip.
    /// </summary>
    public virtual void InitHUD()
    {
        //Delete all target symbols first
        for (int i = 0; i < hud_targets.Length; i++)
        {
            // radar_targets must be at least as long as hud_targets, which holds when both came
            // from the previous call.
            if (hud_targets[i] != null) Destroy(hud_targets[i].gameObject);
            if (radar_targets[i] != null) Destroy(radar_targets[i].gameObject);
        }

        // All three arrays take the target count, so Update can walk them with one index.
        targets = new Transform[objectives[obj_index].targets.Length];
        hud_targets = new Transform[objectives[obj_index].targets.Length];
        radar_targets = new Transform[objectives[obj_index].targets.Length];

        for (int i = 0; i < objectives[obj_index].targets.Length; i++)//Intstantiate new target symbols
        {
            if (objectives[obj_index].targets[i] == null) continue;

            targets[i] = objectives[obj_index].targets[i];
            // In the marker prefab, children 0 and 1 form the health bar that UpdateHUD scales,
            // and child 2 is the lead symbol. The lead symbol is destroyed for any target not
            // tagged AirR.
            hud_targets[i] = Instantiate(hud_target_pb);
            hud_targets[i].SetParent(canvasControl, false);
            radar_targets[i] = Instantiate(radar_target_pb);
            radar_targets[i].SetParent(radar, false);

            //Obtain target info
            if (targets[i].tag != "AirR") Destroy(hud_targets[i].transform.GetChild(2).gameObject); //Lead Symbol


             // An R suffix is coloured red and a G suffix green; W, WP and Land are yellow or
             // green as set here. WP, Land and bombR markers also hide the health bar. A tag not
             // listed keeps the prefab's colours and sprite.
             if (targets[i].tag == "WP")
            {
                ((Image)hud_targets[i].GetComponent(typeof(Image))).color=Color.yellow;
                hud_targets[i].transform.GetChild(0).gameObject.SetActive(false);
                hud_targets[i].transform.GetChild(1).gameObject.SetActive(false);
                ((Image)radar_targets[i].GetComponent(typeof(Image))).color = Color.yellow;
                ((Image)radar_targets[i].GetComponent(typeof(Image))).sprite = radar_sprites[0];
            }
            else if (targets[i].tag == "Land")
            {
                ((Image)hud_targets[i].GetComponent(typeof(Image))).color = new Color(0.25f, 1f, 0.25f, 0.66f);
                hud_targets[i].transform.GetChild(0).gameObject.SetActive(false);
                hud_targets[i].transform.GetChild(1).gameObject.SetActive(false);
                ((Image)radar_targets[i].GetComponent(typeof(Image))).color = new Color(0f, 1f, 0f, 1f);
                ((Image)radar_targets[i].GetComponent(typeof(Image))).sprite = radar_sprites[1];
            }
            else if (targets[i].tag == "AirR")
            {
                ((Image)hud_targets[i].GetComponent(typeof(Image))).color = new Color(1f, 0.25f, 0.25f, 0.66f);
                ((Image)hud_targets[i].transform.GetChild(1).GetComponent(typeof(Image))).color = new Color(1f, 0.25f, 0.25f, 0.66f);
                ((Image)hud_targets[i].transform.GetChild(2).GetComponent(typeof(Image))).color = new Color(1f, 0.25f, 0.25f, 0.66f);

                ((Image)radar_targets[i].GetComponent(typeof(Image))).color = new Color(1f, 0f, 0f, 1f);
                ((Image)radar_targets[i].GetComponent(typeof(Image))).sprite = radar_sprites[2];
            }
            else if (targets[i].tag == "ShipR")
            {
                ((Image)hud_targets[i].GetComponent(typeof(Image))).color = new Color(1f, 0.25f, 0.25f, 0.66f);
                ((Image)hud_targets[i].transform.GetChild(1).GetComponent(typeof(Image))).color = new Color(1f, 0.25f, 0.25f, 0.66f);

                ((Image)radar_targets[i].GetComponent(typeof(Image))).color = new Color(1f, 0f, 0f, 1f);
                ((Image)radar_targets[i].GetComponent(typeof(Image))).sprite = radar_sprites[3];
            }
            else if (targets[i].tag == "DotR")
            {
                ((Image)hud_targets[i].GetComponent(typeof(Image))).color = new Color(1f, 0.25f, 0.25f, 0.66f);
                ((Image)hud_targets[i].transform.GetChild(1).GetComponent(typeof(Image))).color = new Color(1f, 0.25f, 0.25f, 0.66f);

                ((Image)radar_targets[i].GetComponent(typeof(Image))).color = new Color(1f, 0f, 0f, 1f);
                ((Image)radar_targets[i].GetComponent(typeof(Image))).sprite = radar_sprites[4];
            }

            else if (targets[i].tag == "AirG")
            {
                ((Image)hud_targets[i].GetComponent(typeof(Image))).color = new Color(0.25f, 1f, 0.25f, 0.66f);
                ((Image)hud_targets[i].transform.GetChild(1).GetComponent(typeof(Image))).color = new Color(0.25f, 1f, 0.25f, 0.66f);


                ((Image)radar_targets[i].GetComponent(typeof(Image))).color = new Color(0f, 1f, 0f, 1f);
                ((Image)radar_targets[i].GetComponent(typeof(Image))).sprite = radar_sprites[2];
            }
            else if (targets[i].tag == "ShipG")
            {
                ((Image)hud_targets[i].GetComponent(typeof(Image))).color = new Color(0.25f, 1f, 0.25f, 0.66f);
                ((Image)hud_targets[i].transform.GetChild(1).GetComponent(typeof(Image))).color = new Color(0.25f, 1f, 0.25f, 0.66f);

                ((Image)radar_targets[i].GetComponent(typeof(Image))).color = new Color(0f, 1f, 0f, 1f);
                ((Image)radar_targets[i].GetComponent(typeof(Image))).sprite = radar_sprites[3];
            }
            else if (targets[i].tag == "DotG")
            {
                ((Image)hud_targets[i].GetComponent(typeof(Image))).color = new Color(0.25f, 1f, 0.25f, 0.66f);
                ((Image)hud_targets[i].transform.GetChild(1).GetComponent(typeof(Image))).color = new Color(0.25f, 1f, 0.25f, 0.66f);

                ((Image)radar_targets[i].GetComponent(typeof(Image))).color = new Color(0f, 1f, 0f, 1f);
                ((Image)radar_targets[i].GetComponent(typeof(Image))).sprite = radar_sprites[4];
            }
            else if (targets[i].tag == "bombR")
            {
                ((Image)hud_targets[i].GetComponent(typeof(Image))).color = new Color(1f, 0f, 0f, 0.66f);
                hud_targets[i].transform.GetChild(0).gameObject.SetActive(false);
                hud_targets[i].transform.GetChild(1).gameObject.SetActive(false);
                ((Image)radar_targets[i].GetComponent(typeof(Image))).color = new Color(1f, 0f, 0f, 1f);
                ((Image)radar_targets[i].GetComponent(typeof(Image))).sprite = radar_sprites[0];
            }

            else if (targets[i].tag == "ShipW")
            {
                ((Image)hud_targets[i].GetComponent(typeof(Image))).color = Color.yellow;
                ((Image)hud_targets[i].transform.GetChild(1).GetComponent(typeof(Image))).color = Color.yellow;

                ((Image)radar_targets[i].GetComponent(typeof(Image))).color = Color.yellow;
                ((Image)radar_targets[i].GetComponent(typeof(Image))).sprite = radar_sprites[3];
            }
            else if (targets[i].tag == "DotW")
            {
                ((Image)hud_targets[i].GetComponent(typeof(Image))).color = Color.yellow;
                ((Image)hud_targets[i].transform.GetChild(1).GetComponent(typeof(Image))).color = Color.yellow;

                ((Image)radar_targets[i].GetComponent(typeof(Image))).color = Color.yellow;
                ((Image)radar_targets[i].GetComponent(typeof(Image))).sprite = radar_sprites[4];
            }


        }
    }

    /// <summary>
    /// Starts objective index. It sets up the timer and HUD labels, shows its text, and sets the
    /// mark. It then runs type-specific setup: activating or spawning objects, moving the camera,
    /// placing the player or finishing the mission. Finally it rebuilds the HUD markers. The fields
    /// objectives reuse (gearState, radius, initVel) mean different things per type.
    /// </summary>
    public virtual void ObjInit(int index)//Initialize the objectives
    {


        // A timeLimit of -1 copies the previous objective's limit and keeps objectiveStartTime, so
        // one timer spans both. Any other value restarts the timer. Objective 0 cannot use -1
        // because it has no previous entry.
        if (objectives[index].timeLimit == -1) objectives[index].timeLimit = objectives[index - 1].timeLimit;
        else objectiveStartTime = Time.fixedTime;

        if (objectives[index].timeLimit > 0)
        {
            textInfo[0].text = gameText.tarrDynamic[16];
            textInfo[2].text = string.Empty;
        }
        else if (gameMode == 10)
        {
            textInfo[0].text = gameText.tarrDynamic[17];
            textInfo[2].text = gameText.tarrDynamic[18];
        }
        else if (gameMode == 20)
        {
            textInfo[0].text = gameText.tarrDynamic[19];
            textInfo[2].text = string.Empty;
        }
        else
        {
            textInfo[0].text = string.Empty;
            textInfo[2].text = string.Empty;
        }

        msgCountdown = objectives[index].countdown;
        msgCountUp = 1;

        // Cinematic text goes to the cinema caption. Any other non-empty text opens the message
        // box, with sound in live play only.
        if (objectives[index].type == 3) ui_msgCine.text = objectives[index].texts.Replace("\\n", "\n");
        else if (objectives[index].texts != string.Empty)
        {
            ui_msg.text = objectives[index].texts.Replace("\\n", "\n");
            if (isReplay == 0)
            {
                ui_msgbox.gameObject.SetActive(true);
                sndDialog.Play();
            }
        }

        // The mark shows only for weapon 3 in live play, when the first enemy of an enemy or boss
        // objective is not tagged AirR.
        if (objectives[index].enemy.Length > 0 && objectives[index].enemy[0] != null)
        {
            if (player.sec_weapon == 3 && isReplay == 0 && objectives[index].enemy[0].tag != "AirR" && (objectives[index].type==(int)ObjectiveType.enemy || objectives[index].type == 11))
            {
                mark.gameObject.SetActive(true);
            }
            else mark.gameObject.SetActive(false);

        }
        else mark.gameObject.SetActive(false);

        if (objectives[index].type == 0)
        {
            textInfo[2].text = gameText.tarrDynamic[20];
            // A nonzero initVel.y marks an altitude ceiling, which FixedUpdate enforces.
            if (objectives[index].initVel.y != 0) textInfo[0].text = gameText.tarrDynamic[21];
            if (objectives[index].msgs.Length > 0) textObjective.text = objectives[index].msgs[0];
            else textObjective.text = gameText.tarrDynamic[24];
            objectives[index].waypoint.gameObject.SetActive(true);
            // A waypoint with gearState 1 arms bossState 1 for a following boss objective.
            if (objectives[index].gearState == 1) bossState = 1;

        }
        else if (objectives[index].type == (int)ObjectiveType.enemy)
        {
            if (objectives[index].timeLimit > 0) textInfo[2].text = gameText.tarrDynamic[22];
            else textInfo[0].text = gameText.tarrDynamic[22];
            if (objectives[index].msgs.Length > 0) textObjective.text = objectives[index].msgs[0];
            else textObjective.text = gameText.tarrDynamic[25];
            //Activate objects
            for (i = 0; i < objectives[index].enemy.Length; i++)
            {
                // Only inactive enemies are touched. Ones with an Airplane get InitSpec before
                // activation, and others are just activated.
                if (objectives[index].enemy[i] != null && !objectives[index].enemy[i].gameObject.activeSelf)
                {
                    if (((Airplane)objectives[index].enemy[i].GetComponent(typeof(Airplane))) != null)
                    {

                        Airplane ep = ((Airplane)objectives[index].enemy[i].GetComponent(typeof(Airplane)));
                        ep.InitSpec();
                        objectives[index].enemy[i].gameObject.SetActive(true);

                    }
                    else objectives[index].enemy[i].gameObject.SetActive(true);
                }
            }
            for (i = 0; i < objectives[index].friendly.Length; i++)
            { 
                // Each friendly needs an Airplane component. One without an enemy is given the
                // player's transform as enemy, and all are set to ChaseB.
                if ( ((Airplane)(objectives[index].friendly[i].GetComponent(typeof(Airplane)))).enemy == null)  ((Airplane)(objectives[index].friendly[i].GetComponent(typeof(Airplane)))).enemy = player.transform;
                ((Airplane)(objectives[index].friendly[i].GetComponent(typeof(Airplane)))).ai_state = (int)AIstate.ChaseB;   
            }

            for (i = 0; i < objectives[index].targets.Length; i++)
            {
                if (objectives[index].targets[i] != null) objectives[index].targets[i].gameObject.SetActive(true);
            }
        }
        else if (objectives[index].type == 2)
        {
            // Unlike the enemy objective, enemies here are activated even if already active, and
            // every entry must be non-null.
            textInfo[0].text = gameText.tarrDynamic[23];
            textInfo[2].text = gameText.tarrDynamic[22];
            if (objectives[index].msgs.Length > 0) textObjective.text = objectives[index].msgs[0];
            else textObjective.text = gameText.tarrDynamic[26];
            //Activate objects
            for (i = 0; i < objectives[index].enemy.Length; i++)
            {
                if (((Airplane)objectives[index].enemy[i].GetComponent(typeof(Airplane))) != null)
                {
                    Airplane ep = ((Airplane)objectives[index].enemy[i].GetComponent(typeof(Airplane)));
                    ep.InitSpec();
                    objectives[index].enemy[i].gameObject.SetActive(true);
                }
                else objectives[index].enemy[i].gameObject.SetActive(true);


            }
            for (i = 0; i < objectives[index].friendly.Length; i++)
            {
                if (objectives[index].friendly[i] != null)
                {
                    if (((Airplane)objectives[index].friendly[i].GetComponent(typeof(Airplane))) != null)
                    {
                        Airplane ep = ((Airplane)objectives[index].friendly[i].GetComponent(typeof(Airplane)));
                        ep.InitSpec();
                        objectives[index].friendly[i].gameObject.SetActive(true);
                    }
                    else objectives[index].friendly[i].gameObject.SetActive(true);

                }
            }

        }
        else if (objectives[index].type == 11)
        {
            // Starts in bossState 1, and each enemy with a Target loses its invincibility before
            // activation.
            bossState = 1;
            if (objectives[index].msgs.Length > 0) textObjective.text = objectives[index].msgs[0];
            else textObjective.text = gameText.tarrDynamic[27];
            //Activate objects
            for (i = 0; i < objectives[index].enemy.Length; i++)
            {
                if (((Target)objectives[index].enemy[i].GetComponent(typeof(Target))) != null)
                {
                    Target ep = ((Target)objectives[index].enemy[i].GetComponent(typeof(Target)));
                    ep.isInvincible = false;
                }
                if (((Airplane)objectives[index].enemy[i].GetComponent(typeof(Airplane))) != null)
                {
                    Airplane ep = ((Airplane)objectives[index].enemy[i].GetComponent(typeof(Airplane)));
                    ep.InitSpec();
                    objectives[index].enemy[i].gameObject.SetActive(true);
                }
                else objectives[index].enemy[i].gameObject.SetActive(true);
            }
            for (i = 0; i < objectives[index].friendly.Length; i++)
            {
                if (((Airplane)objectives[index].friendly[i].GetComponent(typeof(Airplane))) != null)
                {
                    Airplane ep = ((Airplane)objectives[index].friendly[i].GetComponent(typeof(Airplane)));
                    ep.InitSpec();
                    objectives[index].friendly[i].gameObject.SetActive(true);
                }
                else objectives[index].friendly[i].gameObject.SetActive(true);
            }
        }
        else if (objectives[index].type == 3)
        {
            // Sets up the cinematic camera. It targets the first enemy or the player, uses radius
            // as the field of view and starts at initTrans. The fly velocity is initVel, in the
            // target's local axes when gearState is 2. For example, (0, 0, 50) means 50 along the
            // target's forward.
            ui_msgbox.gameObject.SetActive(false);
            textObjective.text = gameText.tarrDynamic[28];
            GameCam.CameraMode = 1; //All cinematic camera
            GameCam.CineCamMode = 0; //Target the target
            GameCam.TargetCamCount = 0;
            GameCam.bomb = null;
            if (objectives[index].enemy.Length > 0) GameCam.target = objectives[index].enemy[0];
            else GameCam.target = player.transform;
            GameCam.GetComponent<Camera>().fieldOfView = objectives[index].radius;
            GameCam.CamSet = false;
            GameCam.newTargetPosition = objectives[index].initTrans.position;



            if (objectives[index].gearState == 2)
            {
                Vector3 localVel = objectives[index].initVel;
                GameCam.FlyVel = localVel.x * GameCam.target.right + localVel.y * GameCam.target.up + localVel.z * GameCam.target.forward;
            }
            else GameCam.FlyVel = objectives[index].initVel;


            for (i = 0; i < objectives[index].enemy.Length; i++)
            {
                if (((Airplane)objectives[index].enemy[i].GetComponent(typeof(Airplane))) != null)
                {
                    Airplane ep = ((Airplane)objectives[index].enemy[i].GetComponent(typeof(Airplane)));
                    ep.InitSpec();
                    objectives[index].enemy[i].gameObject.SetActive(true);
                }
                else objectives[index].enemy[i].gameObject.SetActive(true);
            }
            // Friendlies listed here are hidden during the shot.
            for (i = 0; i < objectives[index].friendly.Length; i++)
            {
                if (objectives[index].friendly[i] != null) objectives[index].friendly[i].gameObject.SetActive(false);
            }
            canvasControl.gameObject.SetActive(false);
            canvasReplay.gameObject.SetActive(false);
            ui_letterH.gameObject.SetActive(true);
            ui_letterL.gameObject.SetActive(true);

            // gearState 1 or 2 hides the player; FixedUpdate restores it when the shot ends.
            if (objectives[index].gearState == 1 || objectives[index].gearState == 2)
            {
                player.gameObject.SetActive(false);
            }

            // Fades in from black unless the previous objective was a boss or another cinematic. A
            // cinematic therefore cannot be objective 0.
            if (objectives[index - 1].type != 11 && objectives[index - 1].type != 3)
            {
                fadeImage.gameObject.SetActive(true);
                fadeDir = -1;
                fadeCount = 60;
            }
        }
        else if (objectives[index].type == 13)
        {
            // A follow shot: the camera rides the first enemy's third-person offset, or the
            // player's when there are no enemies, and that aircraft is switched to Bombing.
            ui_msgbox.gameObject.SetActive(false);
            textObjective.text = gameText.tarrDynamic[28];
            GameCam.CameraMode = 1; //All cinematic camera
            GameCam.CineCamMode = 3;
            GameCam.TargetCamCount = 0;
            GameCam.bomb = null;
            if (objectives[index].enemy.Length > 0)
            {
                GameCam.target = objectives[index].enemy[0];
                GameCam.ThirdCam = ((Airplane)objectives[index].enemy[0].GetComponent(typeof(Airplane))).ThirdCam;
                ((Airplane)objectives[index].enemy[0].GetComponent(typeof(Airplane))).ai_state = (int)AIstate.Bombing;
            }
            else
            {
                GameCam.target = player.transform;
                GameCam.ThirdCam = player.ThirdCam;

                player.ai_state = (int)AIstate.Bombing;
            }
          
            GameCam.CamSet = false;

            canvasControl.gameObject.SetActive(false);
            canvasReplay.gameObject.SetActive(false);
            ui_letterH.gameObject.SetActive(true);
            ui_letterL.gameObject.SetActive(true);
        }
        else if (objectives[index].type == 4)
        {
            textObjective.text = gameText.tarrDynamic[28];
            // The first line appears when the countdown set above next reaches 1.
            msg_i = 0;
        }
        else if (objectives[index].type == 5)
        {
            // gearState 0 hides the listed enemies. gearState 1 re-enables them through
            // Airplane.ReEnable, or SetActive for objects without an Airplane.
            textObjective.text = gameText.tarrDynamic[28];
            for (i = 0; i < objectives[index].enemy.Length; i++)
            {
                if (objectives[index].gearState == 0)
                {
                    if (objectives[index].enemy[i] != null) objectives[index].enemy[i].gameObject.SetActive(false);
                }
                else if (objectives[index].gearState == 1)
                {
                    if (objectives[index].enemy[i] != null)
                    {
                        if (((Airplane)objectives[index].enemy[i].GetComponent(typeof(Airplane))) != null)
                        {
                            Airplane ep = (Airplane)objectives[index].enemy[i].GetComponent(typeof(Airplane));
                            ep.ReEnable();
                        }
                        else
                        {
                            objectives[index].enemy[i].gameObject.SetActive(true);
                        }
                    }
                }
            }
        }
        else if (objectives[index].type == 6)
        {
            // Takes over the enemies spawned by the previous objective, which must be type 7. It
            // shows them and makes them the HUD targets.
            textObjective.text = gameText.tarrDynamic[29];
            objectives[index].enemy = objectives[index - 1].enemy;
            objectives[index].targets = objectives[index].enemy;
            for (i = 0; i < objectives[index].enemy.Length; i++)
            {
                objectives[index].enemy[i].gameObject.SetActive(true);
            }
        }
        else if (objectives[index].type == 7)
        {
            // Spawns wave waveClamp: enemyCount aircraft at the mission's enemyTrans points, kept
            // inactive until the type 6 objective activates them. The planeID, transID, ai_strenth
            // and planeSpec arrays of the wave need at least enemyCount entries.
            textObjective.text = gameText.tarrDynamic[29];
            ui_msg.text = gameText.tarrDynamic[4] + (wave + 1) + gameText.tarrDynamic[5];

            objectives[index].enemy = new Transform[survivalWaves[waveClamp].enemyCount];
            for (i = 0; i < survivalWaves[waveClamp].enemyCount; i++)
            {
                Airplane ep = Instantiate(airplanes[survivalWaves[waveClamp].planeID[i]], mission.enemyTrans[survivalWaves[waveClamp].transID[i]].position, mission.enemyTrans[survivalWaves[waveClamp].transID[i]].rotation);
                ep.isAI = true;
                // Strength 0 patrols, -1 patrols as a turret, and any other value chases, with
                // ai_strenthR equal to it and ai_strenthP at 0.7 times it, so 10 gives 7.
                if (survivalWaves[waveClamp].ai_strenth[i] == 0) { ep.ai_state = (int)AIstate.Patrol; ep.isTurret = false; }
                else if (survivalWaves[waveClamp].ai_strenth[i] == -1) { ep.ai_state = (int)AIstate.Patrol; ep.isTurret = true; }
                else { ep.ai_state = (int)AIstate.ChaseB; ep.ai_strenthR = survivalWaves[waveClamp].ai_strenth[i]; ep.ai_strenthP = survivalWaves[waveClamp].ai_strenth[i] * 0.7f; }
                // Chase distances are staggered by spawn order: 80, 120, 160 and so on.
                ep.chaseDistance = i * 40 + 80;
                ep.waypoint = new Transform[1];
                ep.waypoint[0] = mission.enemyTrans[survivalWaves[waveClamp].transID[i]];
                ep.InitSpec(survivalWaves[waveClamp].planeSpec[i], survivalWaves[waveClamp].planeSpec[i], survivalWaves[waveClamp].planeSpec[i], survivalWaves[waveClamp].planeSpec[i]);
                ep.GCtrl = this;
                ep.isArcade = isArcade;
                // Tagged AirR, so InitHUD shows them as red air targets with lead symbols and
                // UpdateLock can lock them.
                ep.transform.tag = "AirR";
                ep.gameObject.SetActive(false);
                objectives[index].enemy[i] = ep.transform;
            }
        }
        else if (objectives[index].type == 8)
        {
            textObjective.text = gameText.tarrDynamic[30];
        }
        else if (objectives[index].type == 9)
        {
            // Friendlies chase (those without an enemy chase the player), and enemies switch to
            // ground attack. gearState -1 fades from black to clear, and gearState 1 fades from
            // clear to black.
            textObjective.text = gameText.tarrDynamic[28];
            for (i = 0; i < objectives[index].friendly.Length; i++)
            {
                if (((Airplane)objectives[index].friendly[i].GetComponent(typeof(Airplane))).enemy == null) ((Airplane)objectives[index].friendly[i].GetComponent(typeof(Airplane))).enemy = player.transform;
                ((Airplane)objectives[index].friendly[i].GetComponent(typeof(Airplane))).ai_state = (int)AIstate.ChaseB;
            }
            for (i = 0; i < objectives[index].enemy.Length; i++)
            {
                ((Airplane)objectives[index].enemy[i].GetComponent(typeof(Airplane))).ai_state = (int)AIstate.GrondAttackB;
            }
            if (objectives[index].gearState == -1)//Fade off
            {
                fadeImage.gameObject.SetActive(true);
                fadeDir = -1;
                fadeCount = 60;
            }
            else if (objectives[index].gearState == 1)//Fade in
            {
                fadeImage.gameObject.SetActive(true);
                fadeDir = 1;
                fadeCount = 0;
            }
        }

        else if (objectives[index].type == 10)//Land at the destination
        {
            // Shows the distance label; FixedUpdate fills in the kilometres.
            textInfo[2].text = gameText.tarrDynamic[20];
            if (objectives[index].msgs.Length > 0) textObjective.text = objectives[index].msgs[0];
            else textObjective.text = gameText.tarrDynamic[31];
        }
        else if (objectives[index].type == 20)//Display missing objective dialog
        {
            // The listed enemies are shown only in live play, and FixedUpdate hides them again
            // when the countdown ends.
            textObjective.text = gameText.tarrDynamic[28];
            if (isReplay == 0)
            {

                for (i = 0; i < objectives[index].enemy.Length; i++)
                {
                    objectives[index].enemy[i].gameObject.SetActive(true);
                }
            }
        }
        else if (objectives[index].type == (int)ObjectiveType.launch)//Objective dummy for interface
        {
            // Places the player at initTrans, moving initVel.z along its forward, with the
            // objective's throttle mirrored on the slider. gearState 1 raises the gear. gearState
            // 2 lowers it and shifts the player by GroundOffset: y upward, z forward, and x added
            // to pitch.
            textObjective.text = gameText.tarrDynamic[28];
            player.transform.position = objectives[index].initTrans.position;
            player.transform.rotation = objectives[index].initTrans.rotation;
            player.GetComponent<Rigidbody>().velocity = objectives[index].initVel.z * player.transform.forward;
            player.throttle = objectives[index].throttle;
            ui_throttle.value = objectives[index].throttle;
            if (objectives[index].gearState == 1) player.SetGearUp();
            else if (objectives[index].gearState == 2)
            {
                Vector3 groundOffset = player.GroundOffset;
                player.SetGearDown();
                player.transform.position = player.transform.position + groundOffset.y * Vector3.up + groundOffset.z * player.transform.forward;
                player.transform.eulerAngles = new Vector3(player.transform.eulerAngles.x + player.GroundOffset.x, player.transform.eulerAngles.y, player.transform.eulerAngles.z);
            }

            // Fades in from black except on the first objective, where Start already runs the
            // fade.
            if (index != 0)
            {
                fadeImage.gameObject.SetActive(true);
                fadeDir = -1;
                fadeCount = 60;
            }

        }
        else if (objectives[index].type == 101)//Mission complete
        {
            // Completes the mission. It shows time, distance and reward, records the first pass
            // and unlocks, pays funds, switches to the trail camera and result state, and starts
            // the success music. The next-mission lookup uses campaign data, so this type suits
            // campaign modes below 10.
            UpdateTime();
            ui_msgbox.gameObject.SetActive(false);
            textObjective.text = gameText.tarrDynamic[32];
            gameEndTime = Time.fixedTime - gameStartTime;
            textMissionTime.text = "00:" + DisplayTime(gameEndTime);
            // The same distance / 30000 scale as the saved total.
            textDistance.text = (distance / 30000).ToString("#,##0.0") + " 千米";
            canvasControl.gameObject.SetActive(false);
            canvasReplay.gameObject.SetActive(false);
            canvasResult.gameObject.SetActive(true);
            panelTop.gameObject.SetActive(true);

            long funds = GameData.campaignData[gameMode].missionData[missionID[gameMode]].rewardFund;
            // The bonus is bonusMul × funds × the remaining health fraction. With funds 1000,
            // bonusMul 0.5 and blood 80 of 100 it is 400, for a payout of 1400.
            long bonus = (long) (GameData.campaignData[gameMode].missionData[missionID[gameMode]].bonusMul*funds*player.blood/player.fullblood );
            textReward.text = funds.ToString("#,##0");
            textBonus.text = bonus.ToString("#,##0");

            if (isReplay == 0)
            {

                // Only on the first pass: it marks the mission passed, sets MissionPassed, moves
                // the next mission from -1 to 0 if it exists, and unlocks the first matching scene
                // entry. Funds and the completion count are paid on every pass.
                if (GameData.gameSave.campaignSave[gameMode].missionState[missionID[gameMode]] != 1)
                {
                    GameData.gameSave.campaignSave[gameMode].missionState[missionID[gameMode]] = 1;

                    //set the open scene flag
                    PlayerPrefs.SetInt("MissionPassed", 1);

                    if (missionID[gameMode] < GameData.campaignData[gameMode].missionData.Length - 1 && GameData.gameSave.campaignSave[gameMode].missionState[missionID[gameMode] + 1] == -1)
                        GameData.gameSave.campaignSave[gameMode].missionState[missionID[gameMode] + 1] = 0;

                    for (int f = 0; f < GameData.sceneUnlock.Length; f++)
                    {
                        if (GameData.sceneUnlock[f].gameMode == gameMode && GameData.sceneUnlock[f].missionID == missionID[gameMode])
                        {
                            GameData.gameSave.sceneUnlock[f] = 1;
                            break;
                        }
                    }

                }

                GameData.gameSave.funds += (funds+bonus);
                GameData.gameSave.totalFundsEarned += (funds + bonus);
                GameData.gameSave.missionCompletes++;
                GameData.gameSave.totalPlayTime += gameEndTime;
                GameData.SaveGame();
            }

            GameCam.CameraMode = 1; //All cinematic camera
            GameCam.CineCamMode = 1; //Target the trail
            GameCam.CamSet = false;
            gameState = 3;

            // Moves objective 0's start transform as MissionFail does.
            objectives[0].initTrans.position = player.transform.position;
            if (objectives[0].initTrans.position.y < 1000) objectives[0].initTrans.position = new Vector3(objectives[0].initTrans.position.x, 1000, objectives[0].initTrans.position.z);
            objectives[0].initTrans.localScale = new Vector3(objectives[0].initTrans.localScale.x, objectives[0].initTrans.localScale.y, 100);

            BGM.volume = 0.75f;
            BGM.loop = false;
            BGM.clip = C[0];
            BGM.Play();
            // The result panel appears when FixedUpdate counts this down to 1.
            resultCount = 90;
        }

        InitHUD();

        //pick up the boss
        if (objectives[index].type == 11)
        {
            // Boss enemies that are also HUD targets get markers 1.5 times larger; this must
            // follow InitHUD, which creates them.
            for (i = 0; i < objectives[index].enemy.Length; i++)
            {
                for (int j = 0; j < targets.Length; j++) if (objectives[index].enemy[i] == targets[j]) hud_targets[j].localScale = new Vector3(1.5f, 1.5f, 1f);
            }

        }
    }

    /// <summary>
    /// Places one radar blip. A destroyed target destroys its blip. A dead target hides it, and a
    /// living one shows it again. The world x/z offset is scaled by 0.025 into blip x/y and clamped
    /// to radius 96. For example, 2000 east and 3000 north gives (50, 75), inside the radius, while
    /// 4000 north gives (0, 100), clamped to (0, 96).
    /// </summary>
    public virtual void UpdateRadar(Transform radarObj, Transform target)
    {
        if (radarObj != null)
        {
            if (target == null)
            {
                Destroy(radarObj.gameObject);
                return;
            }
            else 
            {
                if (target.GetComponent(typeof(Target)) != null) 
                {
                    if (((Target)target.GetComponent(typeof(Target))).isDead) { if (radarObj.gameObject.activeSelf) radarObj.gameObject.SetActive(false); return; }
                    else if (!((Target)target.GetComponent(typeof(Target))).isDead && !radarObj.gameObject.activeSelf) radarObj.gameObject.SetActive(true);
                }
            }

            localPos = 0.025f*(target.position - player.transform.position);
            localPos.y = localPos.z;
            localPos.z = 0;
            if (localPos.magnitude < 96) radarObj.localPosition = localPos;
            else radarObj.localPosition = localPos.normalized * 96;

            // The blip rotates by the negated yaw of the target.
            float hudEZ = -target.localEulerAngles.y;
            radarObj.localEulerAngles = new Vector3(radarObj.localEulerAngles.x, radarObj.localEulerAngles.y, hudEZ);
        }
    }

    /// <summary>
    /// Places one HUD marker. It handles null and dead targets as UpdateRadar does, then converts
    /// the target's viewport position to canvas units around the centre. Off-screen or
    /// behind-camera targets get an edge arrow, far targets a diamond or rectangle, and near ones a
    /// gunsight with health bar and lead symbol.
    /// </summary>
    public virtual void UpdateHUD(Transform hudObj, Transform target)
    {
        if (hudObj != null)
        {
            if (target == null)
            {
                Destroy(hudObj.gameObject);
                return;
            }
            else
            {
                if (target.GetComponent(typeof(Target)) != null)
                {
                    if (((Target)target.GetComponent(typeof(Target))).isDead) { if (hudObj.gameObject.activeSelf) hudObj.gameObject.SetActive(false); return; }
                    else if (!((Target)target.GetComponent(typeof(Target))).isDead && !hudObj.gameObject.activeSelf) hudObj.gameObject.SetActive(true);

                }
            }


                viewPos = GameCam.GetComponent<Camera>().WorldToViewportPoint(target.position);
                localPos.x = canvasControl.sizeDelta.x * (viewPos.x - 0.5f);
                localPos.y = canvasControl.sizeDelta.y * (viewPos.y - 0.5f);
                localPos.z = 0;
                // Anything beyond 280 units from the centre, or behind the camera, is pinned at
                // radius 280. Behind the camera the projection is mirrored, so the direction is
                // flipped.
                if (localPos.magnitude > 280 || viewPos.z < 0)//there is a 40 unit gap b/t control radius and image radius so value 320-->280
                {
                    localPos = 280 * Vector3.Normalize(localPos);
                    if (viewPos.z < 0) localPos *= -1;
                    localPos.z = 0;
                    // The arrow angle is measured from straight up and negated for the right side,
                    // so a marker at (280, 0) turns by -90 degrees to point right.
                    localEZ = Vector2.Angle(new Vector2(localPos.x, localPos.y), new Vector2(0, 1));
                    if (localPos.x > 0) localEZ *= -1;
                    hudObj.localPosition = localPos;
                    hudObj.localEulerAngles = new Vector3(hudObj.localEulerAngles.x, hudObj.localEulerAngles.y, localEZ);
                    ((Image)hudObj.GetComponent(typeof(Image))).sprite = hud_sprites[0];
                    ((Image)hudObj.GetComponent(typeof(Image))).color = new Color(((Image)hudObj.GetComponent(typeof(Image))).color.r, ((Image)hudObj.GetComponent(typeof(Image))).color.g, ((Image)hudObj.GetComponent(typeof(Image))).color.b, 0.66f);

                    hudObj.transform.GetChild(0).gameObject.SetActive(false);
                    hudObj.transform.GetChild(1).gameObject.SetActive(false);
                    if (target.tag == "AirR") hudObj.transform.GetChild(2).gameObject.SetActive(false);
                }
                else
                {
                    localPos.z = 0;
                    hudObj.localPosition = localPos;
                    targetDist = (target.position - player.transform.position).magnitude;
                    // Beyond 2000 units, anything but a Land target turns into a 45-degree
                    // diamond, or a rectangle for WP, with the health bar and lead symbol hidden.
                    if (targetDist > 2000 && target.tag != "Land") //Change the sprite only if its too far
                    {
                        hudObj.localEulerAngles = new Vector3(hudObj.localEulerAngles.x, hudObj.localEulerAngles.y, 45);
                        if (target.tag == "WP") ((Image)hudObj.GetComponent(typeof(Image))).sprite = hud_sprites[3];
                        else ((Image)hudObj.GetComponent(typeof(Image))).sprite = hud_sprites[2];
                        ((Image)hudObj.GetComponent(typeof(Image))).color = new Color(((Image)hudObj.GetComponent(typeof(Image))).color.r, ((Image)hudObj.GetComponent(typeof(Image))).color.g, ((Image)hudObj.GetComponent(typeof(Image))).color.b, 0.66f);
                        hudObj.transform.GetChild(0).gameObject.SetActive(false);
                        hudObj.transform.GetChild(1).gameObject.SetActive(false);
                        if (target.tag == "AirR") hudObj.transform.GetChild(2).gameObject.SetActive(false);
                    }
                    else
                    {
                        hudObj.localEulerAngles = new Vector3(hudObj.localEulerAngles.x, hudObj.localEulerAngles.y, 0f);
                        ((Image)hudObj.GetComponent(typeof(Image))).sprite = hud_sprites[1];
                        // The gunsight fades in with range: 300 units gives alpha 0, 400 gives
                        // 0.25, and from 564 units on it holds 0.66.
                        float a = Mathf.Clamp((targetDist - 300) * 0.0025f, 0, 0.66f);
                        ((Image)hudObj.GetComponent(typeof(Image))).color = new Color(((Image)hudObj.GetComponent(typeof(Image))).color.r, ((Image)hudObj.GetComponent(typeof(Image))).color.g, ((Image)hudObj.GetComponent(typeof(Image))).color.b, a);

                        if (((Target)target.GetComponent(typeof(Target))) != null)//Display the health
                        {
                            hudObj.transform.GetChild(0).gameObject.SetActive(true);
                            hudObj.transform.GetChild(1).gameObject.SetActive(true);
                            // The health bar splits into two scales: child 1 takes blood /
                            // fullblood and child 0 the rest. 30 of 120 gives 0.25 and 0.75.
                            float  hudbar = 1.0f * ((Target)target.GetComponent(typeof(Target))).blood / ((Target)target.GetComponent(typeof(Target))).fullblood;

                            hudObj.transform.GetChild(1).localScale = new Vector3(hudbar, hudObj.transform.GetChild(1).localScale.y, hudObj.transform.GetChild(1).localScale.z);
                            float hudbar2 = 1 - hudObj.transform.GetChild(1).localScale.x;
                            hudObj.transform.GetChild(0).localScale = new Vector3(hudbar2, hudObj.transform.GetChild(0).localScale.y, hudObj.transform.GetChild(0).localScale.z);
                        }
 
                        //Display the lead target if necessary
                        if (target.tag == "AirR")
                        {
                            // The lead symbol uses the same 0.001 s per unit lead time as
                            // UpdateLock. Beyond 1000 units (lead over 1 s) it is hidden and the
                            // method returns. Otherwise it is offset by the lead point's viewport
                            // offset scaled to the canvas.
                            leadTime = 0.001f * targetDist;
                            if (leadTime > 1) { hudObj.transform.GetChild(2).gameObject.SetActive(false); return; }
                            leadPos = target.position + leadTime * target.GetComponent<Rigidbody>().velocity;
                            viewPosLead = GameCam.GetComponent<Camera>().WorldToViewportPoint(leadPos);
                            viewPosLead = viewPosLead - viewPos;

                            hudObj.transform.GetChild(2).gameObject.SetActive(true);
                            hudObj.transform.GetChild(2).localPosition = new Vector3(canvasControl.sizeDelta.x * viewPosLead.x, hudObj.transform.GetChild(2).localPosition.y, hudObj.transform.GetChild(2).localPosition.z);
                            hudObj.transform.GetChild(2).localPosition = new Vector3(hudObj.transform.GetChild(2).localPosition.x, canvasControl.sizeDelta.y * viewPosLead.y, hudObj.transform.GetChild(2).localPosition.z);

                        }
                    }
                }
            
        }
    }

    /// <summary>
    /// Shows the BH image at index at full opacity; UpdateBH then fades it out.
    /// </summary>
    public virtual void InitBH(int index)
    {
        ui_BH[index].gameObject.SetActive(true);

        ui_BH[index].color = new Color(ui_BH[index].color.r, ui_BH[index].color.g, ui_BH[index].color.b, 1f);
    }

    /// <summary>
    /// Fades every visible BH image by 0.01 per fixed step, so a full-opacity image hides after 100
    /// steps. Clamp01 makes the alpha land exactly on 0, which the equality checks rely on.
    /// </summary>
    public virtual void UpdateBH()
    {
        for (i = 0; i < ui_BH.Length; i++)
        {
            if (ui_BH[i].color.a != 0)
            {
                float a = Mathf.Clamp01(ui_BH[i].color.a - 0.01f);
                ui_BH[i].color = new Color(ui_BH[i].color.r, ui_BH[i].color.g, ui_BH[i].color.b, a);
                if (ui_BH[i].color.a == 0) ui_BH[i].gameObject.SetActive(false);
            }
        }
    }

    //Seperate pause into pausegame + pausetime. Here pause the game alone
    public virtual void PauseGame()
    {
        // Refreshes the fuel timer first so the pause screen shows current fuel. It enters state
        // 10, swaps in the pause canvas and stops time and audio; FixedUpdate does not run while
        // Time.timeScale is 0.
        UpdateTime();
        gameState = 10;
        canvasControl.gameObject.SetActive(false);
        canvasReplay.gameObject.SetActive(false);
        canvasPause.gameObject.SetActive(true);
        ui_msgbox.gameObject.SetActive(false);

        Time.timeScale = 0;
        AudioListener.pause = true;
        if (jsInterface) jsInterface.jsShowBanner();




    }

    /// <summary>
    /// Restores time, audio and flight state, and brings back the canvas for live play or replay.
    /// In live play the message box reopens only if its countdown has more than one step left.
    /// </summary>
    public virtual void ResumeGame()
    {
        Time.timeScale = 1;
        AudioListener.pause = false;

        gameState = 2;
        canvasPause.gameObject.SetActive(false);
        if (isReplay != 0)
        {
            canvasControl.gameObject.SetActive(false);
            canvasReplay.gameObject.SetActive(true);
        }
        else
        {
            canvasControl.gameObject.SetActive(true);
            canvasReplay.gameObject.SetActive(false);
            if (msgCountdown > 1) ui_msgbox.gameObject.SetActive(true);
        }

        if (jsInterface) jsInterface.jsHideBanner();
    }

    /// <summary>
    /// Toggles between flying and paused without changing any canvas.
    /// </summary>
    public virtual void PauseTime()//Pause debug only
    {
        if (gameState == 2)
        {
            gameState = 10;
            Time.timeScale = 0;
            AudioListener.pause = true;
        }
        else if (gameState == 10)
        {
            Time.timeScale = 1;
            AudioListener.pause = false;
            gameState = 2;
        }
    }

    /// <summary>
    /// Leaves to the menu in the same way as UIFinish, but without clearing the Replay flag.
    /// </summary>
    public virtual void AbortGame()//Detour back
    {

        Time.timeScale = 1;



        fadeImage.color = new Color(fadeImage.color.r, fadeImage.color.g, fadeImage.color.b, 1f);
        fadeImage.gameObject.SetActive(true);

        if (jsInterface) jsInterface.jsHideBanner();
        if (jsInterface) jsInterface.jsShowInterstitial();

        if (gameMode < 10) PlayerPrefs.SetInt("MenuID", 10);
        else if (gameMode == 10) PlayerPrefs.SetInt("MenuID", 2);
        else if (gameMode == 20) PlayerPrefs.SetInt("MenuID", 3);

        if (isReplay == 0) GameData.gameSave.totalDistance += distance / 30000;
        distance = 0;
        GameData.SaveGame();

        AchievementLeaderboard();

        SceneManager.LoadScene(1);
        return;

    }

    /// <summary>
    /// Formats seconds as mm:ss with fractions dropped: 125.7 gives 02:05. More than 60 whole
    /// minutes gives "--:--".
    /// </summary>
    public virtual string DisplayTime(float ss_f)
    {
        int mm_i;
        int ss_i;
        mm_i = (int)(ss_f / 60);
        ss_f = ss_f - mm_i * 60;
        ss_i = (int)(ss_f / 1);
        ss_f = ss_f - ss_i;
        if (mm_i > 60) return "--:--";
        return string.Format("{0:D2}", mm_i) + ":" + string.Format("{0:D2}", ss_i);
    }

    /// <summary>
    /// Closes the dialog. While paused it also hides the top panel and shows the banner again.
    /// </summary>
    public virtual void ButtonCancel()
    {
        dialog.gameObject.SetActive(false);
        if (gameState == 10)
        {
            panelTop.gameObject.SetActive(false);
            if (jsInterface) jsInterface.jsShowBanner();
        }
    }

    /// <summary>
    /// Spends 5 diamonds to fill the fuel to maximum and switches the dialog to its full-fuel form.
    /// With fewer than 5 it shows a message with only the OK button.
    /// </summary>
    public virtual void ButtonRefill()
    {
        if (GameData.gameSave.diamonds >= 5)
        {
            GameData.gameSave.diamonds -= 5;
            GameData.gameSave.totalGoldSpent += 5;
            GameData.gameSave.fuel = GameData.maxFuel;
            GameData.SaveGame();
            dialogDesc.text = gameText.tarrDynamic[14];
            textTime.gameObject.SetActive(false);
            buttonDialFuelFull.gameObject.SetActive(true);
            buttonDialFuel.gameObject.SetActive(false);
        }
        else
        {
            dialogTitle.text = gameText.tarrDynamic[33];
            dialogDesc.text = gameText.tarrDynamic[34];
            dialog.gameObject.SetActive(true);
            DialogButton(6);
        }

    }

    public virtual void ShowRewardedAd()
    {
        // Shows a rewarded ad through the interface object; the fuel grant is in HandleReward.
        if (jsInterface) jsInterface.jsShowReward();


    }

    public virtual void HandleReward()
    {

            // Adds 1 fuel below the maximum, then shows either the full-fuel form or the cost
            // message with an extra line.
            if (GameData.gameSave.fuel < GameData.maxFuel)
            {
                GameData.gameSave.fuel += 1;
                GameData.SaveGame();
            }
            if (GameData.gameSave.fuel == GameData.maxFuel)
            {
                dialogDesc.text = gameText.tarrDynamic[14];
                textTime.gameObject.SetActive(false);
                buttonDialFuelFull.gameObject.SetActive(true);
                buttonDialFuel.gameObject.SetActive(false);
            }
            else dialogDesc.text = gameText.tarrDynamic[11] + fuelcost.ToString("#,##0") + gameText.tarrDynamic[12] + gameText.tarrDynamic[13];


    }



    public virtual void DialogNoFill()
    {
        // Shows a different dialog text with the dialog sound.
        dialogDesc.text = gameText.tarrDynamic[15];
        sndDialog.Play();

    }

    public virtual void DialogFill()
    {
        // Shows the fuel cost message again.
        dialogDesc.text = gameText.tarrDynamic[11] + fuelcost.ToString("#,##0") + gameText.tarrDynamic[12];
    }

    /// <summary>
    /// Regenerates fuel by the same tick arithmetic as UpdateTime, without saving or touching the
    /// dialog.
    /// </summary>
    public virtual void UpdateFuel()
    {
        
        // DateTime ticks are 100-nanosecond units. A positive result means the stored refill
        // moment has passed.
        long ticks = System.DateTime.UtcNow.Ticks - GameData.gameSave.fuelTime;

        if (ticks > 0)
        {
            // Each whole fuelTicks period passed after the refill moment adds one more fuel beyond
            // the first.
            long hh = ticks/GameData.fuelTicks;

            GameData.gameSave.fuel += (int)(hh + 1);
            ticks = ticks - GameData.fuelTicks * hh;
            GameData.gameSave.fuelTime = System.DateTime.UtcNow.Ticks + GameData.fuelTicks - ticks;
            if (GameData.gameSave.fuel > GameData.maxFuel)
            {
                GameData.gameSave.fuel = GameData.maxFuel;
                GameData.gameSave.fuelTime = System.DateTime.UtcNow.Ticks + GameData.fuelTicks;
            }
        }
    }

    /// <summary>
    /// Shows the time left until fuelTime and settles any refills that are due. fuelTime is the
    /// next refill moment. If 2.5 periods have passed, hh is 2, fuel rises by 3, and the next
    /// refill moves to now plus half a period. Past the maximum, fuel is capped and the next refill
    /// is a full period away.
    /// </summary>
    public virtual void UpdateTime()
    {
        long ticks = System.DateTime.UtcNow.Ticks - GameData.gameSave.fuelTime;
        // Negating the elapsed ticks gives the time still left, formatted as hh:mm:ss.
        TimeSpan ts = new TimeSpan(-ticks);
        textTime.text = ts.Hours.ToString("D2")+":"+ts.Minutes.ToString("D2")+":"+ts.Seconds.ToString("D2");


        if (ticks > 0)
        {
            long hh = ticks / GameData.fuelTicks;

            GameData.gameSave.fuel += (int)(hh+1);
            ticks = ticks - GameData.fuelTicks * hh;
            GameData.gameSave.fuelTime = System.DateTime.UtcNow.Ticks + GameData.fuelTicks-ticks;
            if (GameData.gameSave.fuel > GameData.maxFuel)
            {
                GameData.gameSave.fuel = GameData.maxFuel;
                GameData.gameSave.fuelTime = System.DateTime.UtcNow.Ticks + GameData.fuelTicks;
            }
            GameData.SaveGame();
            // Reaching the maximum switches the dialog to its full-fuel form.
            if (GameData.gameSave.fuel == GameData.maxFuel)
            {
                dialogDesc.text = gameText.tarrDynamic[14];
                textTime.gameObject.SetActive(false);
                buttonDialFuelFull.gameObject.SetActive(true);
                buttonDialFuel.gameObject.SetActive(false);
            }
        }

        // The current fuel is shown large and coloured through rich-text tags, followed by the
        // maximum.
        textFuelDial.text = "<color=brown><size=80>" +  GameData.gameSave.fuel.ToString("#,##0") + "</size></color>/" + GameData.maxFuel.ToString("#,##0");

    }

    /// <summary>
    /// Only for live play with a signed-in Social user. It reports each campaign whose missions are
    /// all passed, the kill and mission-count milestones, and four leaderboard scores. The
    /// callbacks ignore success.
    /// </summary>
    public virtual void AchievementLeaderboard()
    {
        if(isReplay == 0 && Social.localUser.authenticated)
        {

            // A campaign counts as passed when every missionState entry equals 1. Campaign indices
            // 0 to 2 are checked one by one.
            bool passed = true;
            for (int i = 0; i < GameData.gameSave.campaignSave[0].missionState.Length; i++)
            {
                if (GameData.gameSave.campaignSave[0].missionState[i] != 1)
                {
                    passed = false;
                    break;
                }
            }

            if (passed) Social.ReportProgress("ACHIEVEMENT_ID_CAMPAIGN_1", 100.0f, (bool success) =>
            {
            });


            passed = true;
            for (int i = 0; i < GameData.gameSave.campaignSave[1].missionState.Length; i++)
            {
                if (GameData.gameSave.campaignSave[1].missionState[i] != 1)
                {
                    passed = false;
                    break;
                }
            }

            if (passed) Social.ReportProgress("ACHIEVEMENT_ID_CAMPAIGN_2", 100.0f, (bool success) =>
            {
            });


            passed = true;
            for (int i = 0; i < GameData.gameSave.campaignSave[2].missionState.Length; i++)
            {
                if (GameData.gameSave.campaignSave[2].missionState[i] != 1)
                {
                    passed = false;
                    break;
                }
            }

            if (passed) Social.ReportProgress("ACHIEVEMENT_ID_CAMPAIGN_3", 100.0f, (bool success) =>
            {
            });



            // Kill milestones are at more than 0, then 10, 100 and 1000, each reported at 100%
            // once reached.
            if (GameData.gameSave.planeKills>0) Social.ReportProgress("ACHIEVEMENT_ID_KILLS_1", 100.0f, (bool success) =>
            {
            });

            if (GameData.gameSave.planeKills >= 10) Social.ReportProgress("ACHIEVEMENT_ID_KILLS_10", 100.0f, (bool success) =>
            {
            });

            if (GameData.gameSave.planeKills >= 100) Social.ReportProgress("ACHIEVEMENT_ID_KILLS_100", 100.0f, (bool success) =>
            {
            });

            if (GameData.gameSave.planeKills >= 1000) Social.ReportProgress("ACHIEVEMENT_ID_KILLS_1000", 100.0f, (bool success) =>
            {
            });


            // Mission milestones are at more than 0, then 10, 100 and 500 completions.
            if (GameData.gameSave.missionCompletes > 0) Social.ReportProgress("ACHIEVEMENT_ID_MISSIONS_1", 100.0f, (bool success) =>
            {
            });

            if (GameData.gameSave.missionCompletes >= 10) Social.ReportProgress("ACHIEVEMENT_ID_MISSIONS_10", 100.0f, (bool success) =>
            {
            });

            if (GameData.gameSave.missionCompletes >= 100) Social.ReportProgress("ACHIEVEMENT_ID_MISSIONS_100", 100.0f, (bool success) =>
            {
            });

            if (GameData.gameSave.missionCompletes >= 500) Social.ReportProgress("ACHIEVEMENT_ID_MISSIONS_500", 100.0f, (bool success) =>
            {
            });


            Social.ReportScore(GameData.gameSave.missionCompletes, "LEADERBOARD_ID_MISSIONS", (bool success) =>
            {
            });


            Social.ReportScore(GameData.gameSave.planeKills, "LEADERBOARD_ID_KILLS", (bool success) =>
            {
            });

            Social.ReportScore(GameData.gameSave.maxSurvivalKills, "LEADERBOARD_ID_SURVIVAL_KILLS", (bool success) =>
            {
            });

            // The total distance is cut to a whole number for the leaderboard.
            Social.ReportScore((long)GameData.gameSave.totalDistance, "LEADERBOARD_ID_DISTANCE", (bool success) =>
            {
            });


        }

    }


    public virtual void Main()
    {
        return;
    }

    void OnEnable()
    {
        Debug.Log("lordetecGameControl--OnEnable");
    }

    private void OnChinesization()
    {
        // Sets the label text of the speed and altitude gauges, found by child path under the
        // control canvas.
        canvasControl.transform.Find("SpeedM/Text-label").GetComponent<Text>().text = "速度";
        canvasControl.transform.Find("AltM/Text-label").GetComponent<Text>().text = "高度";
    }
}
