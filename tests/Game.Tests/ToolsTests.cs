using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The languages, the developers' tools, the prototypes, the effects and the older parts:
// each put on an object as its fields show, run for frames, and read back.
public class ToolsTests : Play
{
	// MenuText.Awake reads the menu's files, lays the Chinese words over them, and writes the mission descriptions
	// into GameData; the menu shows the labels, ChinesizationControl renames the main items a second later
	[Fact]
	public void MenuTexts()
	{
		Menu();
		MenuText mt = Find<MenuText>();
		// Line counts of the menu's static, dynamic, model, mission and tip texts, in that order.
		Assert.Equal(new[] { 91, 56, 14, 50, 10 }, new[] { mt.tarrStatic.Length, mt.tarrDynamic.Length, mt.tarrModels.Length, mt.tarrMissions.Length, mt.tips.Length });
		Assert.Equal("战役模式", mt.menuTexts[0].text);
		Assert.Equal("Y轴反响", mt.menuTexts[90].text);
		Assert.Equal("野马", mt.tarrModels[13]);
		Assert.Equal(mt.tarrMissions[0], GameData.campaignData[0].missionData[0].descript);
		// Mission descriptions run on across campaigns, so campaign 2's last mission sits at the
		// total count of the first three campaigns minus 1.
		int n = GameData.campaignData.Take(3).Sum(c => c.missionData.Length);
		Assert.Equal(mt.tarrMissions[n - 1], GameData.campaignData[2].missionData.Last().descript);
		Run("ButtonCampaigns", "ButtonCampaign 1", "wait 15", "ButtonMissionR", "wait 60");	// a swipe under way when the labels are renamed
		Assert.Equal(D(15) + "<b>31.0</b>", Find<MenuMission>().textMissionPV[0].text);
		Run("ButtonBack", "ButtonBack");
		// The Chinese menu hides this button by scaling it to zero.
		Assert.Equal(Vector3.zero, GameObject.Find("Canvas-main").transform.Find("ButtonFacebook").localScale);
		Assert.Contains(StandIn.Log, l => l.Contains("汉化完成"));
		Assert.Equal("等级", Find<MenuControl>().canvasHanger.transform.Find("Panel-spec/Panel-PR/Text-PR").GetComponent<Text>().text);
		NoErrors();
	}

	// GameText.Init fills the game's texts, Mission.Init reads the objectives and messages from the mission's file
	[Fact]
	public void GameTexts()
	{
		GameControl game = Mission(0);
		GameText gt = Find<GameText>();
		Assert.Equal(30, gt.tarrStatic.Length);
		Assert.Equal(36, gt.tarrDynamic.Length);
		Mission m = Find<Mission>();
		string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Texts", "Mission0.txt"));
		Assert.Equal(lines[0], m.objectives[0].texts);
		Assert.Equal(lines[2], m.objectives[1].msgs[0]);
		Assert.Equal("结束", gt.uiTexts[0].text);
		Assert.Equal("你超出了任务的区域", gt.tarrDynamic[35]);
		Assert.Equal("速度", game.canvasControl.Find("SpeedM/Text-label").GetComponent<Text>().text);
		NoErrors();
	}

	// GameText.Init picks the language's files by the system language (1 English and western Europe, 2 Russian,
	// 3 Chinese); FindText gives a mission text in that language
	[Theory]
	[InlineData("English", 1)]
	[InlineData("Russian", 2)]
	[InlineData("ChineseSimplified", 3)]
	public void GameTextLanguage(string language, int lang)
	{
		// Set before the scene is built so that Init reads it. Cleared in finally so later tests
		// see the default.
		StandIn.Language = language;
		try
		{
			GameText gt = null;
			Scene(() =>
			{
				gt = Blank.Obj("GameText").AddComponent<GameText>();
				gt.txtStatic = new TextAsset[4];
				gt.txtDynamic = new TextAsset[4];
				gt.missionLangs = new MissionLangugage[4];
				for (int l = 0; l < 4; l++)
				{
					// One line more than Init keeps, so index 30 of the result being the chosen
					// language's line proves the file choice.
					gt.txtStatic[l] = new TextAsset(string.Join("\n", Enumerable.Range(0, 31).Select(k => "static " + l)));
					// The literal backslash-n in the file must come back as a real newline, as the
					// assertion on tarrDynamic checks.
					gt.txtDynamic[l] = new TextAsset(string.Join("\n", Enumerable.Range(0, 37).Select(k => "dynamic\\n" + l)));
					gt.missionLangs[l] = new MissionLangugage();
					gt.missionLangs[l].missionTexts = new[] { new TextAsset("mission " + l) };
				}
				gt.uiTexts = new Text[0];
			});
			gt.Init();
			Assert.Equal("static " + lang, gt.tarrStatic[30]);
			Assert.Equal("dynamic\n" + lang, gt.tarrDynamic[36]);
			// FindText maps a language-0 asset to the asset at the same index in the chosen
			// language.
			Assert.Same(gt.missionLangs[lang].missionTexts[0], gt.FindText(gt.missionLangs[0].missionTexts[0]));
			NoErrors();
		}
		finally
		{
			StandIn.Language = null;
		}
	}

	// MissionToText writes the mission's objective texts and messages to D:/test.txt, or reads them back into the mission
	[Fact]
	public void MissionToTextWritesAndReads()
	{
		Mission m = null;
		InD(() =>
		{
			// Init runs before the tool is added, so the objectives are filled when the tool
			// writes.
			Scene(() => { m = UnityEngine.Object.Instantiate(Prefabs.Missions[0]); m.Init(); Blank.Obj("Tool").AddComponent<MissionToText>(); });
			Run("wait 2");
		});
		// The tool's D:/ path resolves against the current folder, which InD makes dir.
		string file = Path.Combine(dir, "D:", "test.txt");
		string[] lines = File.ReadAllLines(file);
		// The file layout is each objective's text followed by its messages, objective by
		// objective.
		Assert.Equal(m.objectives.SelectMany(o => new[] { o.texts }.Concat(o.msgs)), lines);

		File.WriteAllLines(file, lines.Select((l, i) => "line " + i));
		InD(() =>
		{
			// Build without a reset keeps m in the world, and writeText false makes the tool read
			// the file instead of writing it.
			StandIn.Build(() => Blank.Obj("Tool").AddComponent<MissionToText>().writeText = false);
			Run("wait 2");
		});
		Assert.Equal("line 0", m.objectives[0].texts);
		Assert.Equal("line 2", m.objectives[1].msgs[0]);
		Assert.Equal("line 5", m.objectives[3].texts);
		NoErrors();
	}

	// CopyPlane copies planes A onto planes B each frame (pose, state, specs, AI, enemy and waypoints pointing at the
	// copies) and points the mission's objectives at B
	[Fact]
	public void CopyPlaneCopiesAndRepoints()
	{
		Airplane[] a = new Airplane[2], b = new Airplane[2];
		Mission m = null;
		Scene(() =>
		{
			m = UnityEngine.Object.Instantiate(Prefabs.Missions[0]);
			for (int i = 0; i < 2; i++)
			{
				a[i] = Parked(3, new Vector3(100f * i, 50f, 0f));
				b[i] = Parked(13, new Vector3(0f, 0f, 500f + 100f * i));
			}
			a[0].spec = new[] { 0.9f, 0.8f, 0.7f, 0.6f };
			a[0].ai_state = (int)AIstate.ChaseB;
			a[0].enemy = a[1].transform;
			a[0].waypoint = new[] { m.transform, a[1].transform };
			// An inactive source checks that the active state is copied as well.
			a[1].gameObject.SetActive(false);
			// The objectives point at A, so the test can see them moved over to B.
			m.objectives[1].enemy = new[] { a[1].transform };
			m.objectives[2].targets = new[] { a[0].transform };
			CopyPlane copy = Blank.Obj("CopyPlane").AddComponent<CopyPlane>();
			copy.mission = m;
			copy.targetsA = a;
			copy.targetsB = b;
		});
		Run("wait 2");
		Assert.Equal(a[0].transform.position, b[0].transform.position);
		Assert.False(b[1].gameObject.activeSelf);
		Assert.Equal(a[0].spec, b[0].spec);
		Assert.Equal((int)AIstate.ChaseB, b[0].ai_state);
		Assert.Same(b[1].transform, b[0].enemy);
		Assert.Equal(new[] { m.transform, b[1].transform }, b[0].waypoint);
		Assert.Same(b[1].transform, m.objectives[1].enemy[0]);
		Assert.Same(b[0].transform, m.objectives[2].targets[0]);
		NoErrors();
	}

	// TextTest previews a campaign mission's timeline in the chosen language: the mission and its sky made, the
	// language's text read (traditional characters made simplified), the dialogs' messages shown one after another
	[Fact]
	public void TextTestPreviewsMessages()
	{
		// Traditional characters. The preview is expected to show them simplified, for example 試
		// as 试.
		string[] zh = { "著陸練習", "", "塔台：試著保持低空", "塔台：跑道在前方", "保持低空", "低飛", "放下起落架", "降落", "著陸完成", "" };
		TextTest tt = null;
		Scene(() =>
		{
			Prefabs.Missions[1].objectives[2].type = 4;	// the low waypoint made a second dialog
			GameText gt = Blank.Obj("GameText").AddComponent<GameText>();
			gt.missionLangs = new MissionLangugage[2];
			for (int l = 0; l < 2; l++)
			{
				gt.missionLangs[l] = new MissionLangugage();
				// A cloned array, so replacing entry 1 of language 1 leaves the shared prefab
				// array untouched.
				gt.missionLangs[l].missionTexts = (TextAsset[])Prefabs.MissionTexts.Clone();
			}
			gt.missionLangs[1].missionTexts[1] = new TextAsset(string.Join("\n", zh));
			GameObject cam = Blank.Obj("Main Camera");
			cam.AddComponent<Camera>();
			tt = Blank.Obj("TextTest").AddComponent<TextTest>();
			tt.missionID = new[] { 1, 0, 0 };
			tt.lang_i = 1;
			tt.skies = Prefabs.Skies;
			tt.campaignMaps = new[] { new CAMPAIGNMAPS() };
			tt.campaignMaps[0].maps = new[] { Prefabs.Missions[0].transform, Prefabs.Missions[1].transform };
			tt.GameCam = cam.AddComponent<CameraControl>();
			tt.GameCam.enabled = false;
			tt.gameText = gt;
			// Fills any fields still unset, so that Awake and Start find no nulls.
			Blank.Fill(tt);
		});
		Assert.Equal("MissionLanding(Clone)", Find<Mission>().name);
		Assert.Equal(tt.sky.fogColor, RenderSettings.fogColor);
		Assert.Equal(tt.sky.fogColor, tt.GameCam.GetComponent<Camera>().backgroundColor);
		// The first message is due after 152 frames, and each later one 150 frames after the one
		// before.
		Run("wait 152");
		Assert.Equal(1, tt.obj_index);
		Assert.Equal("塔台：试着保持低空", tt.ui_msg.text);
		Assert.True(tt.ui_msgbox.gameObject.activeSelf);
		Assert.True(tt.sndDialog.playing);
		Run("wait 150");
		Assert.Equal("塔台：跑道在前方", tt.ui_msg.text);
		Run("wait 150");
		Assert.Equal(2, tt.obj_index);
		Assert.Equal("保持低空", tt.ui_msg.text);
		Run("wait 150");
		Assert.Equal(2, tt.obj_index);
		Assert.Equal("低飞", tt.ui_msg.text);
		NoErrors();
	}

	// TranslateToMenu puts a translated text's lines into per-mission files where the reference texts have lines
	// (D:/temp/Mission<j>.txt), and TextMenu spreads the menu's translation over the four menu and game files
	[Fact]
	public void TranslateToMenuSplitsFiles()
	{
		TextAsset[] refs = Prefabs.MissionTexts;
		// The translation must hold exactly one line for each non-empty reference line, across all
		// mission files.
		int count = refs.Sum(t => t.text.Split('\n').Count(l => l != ""));
		InD(() =>
		{
			Directory.CreateDirectory(Path.Combine("D:", "temp"));
			Scene(() =>
			{
				GameText gt = Blank.Obj("GameText").AddComponent<GameText>();
				gt.missionLangs = new[] { new MissionLangugage(), new MissionLangugage() };
				gt.missionLangs[1].missionTexts = refs;
				TranslateToMenu tr = Blank.Obj("Translate").AddComponent<TranslateToMenu>();
				tr.gameText = gt;
				tr.txtMission = new TextAsset(string.Join("\n", Enumerable.Range(0, count).Select(i => "T" + i)));
				// 151 menu lines, M0 to M150, so every line can be traced to the file and position
				// it ends up in.
				tr.txtMenu = new TextAsset(string.Join("\n", Enumerable.Range(0, 151).Select(i => "M" + i)));
			});
			Run("wait 2", "TextMenu");
		});
		string d = Path.Combine(dir, "D:");
		int n = 0;
		for (int j = 0; j < refs.Length; j++)
		{
			string[] r = refs[j].text.Split('\n'), w = File.ReadAllText(Path.Combine(d, "temp", "Mission" + j + ".txt")).Split('\n');
			// Empty reference lines stay empty. The others take translated lines in order,
			// carrying on from file to file.
			Assert.Equal(r.Select(l => l == "" ? "" : "T" + n++), w);
		}
		string[] menuStatic = File.ReadAllLines(Path.Combine(d, "MenuStatic.txt"));
		Assert.Equal(84, menuStatic.Length);
		// Lines M6 to M24 (19 lines) fold into one line, joined by a literal backslash-n.
		Assert.Equal(string.Join("\\n", Enumerable.Range(6, 19).Select(i => "M" + i)), menuStatic[6]);
		Assert.Equal("M66  5", menuStatic[65]);
		Assert.Equal(56, File.ReadAllLines(Path.Combine(d, "MenuDynamic.txt")).Length);
		Assert.Equal("M85 M84", File.ReadAllLines(Path.Combine(d, "MenuDynamic.txt"))[20]);
		Assert.Equal(29, File.ReadAllLines(Path.Combine(d, "GameStatic.txt")).Length);
		Assert.Equal("M150", File.ReadAllLines(Path.Combine(d, "GameDynamic.txt"))[35]);
		NoErrors();
	}

	// StringTest prints its sentence without the rich-text tags and lists String's methods; SceneTest sets the fog,
	// ambient light and background from the Sky it finds, and the resolution
	[Fact]
	public void StringTestAndSceneTest()
	{
		Sky sky = null;
		Camera cam = null;
		Scene(() =>
		{
			Blank.Obj("StringTest").AddComponent<StringTest>();
			sky = UnityEngine.Object.Instantiate(Prefabs.Skies[2]);
			cam = Blank.Obj("Main Camera").AddComponent<Camera>();
			SceneTest st = Blank.Obj("SceneTest").AddComponent<SceneTest>();
			st.GameCam = cam;
		});
		Run("wait 2", "GetMethod");
		Assert.Contains("Protect the convoy from enemy fighter.", StandIn.Log);
		Assert.Contains("System.Boolean Contains (System.String)", StandIn.Log);
		Assert.True(RenderSettings.fog);
		Assert.Equal(sky.fogColor, RenderSettings.fogColor);
		Assert.Equal(sky.fogDensity, RenderSettings.fogDensity);
		Assert.Equal(sky.ambientLight, RenderSettings.ambientLight);
		Assert.Equal(sky.fogColor, cam.backgroundColor);
		// SceneTest sets the screen width to 960.
		Assert.Equal(960, Screen.width);
		NoErrors();
	}

	// The prototypes. AgilTest turns a plane about its up axis with its agility; GearTest sets the tire meshes from
	// the wheel colliders' suspension and smokes at touch-down; TurretTest aims a turret with the stick within its
	// limits; Xwing flies forward, fires its guns in turn and hovers with the gear down; WaveShip rides WaveTest's
	// waves under the throttle and stick, WaveCamera orbiting it
	[Fact]
	public void Prototypes()
	{
		Airplane agil = null, geared = null;
		GearTest gear = null;
		Transform turret = null, lone = null;
		Xwing x = null;
		WaveShip ship = null;
		WaveTest sea = null;
		WaveCamera cam = null;
		Scene(() =>
		{
			agil = Parked(6, new Vector3(0f, 300f, 0f));
			agil.gameObject.AddComponent<AgilTest>();

			Transform ground = Blank.Obj("Ground").transform;
			ground.gameObject.AddComponent<Collider>();
			ground.localScale = new Vector3(100f, 1f, 100f);
			ground.position = new Vector3(0f, -0.5f, 0f);
			geared = Parked(0, new Vector3(0f, 50f, 0f));
			gear = Blank.Obj("Gear").AddComponent<GearTest>();
			gear.transform.position = new Vector3(0f, 0.5f, 0f);
			gear.plane = geared;
			gear.tireSmoke = Prefabs.TireSmoke;
			gear.wheel = new[] { Blank.Obj("TireL", gear.transform).transform, Blank.Obj("TireR", gear.transform).transform };
			gear.wCollider = new[] { Blank.Add<WheelCollider>("WheelL", gear.transform), Blank.Add<WheelCollider>("WheelR", gear.transform) };
			gear.susPosition = new float[2];
			foreach (WheelCollider w in gear.wCollider)
				w.gameObject.layer = 2;	// ignore raycast, as with the gear up

			turret = Blank.Obj("Turret", Blank.Obj("Bomber").transform).transform;
			turret.localEulerAngles = new Vector3(0f, 90f, 0f);
			turret.gameObject.AddComponent<Rigidbody>().useGravity = false;
			turret.gameObject.AddComponent<TurretTest>();
			lone = Blank.Obj("LoneTurret").transform;	// a turret with no parent
			lone.localEulerAngles = new Vector3(0f, 90f, 0f);
			lone.gameObject.AddComponent<Rigidbody>().useGravity = false;
			lone.gameObject.AddComponent<TurretTest>();

			Airplane a = UnityEngine.Object.Instantiate(Prefabs.Planes[5], new Vector3(0f, 2000f, 0f), Quaternion.identity);
			x = a.gameObject.AddComponent<Xwing>();	// an Airplane by its fields: the built plane's, the plane itself switched off
			// The loop stops at MonoBehaviour, so only the plane's own fields and its bases'
			// fields are copied. SetValue on x needs Xwing to carry those fields.
			for (Type t = typeof(Airplane); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (System.Reflection.FieldInfo f in t.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly))
					f.SetValue(x, f.GetValue(a));
			// Switched off so that only the Xwing drives the built plane.
			a.enabled = false;
			x.isAI = true;
			x.ai_state = -1;
			x.ai_initSpeed = 60f;
			x.throttle = 1f;
			x.gunOn = true;

			ship = Blank.Obj("Boat").AddComponent<WaveShip>();
			ship.gameObject.AddComponent<Rigidbody>().useGravity = false;
			sea = Blank.Obj("Sea").AddComponent<WaveTest>();
			sea.target = ship.transform;
			sea._wave = new[] { 0.01f, 0.02f, 1f, 0.5f };
			ship.wave = sea;
			Blank.Fill(ship);
			cam = Blank.Obj("Camera").AddComponent<WaveCamera>();
			cam.gameObject.AddComponent<Camera>();
			cam.sky = UnityEngine.Object.Instantiate(Prefabs.Skies[1]);
			cam.target = ship.transform;
			cam.rotateCam = Blank.Obj("RotateCam").transform;
		});
		Assert.Equal(cam.sky.fogColor, cam.GetComponent<Camera>().backgroundColor);
		// The axes stay held for every frame that follows, until they are set again.
		StandIn.SetAxis("Horizontal", 1f);
		StandIn.SetAxis("Vertical", 1f);
		StandIn.SetAxis("Throttle", -1f);
		Run("wait 10");
		Assert.True(gear.grounded);
		// Layer 10 while grounded, back to 2 once the gear is up.
		Assert.Equal(10, gear.wCollider[1].gameObject.layer);
		Assert.Equal(-0.3f, gear.wheel[0].localPosition.x, 3);
		Assert.NotNull(gear.transform.Find("TireSmoke(Clone)"));
		// Raising the gear must drop the grounded state and reset the tires within one frame.
		geared.gearState = 1;
		Run("wait 1");
		Assert.False(gear.grounded);
		Assert.Equal(0f, gear.wheel[1].localPosition.x);
		Assert.Equal(2, gear.wCollider[0].gameObject.layer);
		Run("wait 90");

		Assert.Equal(1, agil.gearState);
		Assert.True(agil.GetComponent<Rigidbody>().angularVelocity.y > 0.5f, agil.GetComponent<Rigidbody>().angularVelocity.ToString());

		// With the stick held fully, the turret stops at its limits: 60 on x and 170 on y. It
		// stops there with or without a parent.
		Assert.Equal(60f, turret.localEulerAngles.x, 2);
		Assert.Equal(170f, turret.localEulerAngles.y, 2);
		Assert.Equal(170f, lone.localEulerAngles.y, 2);

		// At full throttle the forward force is twice aeroPower.
		Assert.Equal(2f * x.aeroPower, x.addForce.z);
		Assert.True(x.transform.position.z > 100f, x.transform.position.ToString());
		Assert.True(x.GAudio.playing);
		Assert.True(UnityEngine.Object.FindObjectsOfType(typeof(Bullet)).Length >= 10);	// one each third step, each 31 steps
		x.gearMove = true;
		Run("wait 2");
		Assert.Equal(2, x.gearState);
		Assert.True(x.collisions[1].enabled);

		Rigidbody boat = ship.GetComponent<Rigidbody>();
		Assert.True(new Vector3(boat.velocity.x, 0f, boat.velocity.z).magnitude > 0.3f, boat.velocity.ToString());
		Assert.True(boat.angularVelocity.y > 1f, boat.angularVelocity.ToString());	// stick right: turning right
		Assert.Equal(ship.hitpos.y, ship.shadow.position.y, 3);
		Assert.Equal(ship.transform.position.x, sea.transform.position.x);
		Assert.Equal(new Vector4(0.01f, 0.02f, 1f, 0.5f), Shader.globalVectors["_wave"]);
		Assert.Equal(40f, cam.GetComponent<Camera>().fieldOfView);
		Assert.True(Vector3.Dot(cam.transform.forward, (ship.transform.position - cam.transform.position).normalized) > 0.99f);
		// The UI camera mode widens the view from 40 to 55.
		Run("WaveCamera.UICamera");
		Assert.Equal(55f, cam.GetComponent<Camera>().fieldOfView);

		UnityEngine.Object.Destroy(geared.gameObject);	// done: it would come down on the ground
		GameObject off = Blank.Obj("GameControl");	// the player's gear, its plane down at the mission's end: put up,
		off.SetActive(false);						// then down when its animation ends
		x.GCtrl = off.AddComponent<GameControl>();
		x.GCtrl.GameCam = off.AddComponent<CameraControl>();
		x.GCtrl.mark = off.transform;
		// End mode with the plane dead starts the gear sequence the comment above describes.
		x.GCtrl.gameState = (int)Mode.End;
		x.isAI = false;
		x.isDead = true;
		x.gearState = 1;
		x.gearMove = true;
		Run("wait 105");
		Assert.Equal(2, x.gearState);
		// With the gear back down, the centre of mass returns to the landing one.
		Assert.Equal(x.CoMLand, x.GetComponent<Rigidbody>().centerOfMass);
		NoErrors();
	}

	// The effects, each on an object as the scenes hold it, after 10 frames (0.2 s)
	[Fact]
	public void Effects()
	{
		Transform cam = null, sky = null, cloud = null, trees = null, glow = null, ripple = null, rotor = null, shadow = null, mover = null, vr = null;
		Renderer uv = null, sea = null;
		Material cloudMat = new Material();
		ParticleSystem ps = null;
		ParticleSound sound = null;
		ParticleEmitter emitter = null;
		RadioImage radio = null;
		FingerMove[] fingers = new FingerMove[3];
		TouchStick stick = null;
		Sprite[] icons = { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
		Scene(() =>
		{
			cam = Blank.Obj("Main Camera").transform;
			cam.gameObject.AddComponent<Camera>();
			cam.gameObject.AddComponent<CameraControl>().enabled = false;
			cam.position = new Vector3(0f, 100f, -500f);
			cam.eulerAngles = new Vector3(10f, 30f, 0f);
			uv = Blank.Add<MeshRenderer>("Wake");
			uv.gameObject.AddComponent<UVscroll>();
			sea = Blank.Add<MeshRenderer>("Sea");
			sea.gameObject.AddComponent<Sea>();
			sky = UnityEngine.Object.Instantiate(Prefabs.Skies[0]).transform;
			CloudPlane cp = Blank.Obj("CloudLayer").AddComponent<CloudPlane>();
			cp.transform.position = new Vector3(0f, 1500f, 0f);
			cp.cloudMat = cloudMat;
			cloud = Blank.Obj("Clouds").transform;
			Blank.Obj("Cloud0", cloud);
			cloud.gameObject.AddComponent<Cloud>();
			trees = Blank.Obj("Trees").transform;
			Blank.Obj("Tree0", trees);
			Blank.Obj("Tree1", trees);
			trees.gameObject.AddComponent<Trees>();
			glow = Blank.Add<MeshFilter>("Glow").transform;
			glow.GetComponent<MeshFilter>().mesh.colors = new[] { Color.white };
			glow.gameObject.AddComponent<Glow>();
			ripple = Blank.Add<MeshFilter>("RippleMesh", Blank.Obj("Ripple").transform).transform;
			ripple.GetComponent<MeshFilter>().mesh.colors = new[] { Color.white, Color.white };
			ripple.parent.gameObject.AddComponent<Ripple>().ripple = ripple;
			emitter = UnityEngine.Object.Instantiate(Prefabs.TireSmoke).GetComponent<ParticleEmitter>();
			Blank.Obj("Flak").AddComponent<AntiAirFlak>().explosion = Prefabs.FlakBurst;
			ps = Blank.Add<ParticleSystem>("Burst");
			sound = ps.gameObject.AddComponent<ParticleSound>();
			sound.XAudio = ps.gameObject.AddComponent<AudioSource>();
			rotor = Blank.Obj("Propeller").transform;
			rotor.gameObject.AddComponent<Rotate>();
			Transform ground = Blank.Obj("Island").transform;
			ground.gameObject.AddComponent<Collider>();
			ground.gameObject.layer = 4;
			ground.localScale = new Vector3(1000f, 1f, 1000f);
			ground.position = new Vector3(0f, 9.5f, 0f);
			shadow = Blank.Obj("Shadow", Blank.Obj("Plane").transform).transform;
			shadow.parent.position = new Vector3(5f, 90f, 5f);
			shadow.localPosition = new Vector3(0f, -1f, 2f);
			shadow.gameObject.AddComponent<PlaneShadow>();
			mover = Blank.Obj("Mover").transform;
			mover.gameObject.AddComponent<ObjectTransform>().mov = new Vector3(0f, 0f, 2f);
			vr = Blank.Obj("VRCam").transform;
			vr.gameObject.AddComponent<VRCam>();
			radio = Blank.Add<Image>("Radio").gameObject.AddComponent<RadioImage>();
			radio.ui_icon = icons;
			for (int k = 0; k < 3; k++)
			{
				fingers[k] = Blank.Add<Image>("Finger" + k).gameObject.AddComponent<FingerMove>();
				fingers[k].isRotate = k == 0;
				fingers[k].isBlink = k == 1;
				fingers[k].moveDir = Vector3.up;
				fingers[k].freq = 1f;
				fingers[k].mag = 20f;
				fingers[k].phase = 0.1f;
			}
			fingers[2].transform.localPosition = new Vector3(5f, 5f, 0f);
			GameObject go = Blank.Obj("TouchStick");
			RectTransform rt = go.AddComponent<RectTransform>();
			rt.sizeDelta = new Vector2(200f, 200f);
			rt.position = new Vector3(300f, 300f, 0f);
			stick = go.AddComponent<TouchStick>();
			stick.nub = (RectTransform)Blank.Add<Image>("Nub", rt).transform;
		});
		Input.gyro.attitude = new Quaternion(0.1f, 0.2f, 0.3f, 0.927f);
		// The stick's centre is at (300, 300), so this touch is 50 to the right. The nub then sits
		// at 0.91 × 200 × 0.275 = 50.05.
		Run("touch 350 300", "wait 10");

		// After 0.2 s the offset is 0.2, which means the texture scrolls 1 per second.
		Assert.Equal(0.2f, uv.material.mainTextureOffset.x, 4);
		float t = Time.fixedTime;
		Assert.Equal(new Vector2(0.1f * Mathf.Sin(0.5f * t), 0.1f * Mathf.Cos(0.5f * t)), sea.material.offsets["_BumpMap"]);
		Assert.Equal(cam.position, sky.position);
		Assert.Equal(0.25f, cloudMat.colors["_TintColor"].a, 4);
		Quaternion away = Quaternion.LookRotation(-cam.forward, Vector3.up);
		Assert.Equal(away, cloud.GetChild(0).rotation);
		Assert.Equal(away, trees.GetChild(1).rotation);
		// Starting at 0.6, the red falls by a factor of 0.7 each frame: 0.6 × 0.7^10 ≈ 0.017.
		Assert.Equal(0.6f * Mathf.Pow(0.7f, 10), glow.GetComponent<MeshFilter>().mesh.colors[0].r, 4);
		Assert.True(Vector3.Dot(glow.forward, cam.position.normalized) > 0.999f);
		Assert.Equal(2.5f, ripple.localScale.x, 4);
		// The alpha starts at 2 and falls by a factor of 0.95 over 9 frames: 2 × 0.95^9 ≈ 1.26.
		Assert.Equal(2f * Mathf.Pow(0.95f, 9), ripple.GetComponent<MeshFilter>().mesh.colors[1].a, 4);
		Assert.True(emitter.emit);	// for 0.2 s
		// 60 degrees in 0.2 s is 300 degrees a second.
		Assert.Equal(60f, rotor.eulerAngles.y, 2);
		// The shadow keeps the plane's x and z plus its offset, (5, 7). It rests at y 10, the top
		// of the island, which is centred at 9.5 with a scale of 1. Its height is 90 − 10 = 80.
		Assert.Equal(new Vector3(5f, 10f, 7f), shadow.position);
		Assert.Equal(80f, shadow.GetComponent<PlaneShadow>().height);
		// The mover moves 2 each frame: 2 × 10 = 20.
		Assert.Equal(20f, mover.position.z, 4);
		Assert.True(Input.gyro.enabled);
		// The VR camera's rotation is the gyro's attitude with y and z swapped and w negated:
		// (0.1, 0.2, 0.3, 0.927) becomes (0.1, 0.3, 0.2, −0.927).
		Assert.Equal(new Quaternion(0.1f, 0.3f, 0.2f, -0.927f), vr.localRotation);
		Assert.Same(icons[3], radio.GetComponent<Image>().sprite);	// count 10 of a 12-step cycle, 3 steps a picture
		float wave = 20f * Mathf.Sin(6.28f * (Time.time + 0.1f));
		// eulerAngles are never negative, so the expected angle is wrapped into 0 to 360.
		Assert.Equal((wave + 360f) % 360f, fingers[0].transform.eulerAngles.z, 2);
		Assert.Equal(0.6f + 0.5f * Mathf.Sin(6.28f * (Time.time + 0.1f)), fingers[1].GetComponent<Image>().color.a, 4);
		Assert.Equal(5f + wave, fingers[2].transform.localPosition.y, 3);
		Assert.Equal(0.91f * 200f * 0.275f, stick.nub.localPosition.x, 3);

		Assert.False(sound.XAudio.playing);
		// One live particle is what ParticleSound waits for before it plays.
		ps.particles.Add(new ParticleSystem.Particle());
		// A touch with no coordinates lifts the finger, so the stick returns to zero.
		Run("touch", "wait 100");
		Assert.True(sound.XAudio.playing);
		Assert.False(emitter.emit);
		Assert.True(stick.joystick.x < 0.001f);
		Assert.True(ripple == null);	// gone after 2 s
		GameObject[] bursts = UnityEngine.Object.FindObjectsOfType(typeof(ParticleSound)).Select(b => ((Component)b).gameObject).Where(g => g.name.StartsWith("FlakBurst")).ToArray();
		Assert.NotEmpty(bursts);
		// Flak bursts must appear around the flak gun's height, within ±100.
		Assert.All(bursts, b => Assert.InRange(b.transform.position.y, -100f, 100f));
		NoErrors();
	}

	// The older parts. NumberDisplay counts the menu's balances toward the save; MissionPics fades the chosen
	// mission's picture in; Damage takes hits on the game's enemy bar and explodes; MyStoreClass sells its one product
	// (unpaid unless the store pays); the data-only and editor parts run without an error
	[Fact]
	public void OlderParts()
	{
		Menu();
		NumberDisplay numbers = Find<NumberDisplay>();
		MissionPics pics = Find<MissionPics>();
		long diamonds = GameData.gameSave.diamonds;
		GameData.gameSave.diamonds += 50;
		GameData.gameSave.funds += 10000;
		Run("wait 10");
		// The display counts toward the new balance by 1 each frame: 10 frames give 10 of the 50
		// added.
		Assert.Equal(diamonds + 10, numbers.diamonds);
		Run("ButtonCampaigns", "ButtonCampaign 0", "wait 30");
		Assert.Same(pics.picsTrain[0], pics.missionPic.sprite);
		Assert.Equal(1f, pics.missionPic.color.a);
		Run("ButtonMissionR", "wait 30");
		bool locked = GameData.gameSave.campaignSave[0].missionState[1] == -1;
		// Whether mission 1 shows the locked picture depends on the save, so the expected picture
		// follows that state.
		Assert.Same(locked ? pics.picsLocked : pics.picsTrain[1], pics.missionPic.sprite);
		Run("wait 100");
		Assert.Equal(GameData.gameSave.funds.ToString("#,##0"), numbers.textFund.text);

		GameControl game = Mission(0);
		Damage damage = null;
		// Build without a reset adds these objects to the running mission.
		StandIn.Build(() =>
		{
			damage = Blank.Obj("Crate").AddComponent<Damage>();
			damage.smoke = Prefabs.Smoke;
			Blank.Obj("Store").AddComponent<MyStoreClass>();
			Blank.Obj("Objectives").AddComponent<Objectives>();
			Blank.Obj("GameLanguage").AddComponent<GameLanguage>().missionTexts = Prefabs.MissionTexts;
			Blank.Obj("MenuTest").AddComponent<MenuTest>();
			Blank.Obj("InsertMission").AddComponent<InsertMission>().mission = Find<Mission>();
			Blank.Obj("DeleteMission").AddComponent<DeleteMission>().position = 2;
		});
		Run("wait 1");
		// A hit of 30 takes the bar from 1 to 0.7, and the game's enemy bar follows it.
		damage.Hit(30);
		Run("wait 1");
		Assert.Equal(0.7f, damage.bar);
		Assert.Equal(0.7f, game.ui_eblood.localScale.x, 4);
		Assert.Same(damage.transform, game.GameCam.bomb);
		// A further 80 takes the bar past zero. The shown bar stops at 0.
		damage.Hit(80);
		Assert.True(damage.isDead);
		Assert.Equal(0f, game.ui_eblood.localScale.x);
		Assert.NotNull(damage.transform.Find("Smoke(Clone)"));

		Run("PurchaseCurrency", "wait 10");
		// Buying alone credits nothing. Only the store's payment logs the coins.
		Assert.DoesNotContain(StandIn.Log, l => l.Contains("Purchased 100 coins"));
		Assert.True(UnityEngine.Purchasing.StandInStore.Pay(MyStoreClass.kProductID100Currency));
		Assert.Contains("Purchased 100 coins", StandIn.Log);
		NoErrors();
	}

	// a new empty world with the prefabs (planes, missions, skies), then the objects build makes (their Awake after it)
	void Scene(Action build)
	{
		// Reset first, so that nothing from an earlier scene or test stays in the world.
		StandIn.Reset(dir);
		// The prefabs are built before the test's objects, so build can instantiate them.
		StandIn.Build(Prefabs.Build);
		StandIn.Build(build);
	}

	// a copy of plane id at that place, idle as the hangar's (isMenu) and AI
	static Airplane Parked(int id, Vector3 at)
	{
		Airplane p = UnityEngine.Object.Instantiate(Prefabs.Planes[id], at, Quaternion.identity);
		// isMenu keeps the plane idle, as in the hangar.
		p.isMenu = true;
		p.isAI = true;
		return p;
	}

	// runs in dir as the current folder, with a folder D: in it (where the tools' D:/... paths land), restored after
	void InD(Action a)
	{
		string cwd = Directory.GetCurrentDirectory();
		Directory.CreateDirectory(Path.Combine(dir, "D:"));
		// The current folder belongs to the whole process, so it is restored in finally even when
		// a step throws.
		Directory.SetCurrentDirectory(dir);
		try { a(); }
		finally { Directory.SetCurrentDirectory(cwd); }
	}
}
