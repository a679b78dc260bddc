/*
 * Runs the menu scene as a player would, through command strings passed to Run (button and toggle
 * names, mouse moves, key presses, drag events and "wait" frame counts), then checks MenuControl
 * fields, the live save S, the save file read back by Disk, PlayerPrefs and the logged platform
 * calls. Saved edits the live save, writes it, restarts and reopens the menu, so a test starts
 * from a save loaded as at launch. Asserting on Disk() shows that an action wrote the file, while
 * S shows only the in-memory state. Timers are made due by moving their stored tick values into
 * the past with Ago and waiting some frames.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// The menu's jobs (hangar, campaigns and missions, unlocks and rewards, survival and free flight, planes, buying,
// upgrades, fuel, store, settings, stats, credits, Back, social, cloud, replay), each run from the host's start as a
// player would, then the rules they rest on.
public class MenuTests : Play
{
	/// <summary>
	/// The menu being checked; New assigns it, and tests that return from a game call
	/// Find&lt;MenuControl&gt;() again, because the menu is gone while a game runs (StartAMission
	/// sees Find return null).
	/// </summary>
	MenuControl m;

	/// <summary>
	/// Read from GameData.gameSave on every access rather than cached, so after Restart it gives
	/// the reloaded save, not the one held before.
	/// </summary>
	static GAMESAVE S
	{
		get { return GameData.gameSave; }
	}

	/// <summary>
	/// UtcNow in ticks minus the given minutes. A negative argument gives a time ahead: Ago(-3.0)
	/// is three minutes from now. Ago(0.01) is 0.6 seconds back, which makes a stored timer already
	/// due.
	/// </summary>
	static long Ago(double minutes)
	{
		return DateTime.UtcNow.Ticks - (long)(minutes * TimeSpan.TicksPerMinute);
	}

	// the menu, a second after it opened (its Chinese labels are set by then)
	MenuControl New()
	{
		// Kept in m so the assertions that follow read this instance.
		m = Menu();
		Run("wait 60");
		return m;
	}

	// a saved game: the save changed and written, then the game started again on the same device
	MenuControl Saved(Action<GAMESAVE> change)
	{
		// Opened first so GameData.gameSave exists for the change; the instance is not kept, since
		// New opens a fresh menu after Restart.
		Menu();
		change(GameData.gameSave);
		// Written before Restart; otherwise the change would stay in memory only and the restarted
		// game would load the older file.
		GameData.SaveGame();
		Restart();
		return New();
	}

	// the save as it is on disk
	GAMESAVE Disk()
	{
		// A new object on each call, so a value that is only changed in S and not yet saved shows
		// up as a difference from Disk().
		using (FileStream f = File.OpenRead(Path.Combine(dir, "GameSave.dat")))
			return (GAMESAVE)new XmlSerializer(typeof(GAMESAVE)).Deserialize(f);
	}

	// what the platform was last asked to do with the banner
	static string Banner()
	{
		// LastOrDefault gives the most recent banner call, or null if none was logged.
		return StandIn.Log.LastOrDefault(l => l.StartsWith("Ads: banner"));
	}

	// ---- one test a job ----

	[Fact]
	public void Hangar_ShowsThePlaneItsSpecsAndPv_AndDragOrbitsIt()
	{
		Saved(s => s.planeSave[0].upgradeStage[0] = 2);
		Run("ButtonHanger");
		// Screen 4 is the hangar from the main menu; BackNavigation shows Back leads from it to 0.
		Assert.Equal(4, m.menuID);
		Assert.True(m.player.isMenu);
		Assert.Equal(m.menuText.tarrModels[0], m.textModel.text);
		Assert.Equal(0.40f, m.uiSpec[0].localScale.x, 3);	// 0.30 + 2 stages of 0.05
		Assert.Equal(0.30f, m.uiSpec[1].localScale.x, 3);
		Assert.Equal("32.5", m.textPV.text);	// (0.40 + 3 * 0.30) * 25
		Assert.Equal("2<size=30>/ 5</size>", m.textSpecStages[0].text);
		Assert.True(On(m.panelUpgrade));
		Assert.False(On(m.panelStart) || On(m.panelBuy) || On(m.panelInfo));
		// Finished stages over all specs out of 20: four specs (uiSpec up to index 3) of five
		// stages each; two stages on spec 0 give "2/20".
		Assert.Equal("2/20", m.textUFinished[1].text);

		Run("wait 30");
		float y0 = m.Orbit.eulerAngles.y;
		Run("mouse 100 300 1", "DragBegin", "mouse 160 300 1", "wait 2", "DragEnd", "mouse 160 300 0");
		// A 60-pixel drag to the right is checked against a range of degrees rather than an exact
		// angle.
		Assert.InRange(m.Orbit.eulerAngles.y - y0, 10f, 60f);
		NoErrors();
	}

	[Fact]
	public void Campaigns_AndMissionPages()
	{
		// Five passed missions of training's ten give the "50" below; Stats shows one mission is a
		// tenth of training.
		Saved(s => { for (int i = 0; i < 5; i++) s.campaignSave[0].missionState[i] = 1; });
		Run("ButtonCampaigns");
		Assert.True(On(m.canvasCampaign));
		Assert.Equal(D(0), m.textTitle.text);
		Assert.Equal("50" + D(12), m.textPercent[0].text);
		Assert.Equal("0" + D(12), m.textPercent[1].text);

		Run("ButtonCampaign 1", "wait 5");
		MenuMission mm = m.menuMission;
		Assert.Equal(10, m.menuID);
		Assert.Equal(D(8), m.textTitle.text);
		Assert.Equal(20, m.dotsMission.Length);
		Assert.Equal(D(13) + "1", mm.textMissionTitle[0].text);
		Assert.Equal(D(14) + "<b>2</b>", mm.textMissionCost[0].text);
		Assert.Equal(D(15) + "<b>30.0</b>", mm.textMissionPV[0].text);
		Assert.Equal("1,000", mm.textMissionReward[0].text);
		Assert.Equal(GameData.campaignData[1].missionData[0].descript, mm.textMissionDescp[0].text);
		Assert.True(On(m.menuUnlocked));

		// a swipe to the left turns to the next page, a locked mission
		Run("mouse 700 300 1", "MissionDragBegin", "mouse 500 300 0", "MissionDragEnd", "wait 60");
		// missionID holds one current page per campaign, indexed by campaign number.
		Assert.Equal(1, m.missionID[1]);
		Assert.Equal(D(13) + "2", mm.textMissionTitle[0].text);
		Assert.Equal(D(51), mm.textMissionDescp[0].text);
		Assert.Equal(mm.picsLocked, mm.PicsMission[0].sprite);
		Assert.True(On(m.menuLocked));
		// Unlocking mission 2 of campaign 1 costs 11 gold; UnlockMissionWithGold shows mission 3
		// costs 12.
		Assert.Equal("11", m.textUnlockGold.text);
		// The dot of the current page is scaled to 1.5 and the others stay at 1, as
		// SurvivalSceneAndSky shows for scenes.
		Assert.Equal(1.5f, m.dotsMission[1].transform.localScale.x);

		// Two presses from page 1 end on page 0, with the first page's frame back at x 0.
		Run("ButtonMissionL", "wait 60", "ButtonMissionL", "wait 60");
		Assert.Equal(0, m.missionID[1]);
		Assert.Equal(D(13) + "1", mm.textMissionTitle[0].text);
		Assert.Equal(0f, mm.pages[0].localPosition.x);

		// back from training mission 3, the page keeps its title and description past the menu's first second
		Run("ButtonBack", "ButtonCampaign 0", "ButtonMissionR", "wait 60", "ButtonMissionR", "wait 60", "ButtonMission", "ButtonStart", "wait 400", "AbortGame", "wait 150");
		mm = Find<MenuMission>();
		Assert.Equal(D(13) + "3", mm.textMissionTitle[0].text);
		Assert.Equal(GameData.campaignData[0].missionData[2].descript, mm.textMissionDescp[0].text);
		NoErrors();
	}

	[Fact]
	public void UnlockMissionWithGold_AndNotEnoughGold()
	{
		New();
		Run("ButtonCampaigns", "ButtonCampaign 1", "ButtonMissionR", "ButtonUnlockMission", "wait 60");
		// A fresh save has 20 gold and 5,000 funds, as the other tests' sums show.
		Assert.Equal(9, S.diamonds);	// 20 - 11
		// The unlock writes 0, the state the other tests give an open, unpassed mission, and saves
		// at once, with the 11 added to totalGoldSpent.
		Assert.Equal(0, Disk().campaignSave[1].missionState[1]);
		Assert.Equal(11, Disk().totalGoldSpent);
		Assert.True(On(m.menuUnlocked));
		Assert.Equal(GameData.campaignData[1].missionData[1].descript, m.menuMission.textMissionDescp[0].text);

		Run("ButtonMissionR", "ButtonUnlockMission");	// 12 gold, 9 left
		// The failed second unlock takes nothing; the dialog offers the gold shop instead.
		Assert.Equal(9, S.diamonds);
		Assert.True(On(m.dialog));
		Assert.Equal(D(28), m.dialogTitle.text);
		Assert.True(On(m.buttonDialDiam));
		NoErrors();
	}

	[Fact]
	public void CampaignReward_AfterAPassedMission()
	{
		// back from a passed third training mission: its gold reward (30%: 5 gold), then the next mission
		Saved(s => { for (int i = 0; i < 3; i++) s.campaignSave[0].missionState[i] = 1; s.campaignSave[0].missionState[3] = 0; });
		// MissionPassed and the campaign's MissionID (0-based, 2 is the third mission) mark a
		// mission just passed; they are set before Restart so the reopened menu reads them.
		PlayerPrefs.SetInt("MissionPassed", 1);
		PlayerPrefs.SetInt("MissionID0", 2);
		Restart();
		New();
		Run("ButtonCampaigns", "ButtonCampaign 0", "wait 100");
		// rewardState 4 is the gold dialog; CampaignReward shows 5 for a scene unlock and 6 for
		// the word of thanks.
		Assert.Equal(4, m.rewardState);
		Assert.True(On(m.dialog) && On(m.buttonDialReward));
		Assert.Equal(D(23), m.dialogTitle.text);
		Assert.Equal("5", m.textRewardGold.text);
		Assert.Equal("30" + D(24), m.textRewardPercent.text);
		// 20 + 5: the gold is saved while the dialog is still open, and MissionPassed is cleared
		// so the reward is not given twice.
		Assert.Equal(25, Disk().diamonds);
		Assert.Equal(0, PlayerPrefs.GetInt("MissionPassed"));

		Run("ButtonCancel", "wait 120");
		Assert.Equal(0, m.rewardState);
		// After the dialog the page moves to the mission after the one passed: index 3, titled
		// "4".
		Assert.Equal(3, m.missionID[0]);
		Assert.Equal(D(13) + "4", m.menuMission.textMissionTitle[0].text);
		Assert.True(On(m.rewardHide[2]));
		Assert.Equal(0f, m.rewardHide[0].anchoredPosition.y);
		NoErrors();
	}

	[Fact]
	public void SurvivalSceneAndSky()
	{
		New();
		// Mode 20 is the free flight; ButtonSurvival 10 opens survival on screen 2 instead of 3.
		Run("ButtonSurvival 20");
		Assert.Equal(3, m.menuID);
		Assert.Equal(D(2), m.textTitle.text);
		Assert.True(On(m.canvasScene) && On(m.panelSceneUnlocked));
		Assert.Equal(6, m.dotsScene.Length);

		// a fling to the left moves on to the next scene, and the list settles on it
		Run("mouse 700 300 1", "SceneDragBegin", "mouse 400 300 1", "mouse 400 300 0", "SceneDragEnd", "wait 120");
		Assert.Equal(1, m.mapID);
		Assert.Equal(1.5f, m.dotsScene[1].transform.localScale.x);
		Assert.Equal(1f, m.dotsScene[0].transform.localScale.x);
		// With six scenes, scene 1 sits at 1 / (6 - 1) = 0.2 of the scroll.
		Assert.Equal(0.2f, m.scrollScene.horizontalNormalizedPosition, 2);

		Run("ToggleSky 2", "ButtonScene 1", "ButtonStart");
		Assert.Equal(31, m.menuID);
		// The chosen mode, map and sky reach the game through PlayerPrefs.
		Assert.Equal(20, PlayerPrefs.GetInt("GameMode"));
		Assert.Equal(1, PlayerPrefs.GetInt("MapID"));
		Assert.Equal(2, PlayerPrefs.GetInt("SkyID"));
		Assert.Equal(10, S.fuel);	// free flight costs no fuel
		NoErrors();
	}

	[Fact]
	public void ChooseAPlane()
	{
		Saved(s => s.planeSave[2].state = 1);
		Run("ButtonCampaigns", "ButtonCampaign 1", "ButtonMission");
		Assert.Equal(11, m.menuID);
		// Campaign 1's hangar holds planes 0 and 2; plane 2 is owned by the Saved change, so it is
		// chosen first.
		Assert.Equal(new[] { 0, 2 }, m.hangerPlanes);
		Assert.Equal(2, m.planeID);	// the last owned plane of the mission's hangar
		Assert.Equal(2, m.dots.Length);
		Assert.True(On(m.panelStart) && On(m.panelInfo));
		Run("ButtonLeft");
		Assert.Equal(0, m.planeID);
		Assert.Equal(m.menuText.tarrModels[0], m.textModel.text);
		Run("ButtonLeft");
		// A second Left on the first plane leaves planeID at 0.
		Assert.Equal(0, m.planeID);
		Run("ButtonRight", "ButtonStart");
		Assert.Equal(2, PlayerPrefs.GetInt("PlaneID"));
		Assert.Equal(0.38f, PlayerPrefs.GetFloat("playerSpec0"), 3);

		// the hangar from the main menu opens on the plane last flown
		Restart();
		New();
		Run("ButtonHanger");
		Assert.Equal(2, m.planeID);
		// planeID 2 sits at position 1 of the 14-entry list, so hanger_i is a list position and
		// not the plane's number.
		Assert.Equal(1, m.hanger_i);
		Assert.Equal(14, m.hangerPlanes.Length);
		NoErrors();
	}

	[Fact]
	public void BuyAPlane_ProductionTimer_AndNotEnoughFunds()
	{
		New();
		Run("ButtonCampaigns", "ButtonCampaign 2", "ButtonMission");
		Assert.Equal(1, m.planeID);	// Type 96: 3,000
		Assert.True(On(m.panelBuy));
		Assert.Equal("3,000", m.textBPrice[0].text);
		Run("ButtonBuyPlane");
		Assert.True(On(m.dialog) && On(m.buttonDialBuy));
		Assert.Equal(D(35), m.dialogTitle.text);
		Run("ButtonDialBuy", "wait 31");
		Assert.False(On(m.dialog));
		// 5,000 - 3,000; the plane's state becomes 2 while it is being built and 1 once owned.
		Assert.Equal(2000, S.funds);
		Assert.Equal(2, Disk().planeSave[1].state);
		Assert.True(On(m.panelFinish));
		Assert.StartsWith(D(16) + "00:01:5", m.textFinishTime.text);

		// Moving finishTime just into the past makes the next frames complete the build, saving
		// state 1 and giving its dot sprite 2.
		S.planeSave[1].finishTime = Ago(0.01);	// two minutes later
		Run("wait 31");
		Assert.Equal(1, Disk().planeSave[1].state);
		Assert.True(On(m.panelStart));
		Assert.False(On(m.panelFinish));
		Assert.Equal(m.dotSprite[2], m.dots[0].sprite);

		Run("ButtonRight", "ButtonBuyPlane");	// Zero: 6,000, 2,000 left
		// Zero costs 6,000 against 2,000 left, so the dialog offers funds and no buy button; funds
		// stay unchanged.
		Assert.Equal(D(37), m.dialogTitle.text);
		Assert.True(On(m.buttonDialFund));
		Assert.False(On(m.buttonDialBuy));
		Assert.Equal(2000, S.funds);
		NoErrors();
	}

	[Fact]
	public void FinishProductionWithGold_AfterBuyingGold()
	{
		Saved(s => s.diamonds = 1);
		Run("ButtonCampaigns", "ButtonCampaign 2", "ButtonMission", "ButtonBuyPlane", "ButtonDialBuy", "wait 31");
		Assert.Equal("2", m.textBFPrice.text);
		// Finishing costs 2 gold and the save holds 1, so the plane stays in production and the
		// gold shop is offered.
		Run("ButtonBuyFin");	// 1 gold of 2
		Assert.Equal(2, S.planeSave[1].state);
		Assert.Equal(D(28), m.dialogTitle.text);
		Assert.True(On(m.buttonDialDiam));

		// the dialog's way to the shop, 20 gold bought, back to the hangar
		Run("ButtonStore 0", "ButtonBuyProduct 0", "ButtonCancel", "ButtonBack");
		Assert.Equal(11, m.menuID);
		Assert.True(On(m.canvasHanger) && On(m.menuPlane));
		Run("ButtonBuyFin");
		// 21 - 2; finishing clears finishTime to 0 and saves the owned state.
		Assert.Equal(19, S.diamonds);
		Assert.Equal(1, Disk().planeSave[1].state);
		Assert.Equal(0, S.planeSave[1].finishTime);
		Assert.True(On(m.panelStart));
		Assert.False(On(m.panelFinish) || On(m.dialog));
		NoErrors();
	}

	[Fact]
	public void UpgradeSpecs_WithFundsTimerAndGold()
	{
		Saved(s => s.planeSave[0].upgradeStage[2] = 4);
		Run("ButtonHanger", "ButtonUpgrade");
		Assert.Equal(42, m.menuID);
		Assert.True(On(m.menuUpgrade));
		Assert.False(On(m.menuPlane));
		Assert.Equal(D(10), m.textTitle.text);
		Assert.True(On(m.buttonUpgradeBuy[0]));
		// The first stage costs 500 and the second 1,000; uiDelta previews the next stage at 0.30
		// + 0.05.
		Assert.Equal("500", m.textUPrice[0].text);
		Assert.Equal(0.35f, m.uiDelta[0].localScale.x, 3);

		Run("ButtonBuyUpgrade 0", "wait 31");
		Assert.Equal(4500, S.funds);
		// upgradeState 2 means a stage under way; 0 means none, and the stage count rises only
		// when the timer runs out.
		Assert.Equal(2, Disk().planeSave[0].upgradeState[0]);
		Assert.True(On(m.buttonUpgradeFin[0]));
		Assert.StartsWith(D(18) + "00:04:5", m.textUTime[0].text);
		S.planeSave[0].upgradeTime[0] = Ago(0.01);
		Run("wait 31");
		Assert.Equal(1, Disk().planeSave[0].upgradeStage[0]);
		Assert.Equal(0, S.planeSave[0].upgradeState[0]);
		Assert.Equal(0.35f, m.uiSpec[0].localScale.x, 3);
		Assert.Equal("1,000", m.textUPrice[0].text);

		// two stages under way, each finished at once with gold at its own price
		Run("ButtonBuyUpgrade 0", "ButtonBuyUpgrade 1", "wait 31");
		Assert.Equal("4", m.textUFPrice[0].text);	// 2 * 10 min ^ 0.33
		Assert.Equal("3", m.textUFPrice[1].text);	// 2 * 5 min ^ 0.33
		Run("ButtonUpgradeFin 0");
		// 20 - 4, then 13 after the 3 for spec 1.
		Assert.Equal(16, S.diamonds);
		Assert.Equal(2, Disk().planeSave[0].upgradeStage[0]);
		Run("ButtonUpgradeFin 1");
		Assert.Equal(13, S.diamonds);
		Assert.Equal(1, Disk().planeSave[0].upgradeStage[1]);

		// the last stage is bought with gold
		Assert.True(On(m.buttonUpgradeBuyGold[2]));
		Assert.Equal("10", m.textUPriceGold[2].text);
		Run("ButtonBuyUpgradeGold 2");
		// 13 - 10 for spec 2's fifth and last stage; at five stages none of its three buttons is
		// shown.
		Assert.Equal(3, S.diamonds);
		Assert.Equal(5, Disk().planeSave[0].upgradeStage[2]);
		Assert.False(On(m.buttonUpgradeBuyGold[2]) || On(m.buttonUpgradeBuy[2]) || On(m.buttonUpgradeFin[2]));
		// Stages now 2 + 1 + 5 across specs 0 to 2, giving 8 of 20.
		Assert.Equal("8/20", m.textUFinished[0].text);
		NoErrors();
	}

	[Fact]
	public void StartAMission()
	{
		New();
		Run("ButtonCampaigns", "ButtonCampaign 1", "ButtonMission", "ButtonStart");
		// A campaign mission takes 2 fuel (10 to 8), the cost shown on the mission page, and
		// counts a start.
		Assert.Equal(1, Disk().missionStarts);
		Assert.Equal(8, Disk().fuel);
		Assert.Equal(1, PlayerPrefs.GetInt("GameMode"));
		Assert.Equal(0.30f, PlayerPrefs.GetFloat("playerSpec3"), 3);
		Assert.Equal(44, new FileInfo(Path.Combine(dir, "Mission.dat")).Length);
		Run("wait 70");
		Assert.True(m.splashImage.gameObject.activeSelf);	// the loading picture and a tip
		Assert.Equal(m.menuText.tips[0], m.textTips.text);
		// tips_i moves to the next tip after tips[0] is shown.
		Assert.Equal(1, PlayerPrefs.GetInt("tips_i"));
		Run("wait 300");
		Assert.NotNull(Find<GameControl>());
		// About five seconds after the loading picture the game scene has replaced the menu.
		Assert.Null(Find<MenuControl>());
		NoErrors();
	}

	[Fact]
	public void FuelRefillsOverTime()
	{
		Saved(s => { s.fuel = 5; s.fuelTime = Ago(25); });
		Run("wait 40");
		Assert.Equal(8, Disk().fuel);	// one due 25 minutes ago, two more since
		Assert.InRange(new TimeSpan(S.fuelTime - DateTime.UtcNow.Ticks).TotalMinutes, 4.9, 5.0);
		Assert.StartsWith("00:04:5", m.textTime.text);
		Run("wait 5");
		// The label lags the saved count by a few frames.
		Assert.Equal("8/10", m.textFuel.text);	// the counter catches up
		NoErrors();
	}

	[Fact]
	public void RefillWithGold_FreeFuelFromAnAd_AndNotEnoughGold()
	{
		// fuelTime a full interval ahead keeps the clock from adding fuel during the run.
		Saved(s => { s.fuel = 3; s.fuelTime = DateTime.UtcNow.Ticks + GameData.fuelTicks; });
		Run("ButtonFuel");
		Assert.True(On(m.dialog) && On(m.buttonDialFuel) && On(m.textTime));
		Run("ShowRewardedAd");
		// A watched ad adds one fuel: 3 to 4.
		Assert.Equal(4, Disk().fuel);
		Assert.Equal(D(21), m.dialogDesc.text);
		Assert.Contains("Ads: rewarded video", StandIn.Log);
		Run("ButtonRefill");
		Assert.Equal(10, S.fuel);
		// A gold refill fills to 10 for 5 gold: 20 to 15.
		Assert.Equal(15, Disk().diamonds);
		Assert.Equal(D(19), m.dialogDesc.text);
		Assert.True(On(m.buttonDialFuelFull));
		Assert.False(On(m.buttonDialFuel));

		// Each press takes 5 more gold: 15, 10, 5, 0.
		Run("ButtonCancel", "ButtonRefill", "ButtonRefill", "ButtonRefill");	// 15 gold: three refills, then none
		Assert.Equal(0, S.diamonds);
		Run("ButtonRefill");
		Assert.Equal(0, S.diamonds);
		Assert.Equal(D(28), m.dialogTitle.text);
		Assert.True(On(m.buttonDialDiam));
		NoErrors();
	}

	[Fact]
	public void Store_PricesFromBilling_ProductsCredited_AndBillingUnpaid()
	{
		New();
		Run("ButtonStore 1");
		// The store screen is -1; Back from it returns to the screen it was opened from, 0 here
		// and 7 in BackNavigation.
		Assert.Equal(-1, m.menuID);
		Assert.True(On(m.canvasStore) && On(m.scrollFund));
		Assert.False(On(m.scrollDiamond) || On(m.scrollPack) || On(m.canvasMain));
		Assert.Equal(D(11), m.textTitle.text);
		Assert.Equal("$0.99", m.textPrice[0].text);
		Assert.Equal("$9.99", m.textPrice[14].text);
		Run("ToggleFund 0", "TogglePack 1");
		Assert.True(On(m.scrollPack));
		Assert.False(On(m.scrollFund));

		Run("ButtonBuyProduct 13");
		// Product 13 credits 100,000 funds and 100 gold: 5,000 to 105,000 and 20 to 120.
		Assert.Equal(105000, S.funds);
		Assert.Equal(120, Disk().diamonds);
		Assert.True(On(m.dialog) && On(m.buttonDialOK));
		Assert.Equal(D(41), m.dialogTitle.text);
		Run("wait 200");
		// The counters on screen reach the new totals only after some frames.
		Assert.Equal("120", m.textDiamond.text);
		Assert.Equal("105,000", m.textFund.text);

		// through the billing: asked, declined, nothing credited until the store pays
		Run("StoreControl.ButtonBuyProduct 0");
		// A purchase through the billing that is declined credits nothing and logs the product id.
		Assert.Equal("Purchase failed: gold_20 PaymentDeclined", StandIn.Log.Last());
		Assert.StartsWith("ProductReceived: billing's callback", Run("StoreControl.ProductReceived 0"));
		Assert.Equal(120, S.diamonds);
		Assert.True(StandInStore.Pay("gold_20"));
		// Paying gold_20 later credits its 20 gold and saves: 120 to 140.
		Assert.Equal(140, Disk().diamonds);
		Run("ButtonCancel", "ButtonBack");
		Assert.Equal(0, m.menuID);
		Assert.True(On(m.canvasMain));
		NoErrors();
	}

	[Fact]
	public void Settings_SavedOnBack()
	{
		New();
		Run("ButtonSettings");
		Assert.Equal(5, m.menuID);
		Assert.True(On(m.canvasSetting) && On(m.panelSettings[0]));
		Assert.Equal(D(4), m.textTitle.text);
		Run("ToggleTouch 1", "ToggleInvertY 1", "ToggleControl 0", "ToggleAudio 1");
		Assert.True(On(m.panelSettings[1]));
		Assert.False(On(m.panelSettings[0]));
		Run("bar Scrollbar-volume 0.25", "ToggleIGM 1", "ToggleRPM 0");
		// The volume bar sets the menu music at once; the other choices are written by Back and
		// read again after Restart.
		Assert.Equal(0.25f, m.menu_music.volume);
		Run("ToggleAudio 0", "ToggleCloud 1");
		Assert.True(On(m.panelSettings[2]));
		Run("ButtonBack");
		Assert.Equal(0, m.menuID);
		Assert.Equal(1, PlayerPrefs.GetInt("ControlMode"));

		Restart();
		New();
		Assert.True(m.toggleInvertY.isOn);
		Assert.True(m.toggleIGM.isOn);
		Assert.False(m.toggleRPM.isOn);
		Assert.Equal(0.25f, m.barVolume.value);
		NoErrors();
	}

	[Fact]
	public void Stats()
	{
		Saved(s => { s.missionCompletes = 3; s.planeKills = 12; s.totalPlayTime = 3725; s.totalFundsEarned = 12345; s.campaignSave[0].missionState[0] = 1; });
		Run("ButtonStats");
		Assert.Equal(7, m.menuID);
		Assert.Equal(D(5), m.textTitle.text);
		string[] lines = m.textStats.text.Split('\n');
		Assert.Equal("2.0%", lines[0]);	// 10% of the training's fifth
		// totalPlayTime counts seconds: 3,725 = 3,600 + 2 × 60 + 5, shown as 01:02:05.
		Assert.Equal("01:02:05", lines[1]);
		Assert.Equal("3", lines[3]);
		Assert.Equal("12", lines[6]);
		Assert.Equal("$12,345", lines[15]);
		// The stats screen shows the banner and Back hides it; Banner reads the latest call.
		Assert.Equal("Ads: banner shown", Banner());
		Run("ButtonBack");
		Assert.Equal("Ads: banner hidden", Banner());
		Assert.True(On(m.canvasMain));
		NoErrors();
	}

	[Fact]
	public void CreditsRoll_AndReturnToSettings()
	{
		New();
		Run("ButtonSettings", "ButtonCredit");
		Assert.Equal(6, m.menuID);
		Assert.True(On(m.canvasCredit));
		Assert.False(On(m.canvasSetting));
		Assert.Equal(D(6), m.textTitle.text);
		Assert.InRange(m.textCredit.color.a, 0f, 0.02f);
		Run("wait 100");
		Assert.InRange(m.textCredit.transform.localPosition.y, 430f, 450f);	// 60 a second from 320
		// Opacity rises while the credits scroll up.
		Assert.InRange(m.textCredit.color.a, 0.78f, 0.78f);
		Run("wait 1500");
		// After the roll the credits return to settings, the screen they were opened from; at the
		// end of a campaign they return to campaigns.
		Assert.Equal(5, m.menuID);
		Assert.True(On(m.canvasSetting));
		Assert.False(On(m.canvasCredit));
		NoErrors();
	}

	[Fact]
	public void BackAndEscape_ThroughTheScreens_AndExit()
	{
		New();
		Run("ButtonCampaigns", "ButtonCampaign 0", "ButtonMission", "ButtonUpgrade", "ButtonFuel");
		Assert.Equal(12, m.menuID);
		// An open dialog takes the first Escape; the screens behind are unwound by the ones after
		// it.
		Run("key Escape");	// closes the dialog only
		Assert.False(On(m.dialog));
		Assert.Equal(12, m.menuID);
		Run("key Escape");
		Assert.Equal(11, m.menuID);
		Assert.True(On(m.menuPlane));
		Assert.False(On(m.menuUpgrade));
		Run("key Escape");
		Assert.Equal(10, m.menuID);
		Assert.True(On(m.canvasMission));
		Run("key Escape");
		Assert.Equal(1, m.menuID);
		Assert.True(On(m.canvasCampaign));
		Run("ButtonBack");
		Assert.Equal(0, m.menuID);
		Assert.True(On(m.canvasMain));
		Assert.False(StandIn.QuitRequested);
		Run("key Escape");
		// Escape on the main menu asks to quit; Back there does not.
		Assert.True(StandIn.QuitRequested);
		Assert.Contains(AndroidJavaObject.calls, c => c.StartsWith("org.roid.sharp.ILBridge.exit"));
		NoErrors();
	}

	[Fact]
	public void RateAchievementsLeaderboards()
	{
		New();
		Run("ButtonRate");
		Assert.Contains("Application.OpenURL: market://details?id=com.example.app", StandIn.Log);
		Run("ButtonAchievement");
		// With the player not signed in, the first click signs in and opens nothing; the second
		// opens the achievements.
		Assert.True(Social.localUser.authenticated);	// the first click signs in
		Assert.DoesNotContain("Social: achievements", StandIn.Log);
		Run("ButtonAchievement", "ButtonLeaderboard");
		Assert.Contains("Social: achievements", StandIn.Log);
		Assert.Contains("Social: leaderboards", StandIn.Log);
		NoErrors();
	}

	[Fact]
	public void CloudSaveAndLoad()
	{
		New();
		Run("ButtonSettings", "ToggleCloud 1", "ButtonCloudSave");	// signs in first
		// The first save signs in only; the second writes Cloud.dat.
		Assert.False(File.Exists(Path.Combine(dir, "Cloud.dat")));
		Run("ButtonCloudSave");
		Assert.True(File.Exists(Path.Combine(dir, "Cloud.dat")));
		Assert.Equal(D(52), m.textCloud.text);
		Assert.True(m.buttonCloud[0].interactable && m.buttonCloud[1].interactable);

		Run("ButtonStore 0", "ButtonBuyProduct 5", "ButtonCancel", "ButtonBack", "ButtonSettings");
		// Product 5 credits 3,000 gold: 20 to 3,020.
		Assert.Equal(3020, Disk().diamonds);
		Run("ButtonCloudLoad");
		Assert.Equal(D(53), m.textCloud.text);
		// Loading the cloud copy puts back the 20 saved before the purchase, and writes it to
		// disk.
		Assert.Equal(20, Disk().diamonds);
		Run("ButtonCloudSaveUI");
		Assert.Contains("Cloud: saved games UI", StandIn.Log);
		NoErrors();
	}

	[Fact]
	public void ReplayTheLastMission()
	{
		New();
		// a flight, its replay saved from the game, back to the menu
		Run("ButtonSurvival 10", "ButtonScene 3", "ToggleSky 1", "ButtonStart", "wait 470", "UIReplay", "wait 100", "UIFinish", "wait 100");
		Assert.True(File.Exists(Path.Combine(dir, "Replay.dat")));
		m = Find<MenuControl>();
		// The menu comes back on screen 2, the survival scenes the flight was started from.
		Assert.Equal(2, m.menuID);
		Run("LoadMission");
		Assert.Equal(1, PlayerPrefs.GetInt("Replay"));
		Assert.Equal(10, PlayerPrefs.GetInt("GameMode"));
		Assert.Equal(3, PlayerPrefs.GetInt("MapID"));
		Assert.Equal(1, PlayerPrefs.GetInt("SkyID"));
		Run("wait 370");
		// Replay set to 1 makes the game run the saved flight, with the same mode, map and sky as
		// the flight.
		Assert.Equal(1, Find<GameControl>().isReplay);
		NoErrors();
	}

	// ---- the rules the menu rests on ----

	// one fuel every 10 minutes from fuelTime, at most 10; the next due time kept
	[Theory]
	[InlineData(5, 25.0, 8, 5.0)]	// one due 25 minutes ago, two more since, the next in 5
	[InlineData(9, 60.0, 10, 10.0)]	// the cap: the rest is lost, the clock starts again
	[InlineData(3, -3.0, 3, 3.0)]	// not due yet
	public void Fuel_TicksAndCap(int fuel, double dueAgo, int expected, double nextIn)
	{
		Saved(s => { s.fuel = fuel; s.fuelTime = Ago(dueAgo); });
		Run("wait 30");
		Assert.Equal(expected, Disk().fuel);
		// The window allows for frames spent since fuelTime was written.
		Assert.InRange(new TimeSpan(S.fuelTime - DateTime.UtcNow.Ticks).TotalMinutes, nextIn - 0.05, nextIn + 0.01);
		// Only the row that fills from below up to the cap leaves text in the dialog; the other
		// rows leave it empty.
		Assert.Equal(expected == GameData.maxFuel && fuel < expected ? D(19) : string.Empty, m.dialogDesc.text);
		NoErrors();
	}

	// the game's fuel dialog (a retry without fuel) ticks the same clock and refills with gold
	[Fact]
	public void Fuel_InTheGame_RetryDialogTicksAndRefillsWithGold()
	{
		GameControl game = Mission(0);
		S.fuel = 0;
		S.fuelTime = Ago(15);
		Run("UIRetry");
		// 0 fuel due 15 minutes ago: one at the due time and one 5 minutes ago make 2.
		Assert.Equal(2, S.fuel);
		Assert.True(On(game.dialog));
		Assert.Equal("<color=brown><size=80>2</size></color>/10", game.textFuelDial.text);
		Run("GameControl.ButtonRefill");
		Assert.Equal(10, Disk().fuel);
		Assert.Equal(15, Disk().diamonds);
		S.diamonds = 4;
		S.fuel = 0;
		// With 4 gold, below the 5 a refill costs, nothing changes.
		Run("GameControl.ButtonRefill");
		Assert.Equal(0, S.fuel);
		Assert.Equal(4, S.diamonds);
		NoErrors();
	}

	// production from the hangar: the price paid, the time it takes, done on the upgrades screen
	[Theory]
	[InlineData(8, 1, 3000, 2)]
	public void Production_PriceTimerAndGoldToFinish(int rights, int plane, long price, int minutes)
	{
		Saved(s => s.funds = 40000);
		Run("ButtonHanger");
		Run(Enumerable.Repeat("ButtonRight", rights).ToArray());
		Assert.Equal(plane, m.planeID);
		// "#,##0" formats 3000 as "3,000".
		Assert.Equal(price.ToString("#,##0"), m.textBPrice[1].text);
		Run("ButtonBuyPlane", "ButtonDialBuy", "wait 30");
		Assert.Equal(40000 - price, Disk().funds);
		Assert.Equal(price, S.totalFundsSpent);
		// Building plane 1 takes two minutes from the moment of buying.
		Assert.InRange(new TimeSpan(S.planeSave[plane].finishTime - DateTime.UtcNow.Ticks).TotalMinutes, minutes - 0.05, minutes);
		Assert.Equal(m.dotSprite[1], m.dots[rights].sprite);

		// done while the player looks at the upgrades
		Run("ButtonUpgrade");
		// The timer runs out while the upgrades screen is open; the save still gets the owned
		// state.
		S.planeSave[plane].finishTime = Ago(0.01);
		Run("wait 30");
		Assert.Equal(1, Disk().planeSave[plane].state);
		NoErrors();
	}

	// too little to pay: a dialog to the shop, nothing bought or started
	[Fact]
	public void Upgrade_NotEnoughFundsOrGold_ChangeNothing()
	{
		Saved(s => { s.funds = 499; s.diamonds = 9; s.planeSave[0].upgradeStage[1] = 4; });
		Run("ButtonHanger", "ButtonUpgrade", "ButtonBuyUpgrade 0");
		// 499 funds is below the first stage's 500; nothing is started.
		Assert.Equal(D(37), m.dialogTitle.text);
		Assert.True(On(m.buttonDialFund));
		Assert.Equal(0, S.planeSave[0].upgradeState[0]);
		// Spec 1's last stage costs 10 gold and the save holds 9.
		Run("ButtonCancel", "ButtonBuyUpgradeGold 1");
		Assert.Equal(D(28), m.dialogTitle.text);
		Assert.True(On(m.buttonDialDiam));
		Assert.Equal(4, S.planeSave[0].upgradeStage[1]);
		Assert.Equal(499, Disk().funds);
		Assert.Equal(9, Disk().diamonds);
		NoErrors();
	}

	// a campaign mission needs the plane's PV (sum of specs x 25) at least the mission's
	[Theory]
	[InlineData(0, false)]	// 30.0 for 31.0
	[InlineData(1, true)]	// 31.25 for 31.0
	public void PvGate(int stages, bool starts)
	{
		// PV is the sum of four specs × 25: 4 × 0.30 × 25 = 30.0. One stage on spec 3 adds 0.05 ×
		// 25 = 1.25, giving 31.25, enough for this mission's 31.0.
		Saved(s => { s.campaignSave[1].missionState[1] = 0; s.planeSave[0].upgradeStage[3] = stages; });
		Run("ButtonCampaigns", "ButtonCampaign 1", "ButtonMission");
		Assert.Equal(!starts, m.textPV.text.StartsWith("<color=red>"));
		Run("ButtonStart");
		// A blocked start takes no fuel and shows the dialog.
		Assert.Equal(starts ? 8 : 10, Disk().fuel);
		Assert.Equal(!starts, On(m.dialog));
		if (!starts)
		{
			Assert.Equal(D(30), m.dialogTitle.text);
			Assert.Equal(D(31), m.dialogDesc.text);
		}
		NoErrors();
	}

	// survival costs 3 fuel (campaigns: StartAMission, free flight: SurvivalSceneAndSky); too little: a dialog, nothing taken
	[Theory]
	[InlineData("ButtonSurvival 10|ButtonScene 0", 3)]
	public void FuelCost_AndNotEnoughFuel(string route, int cost)
	{
		// fuelTime a full interval ahead keeps the 2 fuel from rising while the start is refused.
		Saved(s => { s.fuel = 2; s.fuelTime = DateTime.UtcNow.Ticks + GameData.fuelTicks; });
		Run(route.Split('|'));
		Run("ButtonStart");
		Assert.Equal(2, Disk().fuel);
		Assert.Equal(D(32), m.dialogTitle.text);
		Assert.Equal(D(33) + cost + D(34), m.dialogDesc.text);
		Assert.True(On(m.buttonDialFuel));
		NoErrors();
	}

	// Back from each screen leads to the one it was opened from
	[Theory]
	[InlineData("ButtonSurvival 10", 2, 0)]
	[InlineData("ButtonSurvival 10|ButtonScene 0", 21, 2)]
	[InlineData("ButtonSurvival 20|ButtonScene 0|ButtonUpgrade", 32, 31)]
	[InlineData("ButtonHanger|ButtonUpgrade", 42, 4)]
	[InlineData("ButtonHanger", 4, 0)]
	[InlineData("ButtonStats|ButtonStore 2", -1, 7)]
	public void BackNavigation(string route, int from, int to)
	{
		New();
		Run(route.Split('|'));
		Assert.Equal(from, m.menuID);
		Run("ButtonBack");
		Assert.Equal(to, m.menuID);
		// Scene lists 2 and 3 share canvasScene, stats has its own canvas, and every other target
		// here is on the hangar canvas.
		Transform canvas = to == 0 ? m.canvasMain : to == 2 || to == 3 ? m.canvasScene : to == 7 ? m.canvasStats : m.canvasHanger;
		Assert.True(On(canvas));
		Assert.False(On(m.canvasStore));
		// Screen 31 is the plane choice for free flight, so the upgrades panel must be gone again.
		if (to == 31)
			Assert.True(On(m.menuPlane) && !On(m.menuUpgrade));
		if (to == 7)
			Assert.Equal("Ads: banner shown", Banner());
		NoErrors();
	}

	// a mission just passed: gold at the campaign's milestones, a new scene, a word of thanks, then the next mission
	[Theory]
	[InlineData(0, 1, 5, 25, 20)]	// training 1: scene 1 unlocked
	[InlineData(1, 5, 6, 26, 20)]	// a quarter of a campaign: thanks
	[InlineData(1, 15, 4, 23, 50)]	// gold 30, then scene 5 unlocked
	public void CampaignReward(int c, int passed, int state, int title, long gold)
	{
		Saved(s =>
		{
			for (int i = 0; i < passed; i++)
				s.campaignSave[c].missionState[i] = 1;
			// The mission after the last passed one is set open, and MissionID points at the
			// passed one (passed - 1).
			s.campaignSave[c].missionState[passed] = 0;
			PlayerPrefs.SetInt("MissionPassed", 1);
			PlayerPrefs.SetInt("MissionID" + c, passed - 1);
		});
		Run("ButtonCampaigns", "ButtonCampaign " + c, "wait 100");
		Assert.Equal(state, m.rewardState);
		Assert.Equal(D(title), m.dialogTitle.text);
		// Rows 1 and 2 give no gold and keep 20; row 3 adds 30, giving 50.
		Assert.Equal(gold, Disk().diamonds);
		if (state == 5)
			Assert.Equal(m.picsScene[Array.FindIndex(GameData.sceneUnlock, u => u.gameMode == c && u.missionID == passed - 1)], m.imageSceneUnlocked.sprite);
		Run("ButtonCancel", "wait 2");
		// After the first dialog, the gold row goes on to the scene (4 to 5); the others are at -1
		// while the dialog closes.
		Assert.Equal(state == 4 ? 5 : -1, m.rewardState);	// the scene after the gold
		Run("ButtonCancel", "wait 100");
		Assert.Equal(0, m.rewardState);
		// The page ends on index passed, the first mission not yet passed.
		Assert.Equal(passed, m.missionID[c]);
		Assert.Equal(0, PlayerPrefs.GetInt("MissionPassed"));
		NoErrors();
	}

	// the last mission of a campaign: its gold, then the credits roll and the campaigns come back
	[Fact]
	public void CampaignReward_AtTheEnd_RollsTheCredits()
	{
		Saved(s =>
		{
			for (int i = 0; i < 20; i++)
				s.campaignSave[2].missionState[i] = 1;
			PlayerPrefs.SetInt("MissionPassed", 1);
			PlayerPrefs.SetInt("MissionID2", 19);
		});
		Run("ButtonCampaigns", "ButtonCampaign 2", "wait 100");
		// 20 + 50 for the last mission of campaign 2.
		Assert.Equal(70, Disk().diamonds);
		Run("ButtonCancel", "wait 100");
		Assert.Equal(6, m.menuID);
		Assert.True(m.isEndCredit && On(m.canvasCredit));
		Run("wait 1600");
		// isEndCredit makes the roll end on campaigns (screen 1) rather than settings, and is
		// cleared afterwards.
		Assert.Equal(1, m.menuID);
		Assert.True(On(m.canvasCampaign));
		Assert.False(m.isEndCredit);
		Assert.Equal("100" + D(12), m.textPercent[2].text);
		NoErrors();
	}

	// services that answer no: billing not ready, no cloud copy, an ad at full fuel; the quit dialog's Yes
	[Fact]
	public void Services_ThatAnswerNo_AndQuit()
	{
		New();
		IStoreController store = m.myIAP.m_StoreController;
		// With no store controller, opening the store gives a dialog and stays on screen 0; the
		// controller is put back for the steps that follow.
		m.myIAP.m_StoreController = null;
		Run("ButtonStore 0");
		Assert.Equal(D(40), m.dialogDesc.text);
		Assert.True(On(m.buttonDialOK));
		Assert.Equal(0, m.menuID);
		m.myIAP.m_StoreController = store;

		Run("ButtonCancel", "ButtonSettings", "ButtonCloudLoad", "ButtonCloudLoad");
		// Without a cloud copy, loading leaves the gold as it was.
		Assert.Equal(D(55), m.textCloud.text);
		Assert.Equal(20, S.diamonds);

		Run("ShowRewardedAd");
		// At full fuel an ad adds nothing.
		Assert.Equal(10, S.fuel);
		Assert.Equal(D(20), m.dialogDesc.text);

		S.diamonds = 7;
		Run("ButtonYes");
		Assert.True(StandIn.QuitRequested);
		// The 7 was set only in memory, so finding it on disk shows that quitting with Yes saves
		// first.
		Assert.Equal(7, Disk().diamonds);
		NoErrors();
	}
}
