// Scene 1: the menu. MenuControl with its canvases (named and laid out as the code finds them), MenuText with the
// menu's text files, MenuMission's two mission pages, the older MissionPics and NumberDisplay, and the hangar's
// plane prefabs. Every reference is a blank placeholder; panels the code shows later start hidden.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Commands.Start registers Build as scene 1's builder. Blank.Child and Blank.Ui find a child by
/// name before making one, so a path given twice reaches the same object. That lets the label paths
/// below land on objects Build has already wired, such as the sky toggles or the mission pages.
/// </summary>
public static class MenuScene
{
	// MenuText.menuTexts: where each static label (MenuStatic.txt line i) sits
	static readonly string[] labels = {
		"Canvas-main/Contents/Item-campaign/Text", "Canvas-main/Contents/Item-survival/Text",
		"Canvas-main/Contents/Item-freeflight/Text", "Canvas-main/Contents/Item-hangar/Text",
		"Canvas-main/Contents/Item-settings/Text", "Canvas-main/Contents/Item-stats/Text",
		"Canvas-Stats/Text-labels",
		"Canvas-Campaign/Contents-pack/Item-train/Label", "Canvas-Campaign/Contents-pack/Item-c01/Label",
		"Canvas-Campaign/Contents-pack/Item-c02/Label",
		"Canvas-Mission/Panel-page0/icon-reward/Text", "Canvas-Mission/Panel-page1/icon-reward/Text",
		"Canvas-Mission/bar-unlocked/Button-Hangar/Label", "Canvas-Mission/bar-locked/Button-unlock/Label",
		"Canvas-Hanger/Panel-spec/Text-speed", "Canvas-Hanger/Panel-spec/Text-agility",
		"Canvas-Hanger/Panel-spec/Text-armor", "Canvas-Hanger/Panel-spec/Text-weapon",
		"Canvas-Hanger/menu-Plane/Panel-start/Text-owned", "Canvas-Hanger/menu-Plane/Panel-start/Button-start/Label",
		"Canvas-Hanger/menu-Plane/Panel-start/Button-upgrade/Label", "Canvas-Hanger/menu-Plane/Panel-start/Text-noupgrade",
		"Canvas-Hanger/menu-Plane/Panel-buy/Button-buy/Label", "Canvas-Hanger/menu-Plane/Panel-finish/Button-finish/Label",
		"Canvas-Hanger/menu-Plane/Panel-upgrade/Text-owned", "Canvas-Hanger/menu-Plane/Panel-upgrade/Button-upgrade/Label",
		"Canvas-Hanger/menu-Plane/Panel-upgrade/Text-noupgrade", "Canvas-Hanger/menu-Plane/Panel-training/Button-start/Label",
		"Canvas-Hanger/menu-Upgrades/Item-speed/Label", "Canvas-Hanger/menu-Upgrades/Item-agility/Label",
		"Canvas-Hanger/menu-Upgrades/Item-armor/Label", "Canvas-Hanger/menu-Upgrades/Item-weapon/Label",
		"Canvas-Hanger/menu-Upgrades/Item-speed/Text-max", "Canvas-Hanger/menu-Upgrades/Item-agility/Text-max",
		"Canvas-Hanger/menu-Upgrades/Item-armor/Text-max", "Canvas-Hanger/menu-Upgrades/Item-weapon/Text-max",
		"Canvas-Hanger/menu-Upgrades/Item-speed/Button-fin/Label", "Canvas-Hanger/menu-Upgrades/Item-agility/Button-fin/Label",
		"Canvas-Hanger/menu-Upgrades/Item-armor/Button-fin/Label", "Canvas-Hanger/menu-Upgrades/Item-weapon/Button-fin/Label",
		"Canvas-Scene/ScrollRect-scene/Contents/Item-scene01/Text", "Canvas-Scene/ScrollRect-scene/Contents/Item-scene02/Text",
		"Canvas-Scene/ScrollRect-scene/Contents/Item-scene03/Text", "Canvas-Scene/ScrollRect-scene/Contents/Item-scene04/Text",
		"Canvas-Scene/ScrollRect-scene/Contents/Item-scene05/Text", "Canvas-Scene/ScrollRect-scene/Contents/Item-scene06/Text",
		"Canvas-Scene/Panel-toggle/Toggle-morning/Label", "Canvas-Scene/Panel-toggle/Toggle-noon/Label",
		"Canvas-Scene/Panel-toggle/Toggle-evening/Label", "Canvas-Scene/Panel-toggle/Toggle-overcast/Label",
		"Canvas-Scene/Panel-toggle/Text", "Canvas-Scene/bar-unlocked/Button-Hangar/Label",
		"Canvas-settings/Panel-audio/Text-audio", "Canvas-settings/Panel-audio/Text-volume",
		"Canvas-settings/Panel-audio/Toggle-IGM/Label", "Canvas-settings/Panel-audio/Toggle-RPM/Label",
		"Canvas-settings/Panel-cloud/Text-cloud", "Canvas-settings/Panel-cloud/Button-view/Label",
		"Canvas-settings/Panel-cloud/Button-save/Label", "Canvas-settings/Panel-cloud/Button-load/Label",
		"Canvas-settings/Button-Credit/Label",
		"Canvas-Store/Panel-black/Toggle-diamond/Label", "Canvas-Store/Panel-black/Toggle-funds/Label",
		"Canvas-Store/Panel-black/Toggle-pack/Label",
		"Canvas-dialog/Dialog/Button-fuel/Text-next", "Canvas-dialog/Dialog/Button-fuel/Button-refill/Label",
		"Canvas-dialog/Dialog/Button-fuel/Button-close/Label", "Canvas-dialog/Dialog/Button-fuel/Button-free/Label",
		"Canvas-dialog/Dialog/Button-buy/Button-cancel/Label", "Canvas-dialog/Dialog/Button-buy/Button-ok/Label",
		"Canvas-dialog/Dialog/Button-diamond/Button-store/Label", "Canvas-dialog/Dialog/Button-diamond/Button-cancel/Label",
		"Canvas-dialog/Dialog/Button-fund/Button-store/Label", "Canvas-dialog/Dialog/Button-fund/Button-cancel/Label",
		"Canvas-dialog/Dialog/Button-quit/Button-yes/Label", "Canvas-dialog/Dialog/Button-quit/Button-no/Label",
		"Canvas-dialog/Dialog/Button-ok/Label", "Canvas-dialog/Dialog/Button-fuelfull/Label",
		"Canvas-dialog/Dialog/Button-rate/Button-yes/Label", "Canvas-dialog/Dialog/Button-rate/Button-no/Label",
		"Canvas-dialog/Dialog/Panel-unlock/Button-ok/Label", "Canvas-dialog/Dialog/Panel-reward/Button-ok/Label",
		"Canvas-dialog/Dialog/Panel-reward/Text", "Canvas-dialog/Dialog/Panel-unlock/Text",
		"Canvas-settings/Panel-toggle/Toggle-control/Label", "Canvas-settings/Panel-toggle/Toggle-audio/Label",
		"Canvas-settings/Panel-toggle/Toggle-cloud/Label", "Canvas-settings/Panel-control/Text-control",
		"Canvas-settings/Panel-control/Toggle-Tilt/Label", "Canvas-settings/Panel-control/Toggle-Touch/Label",
		"Canvas-settings/Panel-control/Toggle-invertY/Label",
	};

	/// <summary>
	/// Index i is the same spec everywhere Build uses it: the Bar-&lt;spec&gt; and
	/// Bar-&lt;spec&gt;-delta bars under Panel-spec, the Item-&lt;spec&gt; rows under
	/// menu-Upgrades, and slot i of uiSpec, uiDelta, textSpecStages and the upgrade price and
	/// button arrays.
	/// </summary>
	static readonly string[] specs = { "speed", "agility", "armor", "weapon" };

	/// <summary>
	/// Steps run in order: the eleven root canvases, explicit wiring of MenuControl and
	/// MenuMission, then MenuText's labels, then Blank.Fill. Fill only sets engine-type fields that
	/// are still null, so running it last keeps every object assigned here. Arrays already set keep
	/// their length, and only their null elements get blanks.
	/// </summary>
	public static void Build()
	{
		// MenuControl first: its Awake makes GameData, which the others' Awake read
		MenuControl mc = Blank.Obj("MenuControl").AddComponent<MenuControl>();
		// Canvases are keyed by name so the label loop can turn a path's first segment into its
		// root. Each root is an object of that name with a RectTransform and no parent.
		Dictionary<string, Transform> canvases = new Dictionary<string, Transform>();
		foreach (string name in new[] { "Canvas-top", "Canvas-main", "Canvas-Campaign", "Canvas-Mission", "Canvas-Scene", "Canvas-Hanger",
			"Canvas-Store", "Canvas-settings", "Canvas-Credit", "Canvas-Stats", "Canvas-dialog" })
			canvases[name] = Blank.Add<RectTransform>(name).transform;
		Transform main = canvases["Canvas-main"], store = canvases["Canvas-Store"], scene = canvases["Canvas-Scene"];
		Transform mission = canvases["Canvas-Mission"], settings = canvases["Canvas-settings"];
		Transform campaign = canvases["Canvas-Campaign"], hanger = canvases["Canvas-Hanger"];
		Transform credit = canvases["Canvas-Credit"], stats = canvases["Canvas-Stats"];
		Transform top = canvases["Canvas-top"], dialogs = canvases["Canvas-dialog"];
		// Dialog is made once here. Label paths beginning "Canvas-dialog/Dialog/" resolve to this
		// same object, because Child finds it by name.
		Transform dialog = Blank.Child(dialogs, "Dialog");

		mc.canvasMain = main; mc.canvasStore = store; mc.canvasScene = scene; mc.canvasMission = mission;
		mc.canvasSetting = settings; mc.canvasCampaign = campaign; mc.canvasHanger = hanger;
		mc.canvasCredit = credit; mc.canvasStats = stats;
		mc.airplanes = Prefabs.Planes;
		// This is an empty but non-null array. Fill leaves a null array alone unless its element
		// type is an engine type or its name is in Fill's lengths, so a non-engine array left null
		// here would stay null.
		mc.hangerPlanes = new int[0];

		// the 3D hangar: the orbit the camera turns on, the camera
		mc.Orbit = Blank.Obj("Orbit").transform;
		// camPos is a child of Orbit, so turning Orbit carries camPos around with it.
		mc.camPos = Blank.Obj("camPos", mc.Orbit).transform;
		// Add<Camera> makes a root "Main Camera" object carrying a Camera. MenuControl keeps only
		// that object's Transform.
		mc.menuCam = Blank.Add<Camera>("Main Camera").transform;

		// top bar, fade and loading screen
		mc.textTitle = Blank.Ui<Text>(top, "Text-title");
		// These three top-bar texts are also handed to NumberDisplay at the end of Build, so both
		// components write the same on-screen Text objects.
		mc.textFund = Blank.Ui<Text>(top, "Panel-fund/Text");
		mc.textDiamond = Blank.Ui<Text>(top, "Panel-diamond/Text");
		mc.textFuel = Blank.Ui<Text>(top, "Panel-fuel/Text");
		mc.splashImage = Blank.Ui<RawImage>(top, "Image-splash").transform;
		// Tips are a child of the splash image, so hiding the splash on the next line hides them
		// too.
		mc.textTips = Blank.Ui<Text>(mc.splashImage, "Text-tips");
		mc.splashImage.gameObject.SetActive(false);
		mc.fadeImage = Blank.Ui<Image>(top, "Image-fade");
		// Alpha 1 makes the fade start as opaque black.
		mc.fadeImage.color = new Color(0f, 0f, 0f, 1f);

		// main menu
		foreach (string s in new[] { "ButtonFacebook", "ButtonLeader", "ButtonAchieve" })
			Blank.Ui<Button>(main, s);
		// Hints 0 and 1 go under Canvas-main and hints 2 and 3 under Canvas-Mission. The odd ones,
		// 1 and 3, get isBlink set. All four share the same move settings and start hidden.
		mc.uiTutorial = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			Image hint = Blank.Ui<Image>(i < 2 ? main : mission, "Tutorial-" + i);
			FingerMove finger = hint.gameObject.AddComponent<FingerMove>();
			finger.isBlink = i % 2 == 1;
			finger.moveDir = Vector3.right;
			finger.freq = 1f;
			finger.mag = 20f;
			hint.gameObject.SetActive(false);	// shown on a first run
			mc.uiTutorial[i] = hint.transform;
		}

		// campaigns
		mc.textPercent = new Text[4];
		// These item names match the Contents-pack label paths, so each percent text sits beside
		// its campaign label. Slot 3 is the mission canvas's own Text-percent.
		string[] items = { "Item-train", "Item-c01", "Item-c02" };
		for (int i = 0; i < 3; i++)
			mc.textPercent[i] = Blank.Ui<Text>(campaign, "Contents-pack/" + items[i] + "/Text-percent");
		mc.textPercent[3] = Blank.Ui<Text>(mission, "Text-percent");

		// missions: the two pages MenuMission slides, the locked/unlocked bars, the dots
		MenuMission mm = Blank.Obj("MenuMission").AddComponent<MenuMission>();
		mm.menuCtrl = mc;
		mm.pages = new Transform[2];
		mm.textMissionTitle = new Text[2]; mm.textMissionDescp = new Text[2]; mm.textMissionReward = new Text[2];
		mm.textMissionCost = new Text[2]; mm.textMissionPV = new Text[2];
		mm.PicsMission = new Image[2]; mm.imageCompleted = new Transform[2];
		// Both pages get the same child names under Panel-page0 and Panel-page1. The label paths
		// "Canvas-Mission/Panel-pageN/icon-reward/Text" then reach the icon-reward objects made
		// here as the parents of Text-fund.
		for (int i = 0; i < 2; i++)
		{
			Transform page = Blank.Child(mission, "Panel-page" + i);
			mm.pages[i] = page;
			mm.PicsMission[i] = Blank.Ui<Image>(page, "Image-mission");
			mm.textMissionTitle[i] = Blank.Ui<Text>(page, "TextTitle");
			mm.textMissionDescp[i] = Blank.Ui<Text>(page, "TextDescript");
			mm.textMissionReward[i] = Blank.Ui<Text>(page, "icon-reward/Text-fund");
			mm.textMissionCost[i] = Blank.Ui<Text>(page, "TextCost");
			mm.textMissionPV[i] = Blank.Ui<Text>(page, "TextPV");
			mm.imageCompleted[i] = Blank.Ui<Image>(page, "Image-completed").transform;
		}
		mm.missionPic = Blank.Ui<Image>(mission, "Image-mission");
		// Any pics array listed here that is still null gets that length, for example picsTrain
		// gets 10. A null engine-type array that is not listed becomes an empty array, and
		// elements get blanks named like "picsTrain (0)".
		Blank.Fill(mm, ("picsTrain", 10), ("picsCamp01", 20), ("picsCamp02", 20));
		mc.menuMission = mm;
		// MenuControl gets the same object as page 0's completed image, not a separate one.
		mc.imageCompleted = mm.imageCompleted[0];
		mc.menuLocked = Blank.Child(mission, "bar-locked");
		mc.textUnlockGold = Blank.Ui<Text>(mc.menuLocked, "Button-unlock/Text-gold");
		mc.menuUnlocked = Blank.Child(mission, "bar-unlocked");
		mc.rewardHide = new RectTransform[4];
		// Hides 0 and 1 sit under bar-unlocked, and hides 2 and 3 directly under Canvas-Mission.
		// The cast holds because Child gives every object it makes a RectTransform.
		for (int i = 0; i < 4; i++)
			mc.rewardHide[i] = (RectTransform)Blank.Child(i < 2 ? mc.menuUnlocked : mission, "Reward-hide" + i);
		mc.hangerDot = Dot("hangerDot");
		mc.sceneDot = Dot("sceneDot");

		// MissionPics copies the array references MenuMission received from Fill above. Built any
		// earlier, these fields would still be null, because Fill on mm must run first.
		MissionPics pics = Blank.Obj("MissionPics").AddComponent<MissionPics>();
		pics.menuCtrl = mc;
		pics.missionPic = mm.missionPic;
		pics.picsLocked = mm.picsLocked; pics.picsTrain = mm.picsTrain; pics.picsCamp01 = mm.picsCamp01; pics.picsCamp02 = mm.picsCamp02;

		// scenes (survival and free flight) and skies
		mc.scrollScene = Blank.Ui<ScrollRect>(scene, "ScrollRect-scene");
		mc.imageScene = new Image[6];
		mc.dotsScene = new Image[6];
		// The scene items are numbered from 1, so i = 0 gives "Item-scene01" and i = 5 gives
		// "Item-scene06". Those are the objects whose Text children the scene label paths reach.
		// The dots are dot0 to dot5, directly under Canvas-Scene.
		for (int i = 0; i < 6; i++)
		{
			mc.imageScene[i] = Blank.Ui<Image>(scene, "ScrollRect-scene/Contents/Item-scene0" + (i + 1));
			mc.dotsScene[i] = Blank.Ui<Image>(scene, "dot" + i);
		}
		// This sky order is the index order of toggleSky. The Panel-toggle/Toggle-<sky>/Label
		// paths in labels are children of these toggles.
		string[] skies = { "morning", "noon", "evening", "overcast" };
		mc.toggleSky = new Toggle[4];
		for (int i = 0; i < 4; i++)
			mc.toggleSky[i] = Blank.Ui<Toggle>(scene, "Panel-toggle/Toggle-" + skies[i]);
		// These bars live under Canvas-Scene, so they are separate objects from the Canvas-Mission
		// bars of the same names.
		mc.panelSceneLocked = Blank.Child(scene, "bar-locked");
		mc.panelSceneUnlocked = Blank.Child(scene, "bar-unlocked");

		// hangar: plane menu with its state panels, upgrade menu, spec panel
		Transform plane = Blank.Child(hanger, "menu-Plane");
		mc.menuPlane = plane;
		mc.panelStart = Blank.Child(plane, "Panel-start");
		mc.panelUpgrade = Blank.Child(plane, "Panel-upgrade");
		mc.panelTraining = Blank.Child(plane, "Panel-training");
		mc.panelBuy = Blank.Child(plane, "Panel-buy");
		mc.panelFinish = Blank.Child(plane, "Panel-finish");
		mc.panelInfo = Blank.Child(plane, "Panel-info");
		// In each pair, slot 0 belongs to Panel-start and slot 1 to Panel-upgrade. Each is the
		// same object a label path in labels later adds a Label or text to.
		mc.upgradeEnabled = new[] { Blank.Child(mc.panelStart, "Button-upgrade"), Blank.Child(mc.panelUpgrade, "Button-upgrade") };
		mc.upgradeDisabled = new[] { Blank.Child(mc.panelStart, "Text-noupgrade"), Blank.Child(mc.panelUpgrade, "Text-noupgrade") };
		mc.textUFinished = new[] { Blank.Ui<Text>(mc.panelStart, "Text-upgrades"), Blank.Ui<Text>(mc.panelUpgrade, "Text-upgrades") };
		// Slot 0 is the price on the buy button, and slot 1 is a price text directly on Panel-buy.
		mc.textBPrice = new[] { Blank.Ui<Text>(mc.panelBuy, "Button-buy/Text-price"), Blank.Ui<Text>(mc.panelBuy, "Text-price") };
		mc.textFinishTime = Blank.Ui<Text>(mc.panelFinish, "Text-time");
		mc.textBFPrice = Blank.Ui<Text>(mc.panelFinish, "Button-finish/Text-gold");
		mc.textMissionCost = Blank.Ui<Text>(mc.panelInfo, "Text-fuel");
		mc.textMissionPV = Blank.Ui<Text>(mc.panelInfo, "Text-PV");
		mc.buttonLeft = Blank.Child(plane, "Button-left");
		mc.buttonRight = Blank.Child(plane, "Button-right");
		mc.menuUpgrade = Blank.Child(hanger, "menu-Upgrades");
		// The upgrade menu starts hidden; the plane menu is what the hangar shows first.
		mc.menuUpgrade.gameObject.SetActive(false);
		mc.panelSpec = (RectTransform)Blank.Child(hanger, "Panel-spec");
		Blank.Ui<Text>(mc.panelSpec, "Panel-PR/Text-PR");
		mc.textPV = Blank.Ui<Text>(mc.panelSpec, "Panel-PR/Text-PV");
		mc.textModel = Blank.Ui<Text>(mc.panelSpec, "Text-model");
		mc.uiSpec = new RectTransform[4]; mc.uiDelta = new RectTransform[4]; mc.textSpecStages = new Text[4];
		mc.textUTime = new Text[4]; mc.textUPrice = new Text[4]; mc.textUPriceGold = new Text[4]; mc.textUFPrice = new Text[4];
		mc.buttonUpgradeBuy = new Transform[4]; mc.buttonUpgradeBuyGold = new Transform[4]; mc.buttonUpgradeFin = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			// The Bar-<spec> images each need their own RectTransform. Ui<Image> creates them
			// under Panel-spec through Child, so the casts hold.
			mc.uiSpec[i] = (RectTransform)Blank.Ui<Image>(mc.panelSpec, "Bar-" + specs[i]).transform;
			mc.uiDelta[i] = (RectTransform)Blank.Ui<Image>(mc.panelSpec, "Bar-" + specs[i] + "-delta").transform;
			Transform item = Blank.Child(mc.menuUpgrade, "Item-" + specs[i]);
			mc.textSpecStages[i] = Blank.Ui<Text>(item, "Text-stage");
			// Only row 0 uses the bare name. Rows 1 to 3 are named "TextUTime (1)" to "TextUTime
			// (3)", each under its own Item row.
			mc.textUTime[i] = Blank.Ui<Text>(item, i == 0 ? "TextUTime" : "TextUTime (" + i + ")");
			mc.buttonUpgradeBuy[i] = Blank.Child(item, "Button-buy");
			mc.textUPrice[i] = Blank.Ui<Text>(mc.buttonUpgradeBuy[i], "Text-price");
			mc.buttonUpgradeBuyGold[i] = Blank.Child(item, "Button-buygold");
			mc.textUPriceGold[i] = Blank.Ui<Text>(mc.buttonUpgradeBuyGold[i], "Text-price");
			mc.buttonUpgradeFin[i] = Blank.Child(item, "Button-fin");
			mc.textUFPrice[i] = Blank.Ui<Text>(mc.buttonUpgradeFin[i], "Text-price");
		}

		// store: three scrolling lists of the 15 products
		mc.toggleDiamond = Blank.Ui<Toggle>(store, "Panel-black/Toggle-diamond");
		mc.toggleFund = Blank.Ui<Toggle>(store, "Panel-black/Toggle-funds");
		mc.togglePack = Blank.Ui<Toggle>(store, "Panel-black/Toggle-pack");
		mc.scrollDiamond = Blank.Ui<ScrollRect>(store, "ScrollRect-diamond");
		mc.scrollFund = Blank.Ui<ScrollRect>(store, "ScrollRect-fund");
		mc.scrollPack = Blank.Child(store, "ScrollRect-pack");
		// Items 0 to 5 go in the diamond list, 6 to 11 in the fund list, and 12 to 14 in the pack
		// list. Numbering runs on across lists: for example, i = 7 is "Item7/Text-price" under
		// ScrollRect-fund.
		mc.textPrice = new Text[15];
		for (int i = 0; i < 15; i++)
		{
			Transform list = i < 6 ? mc.scrollDiamond.transform : i < 12 ? mc.scrollFund.transform : mc.scrollPack;
			mc.textPrice[i] = Blank.Ui<Text>(list, "Item" + i + "/Text-price");
		}
		// Only the diamond list starts visible.
		mc.scrollFund.gameObject.SetActive(false);
		mc.scrollPack.gameObject.SetActive(false);

		// settings: control, audio and cloud panels
		string[] tabs = { "control", "audio", "cloud" };
		mc.toggleSettings = new Toggle[3];
		mc.panelSettings = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			mc.toggleSettings[i] = Blank.Ui<Toggle>(settings, "Panel-toggle/Toggle-" + tabs[i]);
			mc.panelSettings[i] = Blank.Child(settings, "Panel-" + tabs[i]);
			// Only the control panel (index 0) starts active, and the audio and cloud panels start
			// hidden.
			mc.panelSettings[i].gameObject.SetActive(i == 0);
		}
		// Slot 0 is the Tilt toggle and slot 1 is the Touch toggle.
		mc.toggleCMode = new[] { Blank.Ui<Toggle>(settings, "Panel-control/Toggle-Tilt"), Blank.Ui<Toggle>(settings, "Panel-control/Toggle-Touch") };
		mc.toggleInvertY = Blank.Ui<Toggle>(settings, "Panel-control/Toggle-invertY");
		// Commands' bar command finds an active Scrollbar by this exact name, "Scrollbar-volume",
		// and then calls BarVolume. Renaming it breaks that command.
		mc.barVolume = Blank.Ui<Scrollbar>(settings, "Panel-audio/Scrollbar-volume");
		mc.toggleIGM = Blank.Ui<Toggle>(settings, "Panel-audio/Toggle-IGM");
		mc.toggleRPM = Blank.Ui<Toggle>(settings, "Panel-audio/Toggle-RPM");
		mc.buttonCloud = new[] { Blank.Ui<Button>(settings, "Panel-cloud/Button-save"), Blank.Ui<Button>(settings, "Panel-cloud/Button-load") };
		mc.textCloud = Blank.Ui<Text>(settings, "Panel-cloud/Text-state");
		Blank.Child(settings, "bar");
		Blank.Ui<Text>(settings, "Text-version (1)");
		mc.textCredit = Blank.Ui<Text>(credit, "Text-credit");
		mc.textStats = Blank.Ui<Text>(stats, "Text-stats");

		// the dialog and the buttons each kind of dialog shows
		mc.dialog = dialog;
		mc.dialogTitle = Blank.Ui<Text>(dialog, "Text-title");
		mc.dialogDesc = Blank.Ui<Text>(dialog, "Text-desc");
		// Each dialog kind has its own child under the one Dialog object. The label paths under
		// Canvas-dialog/Dialog reach the same children.
		mc.buttonDialBuy = Blank.Child(dialog, "Button-buy");
		mc.buttonDialDiam = Blank.Child(dialog, "Button-diamond");
		mc.buttonDialFund = Blank.Child(dialog, "Button-fund");
		mc.buttonDialFuel = Blank.Child(dialog, "Button-fuel");
		mc.textFuelDial = Blank.Ui<Text>(mc.buttonDialFuel, "Text-fuel");
		mc.textTime = Blank.Ui<Text>(mc.buttonDialFuel, "Text-time");
		mc.buttonDialFuelFull = Blank.Child(dialog, "Button-fuelfull");
		mc.buttonDialQuit = Blank.Child(dialog, "Button-quit");
		mc.buttonDialOK = Blank.Child(dialog, "Button-ok");
		mc.buttonDialRate = Blank.Child(dialog, "Button-rate");
		mc.buttonDialUnlock = Blank.Child(dialog, "Panel-unlock");
		mc.buttonDialReward = Blank.Child(dialog, "Panel-reward");
		mc.textRewardPercent = Blank.Ui<Text>(mc.buttonDialReward, "Text-percent");
		mc.textRewardGold = Blank.Ui<Text>(mc.buttonDialReward, "Text-gold");

		// the menu's words
		MenuText mt = Blank.Obj("MenuText").AddComponent<MenuText>();
		mt.txtStatic = Texts("MenuStatic.txt");
		mt.txtDynamic = Texts("MenuDynamic.txt");
		mt.txtAssTips = Texts("MenuTips.txt");
		mt.txtModels = Texts("MenuModels.txt");
		mt.txtMissions = Texts("MenuMissions.txt");
		// Slot i holds the text at labels[i]. The path is split at its first slash. For example,
		// "Canvas-main/Contents/Item-campaign/Text" gives canvas "Canvas-main" and path
		// "Contents/Item-campaign/Text". A first segment that is not one of the eleven canvas
		// names would throw on the dictionary lookup.
		mt.menuTexts = new Text[labels.Length];
		for (int i = 0; i < labels.Length; i++)
		{
			int slash = labels[i].IndexOf('/');
			mt.menuTexts[i] = Blank.Ui<Text>(canvases[labels[i].Substring(0, slash)], labels[i].Substring(slash + 1));
		}
		mc.menuText = mt;
		mm.menuText = mt;

		// Arrays listed here get these lengths only if they are still null. Fields set above keep
		// what they hold, and any engine-type field still null gets a blank child named after the
		// field.
		Blank.Fill(mc, ("missionID", 3), ("campaignPercent", 3), ("planePV", 14), ("playerSpec", 4), ("dotSprite", 3), ("picsScene", 6),
			("picsCampaign", 3), ("splashPics", 3), ("sound_clips", 4));
		// It gets its own root object, and nothing is wired into it.
		Blank.Obj("ChinesizationControl").AddComponent<ChinesizationControl>();

		// the older balance counter, on the same top bar texts
		NumberDisplay numbers = top.gameObject.AddComponent<NumberDisplay>();
		numbers.textFund = mc.textFund; numbers.textDiamond = mc.textDiamond; numbers.textFuel = mc.textFuel;
	}

	// the two language slots MenuText reads (lang_i 1) hold the same file
	static TextAsset[] Texts(string file)
	{
		// The file is read once, and both slots hold the same TextAsset instance.
		TextAsset t = Blank.Text(file);
		return new[] { t, t };
	}

	// the dot the menu copies for each plane, mission and scene: an asset outside the scene
	static Image Dot(string name)
	{
		// Image is a UnityEngine.UI type, so Add gives the root object a RectTransform before the
		// Image. The object is handed to StandIn.Prefab before the Image is returned.
		Image dot = Blank.Add<Image>(name);
		StandIn.Prefab(dot.gameObject);
		return dot;
	}
}
