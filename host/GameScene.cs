// Scene 2, the game: GameControl with its HUD and result screens (every UI reference it uses), GameText with the
// game and mission texts, the camera (CameraControl), the sea and the island the rays and tags need, trees, and
// the walls of the mission area. The mission, the sky and the planes come from Prefabs.
using UnityEngine;
using UnityEngine.UI;

public static class GameScene
{
	public static void Build()
	{
		GameControl gc = Blank.Obj("GameControl").AddComponent<GameControl>();
		gc.mapStrings = Prefabs.MapStrings;
		gc.skies = Prefabs.Skies;
		gc.airplanes = Prefabs.Planes;
		gc.playerSpec = new float[] { 0.3f, 0.3f, 0.3f, 0.3f };	// until the menu hands the plane's specs over
		gc.hud_target_pb = Prefabs.HudTarget;
		gc.radar_target_pb = Prefabs.RadarTarget;
		gc.gameText = Texts();
		gc.GameCam = Camera(gc);
		World();
		Hud(gc);
		Blank.Fill(gc, ("missionID", 3), ("B", 3), ("C", 2), ("ui_icon", 6), ("ui_gearIcon", 2), ("hud_sprites", 4), ("radar_sprites", 5));
	}

	// GameText: the game's static and dynamic texts (the same English file for each of its four languages) and
	// the mission texts; its uiTexts are the labels of the screens Hud makes
	static GameText Texts()
	{
		GameText text = Blank.Obj("GameText").AddComponent<GameText>();
		TextAsset stat = Blank.Text("GameStatic.txt"), dyn = Blank.Text("GameDynamic.txt");
		text.txtStatic = new TextAsset[] { stat, stat, stat, stat };
		text.txtDynamic = new TextAsset[] { dyn, dyn, dyn, dyn };
		text.missionLangs = new MissionLangugage[4];
		for (int i = 0; i < 4; i++)
		{
			text.missionLangs[i] = new MissionLangugage();
			text.missionLangs[i].missionTexts = Prefabs.MissionTexts;
		}
		text.uiTexts = new Text[30];
		return text;
	}

	static CameraControl Camera(GameControl gc)
	{
		GameObject go = Blank.Obj("Main Camera");
		go.AddComponent<Camera>();
		CameraControl cam = go.AddComponent<CameraControl>();
		cam.GCtrl = gc;
		cam.rotateCam = Blank.Obj("RotateCam").transform;
		cam.secCam = Blank.Obj("SecCam", go.transform).transform;	// the cockpit view's extra layer
		cam.secCam.gameObject.SetActive(false);
		return cam;
	}

	// the sea (tag water, layer 4) and the island with its runway (tag Land, layer 9): what the shadow, clearance
	// and camera rays (mask 528) and the weapons' rays (layers 4, 9, 10) meet; the area's walls (tag Bound)
	static void World()
	{
		Transform sea = Ground("Sea", "water", 4, new Vector3(0f, -50f, 0f), new Vector3(80000f, 100f, 80000f));
		sea.gameObject.AddComponent<Sea>();
		Ground("Island", "Land", 9, new Vector3(0f, -45f, 8000f), new Vector3(4000f, 100f, 4000f));
		Ground("Islet", "Land", 9, new Vector3(2600f, -45f, 8000f), new Vector3(700f, 100f, 700f));
		Ground("Runway", "Land", 9, new Vector3(0f, 5.25f, 7000f), new Vector3(50f, 0.5f, 1500f));
		Transform trees = Blank.Obj("Trees").transform;
		trees.localPosition = new Vector3(-900f, 5f, 8500f);
		for (int i = 0; i < 6; i++)
			Blank.Obj("Tree" + i, trees).transform.localPosition = new Vector3(60f * i, 6f, 40f * (i % 2));
		trees.gameObject.AddComponent<Trees>();

		// leaving the area through a wall fails the mission (Airplane.OnTriggerExit); layer 2: no ray meets them
		const float edge = 15000f;
		for (int i = 0; i < 4; i++)
		{
			bool x = i < 2;
			float side = i % 2 == 0 ? -edge : edge;
			GameObject wall = Blank.Obj("Bound" + i);
			wall.transform.tag = "Bound";
			wall.layer = 2;
			wall.transform.localPosition = x ? new Vector3(side, 0f, 0f) : new Vector3(0f, 0f, side);
			wall.transform.localScale = x ? new Vector3(200f, 20000f, 2f * edge + 200f) : new Vector3(2f * edge + 200f, 20000f, 200f);
			wall.AddComponent<Collider>().isTrigger = true;
		}
	}

	static Transform Ground(string name, string tag, int layer, Vector3 at, Vector3 size)
	{
		GameObject go = Blank.Obj(name);
		go.transform.tag = tag;
		go.layer = layer;
		go.transform.localPosition = at;
		go.transform.localScale = size;
		go.AddComponent<Collider>();
		go.AddComponent<MeshRenderer>();
		return go.transform;
	}

	// The HUD (canvasControl: speed, altitude, crosshair, radar, touch stick, throttle, buttons, health bars,
	// objective texts), the message box and cinematic letterbox, and the result, death, survival, pause and fuel
	// screens with the static labels GameText fills
	static void Hud(GameControl gc)
	{
		RectTransform canvas = Blank.Add<RectTransform>("Canvas");
		canvas.sizeDelta = new Vector2(Screen.width, Screen.height);
		canvas.position = new Vector3(Screen.width / 2, Screen.height / 2, 0f);	// over the screen: its points are the screen's pixels
		Text[] labels = gc.gameText.uiTexts;

		RectTransform control = gc.canvasControl = Panel(canvas, "Canvas-control");
		Blank.Ui<Text>(control, "SpeedM/Text-label");
		gc.ui_speed = Blank.Ui<Text>(control, "SpeedM/Text");
		Blank.Ui<Text>(control, "AltM/Text-label");
		gc.ui_alt = Blank.Ui<Text>(control, "AltM/Text");
		gc.GUI_cross = Blank.Ui<Image>(control, "Cross").transform;
		gc.radar = Blank.Ui<Image>(control, "Radar").transform;
		gc.ui_blood = Blank.Ui<Image>(control, "Bar-blood").rectTransform;
		gc.ui_eblood = Blank.Ui<Image>(control, "Bar-enemy").rectTransform;
		gc.ui_stall = Blank.Ui<Image>(control, "Stall").rectTransform;
		gc.ui_stall.gameObject.SetActive(false);
		gc.textInfo = new Text[4];
		for (int i = 0; i < 4; i++)
			gc.textInfo[i] = Blank.Ui<Text>(control, "Info" + i);
		gc.textObjective = Blank.Ui<Text>(control, "Text-objective");
		gc.ui_BH = new Image[6];	// one for each of a Target's six hit counts
		for (int i = 0; i < 6; i++)
		{
			gc.ui_BH[i] = Blank.Ui<Image>(control, "BH" + i);
			gc.ui_BH[i].color = new Color(1f, 0f, 0f, 0f);
			gc.ui_BH[i].gameObject.SetActive(false);
		}

		// controls: throttle slider, gun and bomb buttons (the bomb's reload circle and ammo), touch stick
		gc.ui_throttle = Blank.Ui<Slider>(control, "Slider-throttle");
		gc.ui_gun = Blank.Ui<Button>(control, "Button-gun");
		gc.ui_bomb = Blank.Ui<Button>(control, "Button-bomb");
		Blank.Ui<Image>(control, "Button-bomb");
		gc.ui_circle = Blank.Ui<Image>(control, "Button-bomb/Circle");
		gc.ui_circle.enabled = false;
		gc.ui_weapon = Blank.Ui<Text>(control, "Button-bomb/Text");
		TouchStick stick = Blank.Ui<TouchStick>(control, "TouchStick");
		RectTransform stickRect = stick.GetComponent<RectTransform>();
		stickRect.sizeDelta = new Vector2(240f, 240f);
		stickRect.anchoredPosition = new Vector2(-440f, -200f);
		stick.nub = Blank.Ui<Image>(control, "TouchStick/Nub").rectTransform;
		stick.textDebug = Blank.Ui<Text>(control, "TouchStick/Text-debug");
		stick.gameObject.SetActive(false);	// TouchInit shows it in touch control
		gc.ui_touchStick = stick;

		// the message box, the cinematic caption and letterbox
		gc.ui_msgbox = Blank.Ui<Image>(canvas, "Msgbox").transform;
		gc.ui_msg = Blank.Ui<Text>(canvas, "Msgbox/Text");
		gc.ui_msgbox.gameObject.SetActive(false);
		gc.ui_letterH = Blank.Ui<Image>(canvas, "LetterboxH").transform;
		gc.ui_letterL = Blank.Ui<Image>(canvas, "LetterboxL").transform;
		gc.ui_msgCine = Blank.Ui<Text>(gc.ui_letterL, "Text-cine");	// goes with the letterbox
		gc.ui_letterH.gameObject.SetActive(false);
		gc.ui_letterL.gameObject.SetActive(false);

		gc.canvasReplay = Panel(canvas, "Canvas-replay");

		// mission complete: the result panel comes up after the chase camera
		gc.canvasResult = Panel(canvas, "Canvas-result");
		gc.ui_result = Blank.Child(gc.canvasResult, "Result");
		gc.ui_result.gameObject.SetActive(false);
		Labels(labels, 4, gc.ui_result, "Button-quit/Text", "Button-replay/Text", "Text-title", "Text-time", "Text-distance", "Text-reward", "Text-bonus");
		gc.textMissionTime = Blank.Ui<Text>(gc.ui_result, "Text-time/Value");
		gc.textDistance = Blank.Ui<Text>(gc.ui_result, "Text-distance/Value");
		gc.textReward = Blank.Ui<Text>(gc.ui_result, "Text-reward/Value");
		gc.textBonus = Blank.Ui<Text>(gc.ui_result, "Text-bonus/Value");

		// mission failed
		gc.canvasDead = Panel(canvas, "Canvas-dead");
		Labels(labels, 0, gc.canvasDead, "Button-quit/Text", "Button-retry/Text", "Button-replay/Text", "Text-fail");
		gc.textFail = labels[3].rectTransform;
		gc.ui_reason = Blank.Ui<Text>(gc.canvasDead, "Text-reason");

		// survival results
		gc.canvasSurvival = Panel(canvas, "Canvas-survival");
		Labels(labels, 11, gc.canvasSurvival, "Text-title", "Text-time", "Text-waves", "Text-kills", "Text-reward", "Button-quit/Text", "Button-replay/Text", "Button-retry/Text");
		gc.textSuvivalTime = Blank.Ui<Text>(gc.canvasSurvival, "Text-time/Value");
		gc.textSuvivalWaves = Blank.Ui<Text>(gc.canvasSurvival, "Text-waves/Value");
		gc.textSuvivalKills = Blank.Ui<Text>(gc.canvasSurvival, "Text-kills/Value");
		gc.textSuvivalReward = Blank.Ui<Text>(gc.canvasSurvival, "Text-reward/Value");

		// pause, with the tilt calibration
		gc.canvasPause = Panel(canvas, "Canvas-pause");
		Labels(labels, 19, gc.canvasPause, "Text-title", "Button-resume/Text", "Button-restart/Text", "Button-abort/Text");
		gc.panelCalib = Blank.Child(gc.canvasPause, "Panel-calib") as RectTransform;
		labels[29] = Blank.Ui<Text>(gc.panelCalib, "Button-calibrate/Text");

		// the top bar (fuel) and the fuel dialog
		gc.panelTop = Panel(canvas, "Panel-top");
		gc.textFuelDial = Blank.Ui<Text>(gc.panelTop, "Text-fuel");
		gc.dialog = Blank.Child(canvas, "Dialog");
		gc.dialogTitle = Blank.Ui<Text>(gc.dialog, "Text-title");
		gc.dialogDesc = Blank.Ui<Text>(gc.dialog, "Text-desc");
		labels[23] = Blank.Ui<Text>(gc.dialog, "Text-next");
		gc.textTime = Blank.Ui<Text>(gc.dialog, "Text-next/Time");
		gc.buttonDialFuel = Blank.Child(gc.dialog, "Panel-fuel");
		labels[24] = Blank.Ui<Text>(gc.buttonDialFuel, "Button-refill/Text");
		labels[26] = Blank.Ui<Text>(gc.buttonDialFuel, "Button-free/Text");
		labels[25] = Blank.Ui<Text>(gc.dialog, "Button-close/Text");
		gc.buttonDialFuelFull = Blank.Child(gc.dialog, "Button-full");
		labels[28] = Blank.Ui<Text>(gc.buttonDialFuelFull, "Text");
		gc.buttonDialOK = Blank.Child(gc.dialog, "Button-ok");
		labels[27] = Blank.Ui<Text>(gc.buttonDialOK, "Text");
		gc.dialog.gameObject.SetActive(false);

		// the fade from black the mission opens with
		gc.fadeImage = Blank.Ui<Image>(canvas, "Fade");
		gc.fadeImage.color = new Color(0f, 0f, 0f, 1f);
	}

	// the labels GameText fills from index first on, at these paths under parent
	static void Labels(Text[] labels, int first, Transform parent, params string[] paths)
	{
		for (int i = 0; i < paths.Length; i++)
			labels[first + i] = Blank.Ui<Text>(parent, paths[i]);
	}

	static RectTransform Panel(Transform parent, string name)
	{
		RectTransform r = (RectTransform)Blank.Child(parent, name);
		r.sizeDelta = new Vector2(Screen.width, Screen.height);
		return r;
	}
}
