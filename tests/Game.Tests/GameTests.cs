using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game's jobs, each run from the menu's ButtonStart as a player would (input, the HUD's buttons as clicks,
// frames), then the rules they rest on.
public class GameTests : Play
{
	GameControl g;

	Airplane P
	{
		get { return g.player; }
	}

	Rigidbody Body
	{
		get { return g.player.GetComponent<Rigidbody>(); }
	}

	Objective Obj
	{
		get { return g.objectives[g.obj_index]; }
	}

	// campaign c's mission m from the menu, the missions before it passed as the menu keeps them
	GameControl Campaign(int c, int m, Action before = null)
	{
		Menu();
		// Missions before m are marked passed (1) and m itself is open (0). Later ones are left as
		// the save has them.
		for (int i = 0; i <= m; i++)
			GameData.gameSave.campaignSave[c].missionState[i] = i < m ? 1 : 0;
		if (before != null)
			before();
		// The 400 frames let the mission scene build before GameControl is looked up.
		Run("ButtonCampaigns", "ButtonCampaign " + c, "ButtonMission", "ButtonStart", "wait 400");
		return g = Find<GameControl>();
	}

	// survival (10) or free flight (20) on the first scene
	GameControl Mode(int mode)
	{
		Menu();
		Run("ButtonSurvival " + mode, "ButtonScene 0", "ButtonStart", "wait 400");
		return g = Find<GameControl>();
	}

	// frames until done (checked every 10), failing after max
	void Until(Func<bool> done, int max, string what)
	{
		// done is checked before each batch of 10 frames, so up to max + 9 frames can run.
		for (int i = 0; i < max && !done(); i += 10)
			Run("wait 10");
		Assert.True(done(), what);
	}

	// the player's plane put there (a test step for flying there): pitch up negative, as Unity's euler x
	void Put(Vector3 at, float pitch, float yaw, float speed)
	{
		P.transform.position = at;
		P.transform.rotation = Quaternion.Euler(pitch, yaw, 0f);
		Body.velocity = speed * P.transform.forward;
		// No spin is carried over from where the plane was.
		Body.angularVelocity = Vector3.zero;
	}

	// the gear lowered in flight, as the gear button does
	void GearDown()
	{
		Run("UIGear");
		Until(() => P.gearState == 2, 200, "gear down");
	}

	// the player's plane put behind the target, aimed at it (a test step), and the guns fired until it is dead
	void Shoot(Target t, int max)
	{
		Run("button Fire1 1");
		// Every 5 frames the plane is moved 120 m behind the target along its velocity, or along
		// its forward when it moves under 1 m/s.
		for (int i = 0; i < max && !t.isDead; i += 5)
		{
			Vector3 v = t.GetComponent<Rigidbody>().velocity;
			Vector3 at = t.transform.position - 120f * (v.magnitude > 1f ? v.normalized : t.transform.forward);
			P.transform.position = at;
			P.transform.rotation = Quaternion.LookRotation(t.transform.position - at, Vector3.up);
			// Matching the target's velocity keeps the range near 120 m until the next reposition.
			Body.velocity = v;
			Body.angularVelocity = Vector3.zero;
			Run("wait 5");
		}
		Run("button Fire1 0");
		Assert.True(t.isDead, t.name + " shot down");
	}

	// ---- one test a job ----

	[Fact]
	public void Load_TouchControlGetsTheTouchTrainingAndTheSavedSpecsCalibrationAndSky()
	{
		Menu();
		PlayerPrefs.SetInt("ControlMode", 1);
		PlayerPrefs.SetFloat("CalibX", -0.5f);
		PlayerPrefs.SetFloat("CalibY", -0.8f);
		Run("ButtonCampaigns", "ButtonCampaign 0", "ButtonMission", "ButtonStart", "wait 400");
		g = Find<GameControl>();
		Assert.Equal("MissionFirstFlight", g.mission.name.Replace("(Clone)", ""));	// mapStrings[5], the touch training
		Assert.True(On(g.ui_touchStick));
		Assert.False(On(g.panelCalib));
		Assert.Equal(0.8f, g.ui_throttle.transform.localScale.x);
		Assert.Equal(new Vector2(-0.5f, -0.8f), P.calibrate);
		// 0.3^1.5 * 1200 is 197.18, so 197, the full health the Reward test divides by.
		Assert.Equal((int)(Mathf.Pow(0.3f, 1.5f) * 1200), P.fullblood);	// Hawk III's maxblood spec from the menu
		Assert.Equal(g.mission.skyID, Array.IndexOf(Prefabs.Skies.Select(s => s.fogColor).ToArray(), g.sky.fogColor));
		Assert.Equal(g.sky.fogColor, RenderSettings.fogColor);
		Assert.False(On(g.ui_bomb));	// guns only
		NoErrors();
	}

	[Fact]
	public void Objectives_TheDialogThenTheLowWaypointFailsWhenFlownTooHigh()
	{
		Campaign(0, 1);	// landing practice: dialog, low waypoint (1500 ft), land
		Until(() => Obj.type == 4, 200, "the dialog");
		Until(() => On(g.ui_msgbox), 200, "message box");
		Assert.Equal(Obj.msgs[0], g.ui_msg.text);
		Until(() => Obj.type == 0, 600, "the waypoint after the dialog");
		Assert.True(Obj.waypoint.gameObject.activeSelf);
		Assert.Equal(D(21), g.textInfo[0].text);	// the altitude ceiling
		// Stick back for 200 frames climbs past the ceiling.
		Run("axis Vertical -1", "wait 200", "axis Vertical 0");
		Until(() => g.gameState == 4, 1500, "too high");
		Assert.Equal(D(2), g.ui_reason.text);
		NoErrors();
	}

	[Fact]
	public void Complete_FirstFlightPaysRewardAndBonusOpensTheNextMissionAndSaves()
	{
		Campaign(0, 0);
		long funds = GameData.gameSave.funds;
		Until(() => g.gameState == 3, 1500, "both waypoints");
		Assert.Equal("300", g.textReward.text);
		Assert.Equal("150", g.textBonus.text);	// 0.5 * 300 at full health
		Assert.Equal(funds + 450, GameData.gameSave.funds);
		Assert.Equal(1, GameData.gameSave.campaignSave[0].missionState[0]);
		Assert.Equal(0, GameData.gameSave.campaignSave[0].missionState[1]);
		Assert.Equal(1, GameData.gameSave.sceneUnlock[0]);
		Assert.Equal(1, GameData.gameSave.missionCompletes);
		Assert.Equal(1, PlayerPrefs.GetInt("MissionPassed"));
		Assert.False(On(g.ui_result));
		Run("wait 100");
		Assert.True(On(g.ui_result));	// after the chase camera
		Assert.Contains("<funds>" + (funds + 450) + "</funds>", File.ReadAllText(Path.Combine(dir, "GameSave.dat")));
		NoErrors();
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]	// gear up onto the island, a shallow descent: the collision, not the sea
	public void Failed_ADiveIntoTheSeaOrABellyLandingKillsThePilotAndCountsTheDeath(bool sea)
	{
		if (sea)
		{
			Campaign(0, 0);
			Run("axis Vertical 1");	// stick forward
		}
		else
		{
			Campaign(0, 1);
			Put(new Vector3(0f, 12f, 6500f), 5f, 0f, 50f);	// 4.4 m/s down: over the gear-up limit (2 m/s; 14 with the gear down)
		}
		Until(() => g.gameState == 4, 1500, sea ? "in the sea" : "on the ground");
		Assert.Equal(sea, P.isWater);
		Assert.Equal(D(0), g.ui_reason.text);
		Assert.True(On(g.textFail));
		Assert.Equal(1, GameData.gameSave.missionFails);
		Assert.Equal(1, GameData.gameSave.totalDeath);
		Assert.True(GameData.gameSave.totalPlayTime > 0);
		NoErrors();
	}

	[Fact]
	public void After_RetryCostsFuelAgain_TooLittleFuelShowsTheFuelDialog_FinishGoesBackToTheMissions()
	{
		Campaign(0, 0, () => { GameData.gameSave.planeKills = 1; Run("ButtonAchievement"); });	// signed in, a kill to report
		Run("MissionFailOut");
		int fuel = GameData.gameSave.fuel;
		Run("UIRetry", "wait 400");
		GameControl again = Find<GameControl>();
		Assert.NotSame(g, again);
		g = again;
		// Each retry spends one fuel.
		Assert.Equal(fuel - 1, GameData.gameSave.fuel);

		Run("MissionFailOut");
		GameData.gameSave.fuel = 0;
		// With no fuel the scene is not reloaded: the same GameControl stays and the dialog shows.
		Run("UIRetry", "wait 5");
		Assert.Same(g, Find<GameControl>());
		Assert.True(On(g.dialog));
		Assert.Equal(D(10), g.dialogTitle.text);
		Assert.True(On(g.buttonDialFuel));
		Run("ButtonCancel");
		Assert.False(On(g.dialog));

		Run("UIFinish", "wait 5");
		Assert.Null(Find<GameControl>());
		Assert.Equal(10, Find<MenuControl>().menuID);	// back on the campaign's missions

		// a new game has ads: the retry and the finish each showed one; what was reported is on the services' screens
		Assert.Equal(2, StandIn.Log.Count(l => l == "Ads: interstitial"));
		Run("ButtonAchievement", "ButtonLeaderboard");
		Assert.Contains("Social: achievements, ACHIEVEMENT_ID_KILLS_1 100%", StandIn.Log);
		Assert.Contains(StandIn.Log, l => l.StartsWith("Social: leaderboards, LEADERBOARD_ID_MISSIONS 0, LEADERBOARD_ID_KILLS 1"));
		// a bought product takes the ads away
		Run("ButtonBuyProduct 13", "ButtonMission", "ButtonStart", "wait 400", "AbortGame", "wait 5");
		// Still two: after the purchase, ending the game shows no interstitial.
		Assert.Equal(2, StandIn.Log.Count(l => l == "Ads: interstitial"));
		NoErrors();
	}

	[Fact]
	public void Pause_EscapeStopsTheGame_CalibrateTakesTheTiltAndResumes()
	{
		Campaign(0, 0);
		Run("key Escape");
		Assert.Equal(10, g.gameState);
		// With the time scale at 0, 50 frames move nothing.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(On(g.canvasPause));
		Vector3 at = P.transform.position;
		Run("wait 50");
		Assert.Equal(at, P.transform.position);
		// The tilt's y and z become CalibX and CalibY.
		Run("tilt 0 -0.6 -0.8", "UICalibrate");
		Assert.Equal(-0.6f, PlayerPrefs.GetFloat("CalibX"));
		Assert.Equal(-0.8f, PlayerPrefs.GetFloat("CalibY"));
		Assert.Equal(new Vector2(-0.6f, -0.8f), P.calibrate);
		Assert.Equal(2, g.gameState);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(On(g.canvasPause));
		Run("PauseTime");
		Assert.Equal(10, g.gameState);
		Run("PauseTime");
		Assert.Equal(2, g.gameState);
		NoErrors();
	}

	[Fact]
	public void Replay_TheSavedInputsFlyTheSamePathAgain()
	{
		Campaign(0, 0);
		Run("axis Horizontal 0.6", "wait 60", "axis Horizontal 0", "axis Vertical -0.4", "wait 80", "axis Vertical 0", "button Fire1 1", "wait 20", "button Fire1 0");
		// The replay is compared at the same frame, within 5 m.
		long frame = g.frame_i;
		Vector3 flown = P.transform.position;
		Run("MissionFailOut", "UIReplay", "wait 1");
		Until(() => Find<GameControl>() != null && Find<GameControl>().frame_i >= frame, 1000, "the replay");
		g = Find<GameControl>();
		Assert.Equal(1, g.isReplay);
		Assert.True(On(g.canvasReplay));
		Assert.False(On(g.canvasControl));
		Assert.True(Vector3.Distance(flown, P.transform.position) < 5f, flown + " " + P.transform.position);
		NoErrors();
	}

	[Fact]
	public void Fly_TakeOffFromTheRunwayThenLandAndStop()
	{
		Campaign(0, 1);
		GearDown();
		Put(new Vector3(0f, 8f, 6300f), -13f, 0f, 0f);	// on the runway, standing on its three wheels
		Run("wait 50");
		Assert.InRange(P.transform.position.y, 7f, 8.5f);
		Assert.True(P.grounded);
		// Trigger -1 for 40 frames raises the throttle to full. Trigger 1 later cuts it to 0.
		Run("axis Trigger -1", "wait 40", "axis Trigger 0");
		Assert.Equal(1f, P.throttle);
		Until(() => P.knots > 90, 600, "take-off run");
		Run("axis Vertical -0.3");
		Until(() => P.height > 60f, 600, "climbing");
		Assert.False(P.grounded);

		Run("axis Vertical 0");
		Until(() => Obj.type == 0, 1000, "the low waypoint");
		// Placed on the waypoint, the objective moves on within 2 frames.
		Put(Obj.waypoint.position, 0f, 0f, 60f);
		Run("wait 2");
		Assert.Equal(10, Obj.type);
		Put(new Vector3(0f, 12f, 6500f), 0f, 0f, 50f);	// on the approach
		Run("axis Trigger 1", "wait 40", "axis Trigger 0");
		Assert.Equal(0f, P.throttle);
		Until(() => g.gameState == 3, 3000, "landed and stopped");
		Assert.False(P.isDead);
		Assert.InRange(P.transform.position.y, 6f, 9f);
		NoErrors();
	}

	// the carrier (deck 15 m up, the cable 80 m short of its middle): a Zero's hook catches the cable and stops it
	[Fact]
	public void CarrierLanding_TheCableStopsTheHookedPlaneOnTheDeck()
	{
		Campaign(2, 4, () => GameData.gameSave.planeSave[3].state = 1);	// fleet defense, in a Zero
		GearDown();
		Run("axis Trigger 1", "wait 40", "axis Trigger 0");
		Put(new Vector3(0f, 19.5f, 2850f), 0f, 0f, 35f);	// astern of the carrier, on its axis, wheels 2 m above its deck
		Until(() => P.isHooked, 200, "the cable caught");
		Until(() => !P.isHooked, 300, "stopped by the cable");
		Run("wait 50");
		Assert.False(P.isDead);
		Assert.True(P.grounded);
		Assert.True(Body.velocity.magnitude < 0.5f, Body.velocity.ToString());
		Assert.InRange(P.transform.position.y, 16f, 18f);	// on its wheels on the deck
		Assert.InRange(P.transform.position.z, 2900f, 3125f);
		NoErrors();
	}

	[Fact]
	public void Hud_TargetSymbolsRadarLockAndCameraButton()
	{
		Campaign(0, 2);	// gunnery: three drones
		Until(() => Obj.type == 1, 800, "the drones");
		Run("wait 2");
		Assert.Equal(3, g.hud_targets.Length);
		Assert.All(g.hud_targets, h => Assert.Equal(g.canvasControl, h.parent));
		Assert.All(g.radar_targets, r => Assert.Equal(g.radar, r.parent));
		// Red while all three drones remain.
		Assert.Equal("<color=#FF0000C0>3/3</color>", g.textInfo[1].text);
		Transform drone = Obj.enemy[0];
		Vector3 at = drone.position - 200f * drone.forward;
		Put(at, 0f, drone.eulerAngles.y, drone.GetComponent<Rigidbody>().velocity.magnitude);
		// Aimed straight at the drone, so the gun locks within one frame.
		P.transform.rotation = Quaternion.LookRotation(drone.position - at, Vector3.up);
		Run("wait 1");
		Assert.True(g.gunLock);
		Assert.Equal(Color.red, g.GUI_cross.GetComponent<Image>().color);
		Assert.True(g.radar_targets[0].localPosition.magnitude > 0f);
		Run("UICamera");
		Assert.Equal(1, g.GameCam.UICamMode);
		Run("UICamera");
		Assert.Equal(0, g.GameCam.UICamMode);
		NoErrors();
	}

	[Fact]
	public void Weapons_TheGunsShootTheDronesDown()
	{
		Campaign(0, 2);
		Until(() => Obj.type == 1, 800, "the drones");
		foreach (Transform d in Obj.enemy)
			Shoot(d.GetComponent<Target>(), 600);
		Assert.Equal(3, GameData.gameSave.planeKills);
		Assert.Equal(3, g.planeKills);
		Run("wait 5");
		Assert.Equal(20, Obj.type);	// the missing-objectives dialog
		NoErrors();
	}

	[Fact]
	public void Ai_TheWaveChasesThePlayerAndABombersTurretsPickTheObjectivesEnemy()
	{
		Mode(10);
		Until(() => Obj.type == 6, 600, "the first wave");
		Airplane e = Obj.enemy[0].GetComponent<Airplane>();
		Assert.Equal((int)AIstate.ChaseB, e.ai_state);
		Assert.Same(P.transform, e.enemy);
		float far = Vector3.Distance(e.transform.position, P.transform.position);
		Run("wait 200");
		// It must close at least 300 m in 200 frames.
		Assert.True(Vector3.Distance(e.transform.position, P.transform.position) < far - 300f);

		Restart();	// a bomber on gunnery practice, as its hangar would give it
		Menu();
		GameData.gameSave.campaignSave[0].missionState[1] = 1;
		GameData.gameSave.campaignSave[0].missionState[2] = 0;
		Run("ButtonCampaigns", "ButtonCampaign 0", "ButtonMission", "ButtonStart");
		// PlaneID 10 is set after ButtonStart and before the frames in which the mission is built.
		PlayerPrefs.SetInt("PlaneID", 10);
		Run("wait 400");
		g = Find<GameControl>();
		Until(() => Obj.type == 1, 800, "the drones");
		Run("wait 2");
		Transform near = Obj.enemy.OrderBy(d => (d.position - P.transform.position).magnitude).First();
		Assert.All(P.antiAir, a => Assert.Same(near, a.enemy));
		Assert.Equal(300f, P.antiAir[0].range);
		NoErrors();
	}

	[Fact]
	public void AiStates_WayPointsWingmanTakeoffAndBreak()
	{
		Campaign(0, 2, () => Prefabs.Missions.First(x => x.name == "MissionGunnery").objectives[2].enemy[2].GetComponent<Airplane>().wCollider = new WheelCollider[0]);	// gunnery: a drone on the first one's wing, one flying its way points (no wheels)
		Until(() => Obj.type == 1, 800, "the drones");
		Airplane lead = Obj.enemy[0].GetComponent<Airplane>(), wing = Obj.enemy[1].GetComponent<Airplane>(), wp = Obj.enemy[2].GetComponent<Airplane>();
		Assert.Equal((int)AIstate.Wingman, wing.ai_state);
		Assert.Same(lead.transform, wing.enemy);
		Assert.Equal((int)AIstate.WayP, wp.ai_state);
		// Runs until the third way point is next, 10 frames a pass, failing after 1500.
		for (int n = 0; wp.wp_i < 2; n += 10)
		{
			int k = wp.wp_i;
			Run("wait 10");
			Assert.True(n < 1500, "its way points");
			Assert.InRange(wp.wp_i, k, k + 1);	// in turn, each reached
			// Between checks it either keeps its way point or is within 100 m of the one it just
			// left.
			Assert.True(wp.wp_i == k || Vector3.Distance(wp.transform.position, wp.waypoint[k].position) < 100f);
			Assert.True(Vector3.Distance(wing.transform.position, lead.transform.position) < 150f, "on its lead's wing");
		}
		NoErrors();

		Restart();
		Campaign(1, 0);	// fleet defense: a fighter takes off from the island's runway, one breaks away
		Until(() => Obj.type == 2, 1500, "protect the fleet");
		Airplane up = Obj.enemy[2].GetComponent<Airplane>(), brk = Obj.enemy[3].GetComponent<Airplane>();
		Assert.Equal((int)AIstate.Takeoff, up.ai_state);
		Assert.True(up.grounded);
		Assert.Equal((int)AIstate.Break, brk.ai_state);
		Vector3 ahead = brk.transform.forward;
		Until(() => up.transform.position.y > 20f, 300, "off the runway");
		Assert.Equal((int)AIstate.Takeoff, up.ai_state);
		Until(() => brk.ai_state != (int)AIstate.Break, 300, "the break");
		Assert.Equal((int)AIstate.ChaseB, brk.ai_state);	// its next_state
		Assert.Same(P.transform, brk.enemy);
		Assert.True(Vector3.Dot(ahead, brk.transform.forward) < 0.5f, "turned away");
		Until(() => up.ai_state != (int)AIstate.Takeoff, 800, "the climb");
		Assert.True(up.height > 200f);
		Assert.Equal((int)AIstate.ChaseB, up.ai_state);
		Assert.Same(P.transform, up.enemy);
		NoErrors();
	}

	[Fact]
	public void Targets_TheSupplyLineMovesAndGoesDown()
	{
		Campaign(0, 3);	// strike with rockets
		Until(() => Obj.type == 0, 300, "the approach");
		Put(Obj.waypoint.position, 0f, 0f, 100f);
		Until(() => Obj.type == 1, 20, "the supply line");
		Car truck = Obj.enemy[0].GetComponent<Car>();
		Train train = Obj.enemy[1].GetComponent<Train>();
		Bridge bridge = Obj.enemy[2].GetComponent<Bridge>();
		TargetShip ship = Obj.enemy[4].GetComponent<TargetShip>();
		Target flak = Obj.enemy[3].GetComponent<Target>();

		Put(new Vector3(0f, 1500f, 0f), 0f, 0f, 0f);	// a flak gun standing alone, no owner, fires at the player
		AntiAir gun = UnityEngine.Object.Instantiate(Prefabs.Planes[10].antiAir[0], new Vector3(0f, 1400f, 100f), Quaternion.identity);
		Run("wait 40");
		Assert.True(P.blood < P.fullblood, "hit by the lone gun");
		UnityEngine.Object.Destroy(gun.gameObject);

		Vector3 t0 = truck.transform.position, r0 = train.transform.position, s0 = ship.transform.position;
		Run("wait 100");
		// Each moved target covers a set range of distance in 100 frames.
		Assert.InRange(Vector3.Distance(t0, truck.transform.position), 10f, 30f);
		Assert.InRange(Vector3.Distance(r0, train.transform.position), 5f, 30f);
		Assert.InRange(Vector3.Distance(s0, ship.transform.position), 3f, 20f);
		bridge.Hit(40, P);	// under its threshold
		Assert.Equal(600, bridge.blood);
		bridge.Hit(700, P);
		Assert.True(bridge.isDead);
		Assert.False(bridge.live.gameObject.activeSelf);
		Assert.True(bridge.dead.gameObject.activeSelf);
		ship.Hit(5000, P);
		train.Hit(500, P);
		Run("wait 100");
		Assert.True(ship.transform.position.y < s0.y - 1f);	// sinking
		Assert.True(bridge.transform.position.y < 15f);	// falling
		Assert.Equal(1, GameData.gameSave.shipKills);
		Assert.Equal(11, Obj.type);	// two left: the boss

		flak.live = null;	// a building whose live look is left empty
		flak.Hit(500, P);
		Assert.False(flak.GetComponent<Collider>().enabled);
		Assert.True(flak.dead.gameObject.activeSelf);
		NoErrors();
	}

	[Fact]
	public void Survival_AWaveDownTheNextComes_DeathPaysForTheKills()
	{
		Mode(10);
		Assert.Equal(0, P.sec_weapon);
		Until(() => Obj.type == 6, 600, "the first wave");
		Shoot(Obj.enemy[0].GetComponent<Target>(), 800);
		Run("wait 2");
		Assert.Equal(7, Obj.type);
		// The next wave's number, 2, sits between the two texts.
		Assert.Equal(D(4) + 2 + D(5), g.ui_msg.text);
		Assert.Equal(g.survivalWaves[1].enemyCount, Obj.enemy.Length);
		long funds = GameData.gameSave.funds;
		Put(new Vector3(0f, 30f, 0f), 40f, 0f, 120f);	// into the sea
		Until(() => g.gameState == 4, 300, "down");
		Assert.True(On(g.canvasSurvival));
		Assert.Equal("1", g.textSuvivalKills.text);
		Assert.Equal("400", g.textSuvivalReward.text);	// 1^1.3 * 400
		Assert.Equal(funds + 400, GameData.gameSave.funds);
		Assert.Equal(1, GameData.gameSave.maxSurvivalWaves);
		Assert.Equal(1, GameData.gameSave.maxSurvivalKills);
		Run("UIFinish", "wait 5");
		Assert.Equal(2, Find<MenuControl>().menuID);
		NoErrors();
	}

	[Fact]
	public void FreeFlight_NoWeaponsATimerAndLeavingTheAreaEndsIt()
	{
		Mode(20);
		Until(() => Obj.type == 8, 200, "flying free");
		Assert.False(On(g.ui_gun));
		Assert.Equal(D(19), g.textInfo[0].text);
		Assert.StartsWith("<color=#FFFFFFC0>00:", g.textInfo[1].text);
		// 14900 m out, heading east at 150 m/s, it leaves the area within 100 frames.
		Put(new Vector3(14900f, 500f, 0f), 0f, 90f, 150f);
		Until(() => g.gameState == 4, 100, "out of the area");
		Assert.Equal(D(35), g.ui_reason.text);
		Assert.False(On(g.textFail));
		// Leaving the area in free flight is not counted as a failed mission.
		Assert.Equal(0, GameData.gameSave.missionFails);
		Run("AbortGame", "wait 5");
		Assert.Equal(3, Find<MenuControl>().menuID);
		NoErrors();
	}
	// ---- the rules the jobs rest on ----

	// each secondary weapon from the weapon button, aimed as a pilot would, at a target of the strike it is for
	[Theory]
	[InlineData(3, 0)]	// rockets at the truck
	[InlineData(4, 4)]	// a torpedo at the freighter
	[InlineData(5, 4)]	// a bomb on the freighter
	public void Weapons_RocketTorpedoAndBombHitWhatTheyAreAimedAt(int mission, int target)
	{
		Campaign(0, mission);
		Until(() => Obj.type == 0, 300, "the approach");
		Put(Obj.waypoint.position, 0f, 0f, 100f);
		Until(() => Obj.type == 1, 20, "the supply line");
		// Missions 3, 4 and 5 carry sec_weapon 1, 2 and 3.
		Assert.Equal(mission - 2, P.sec_weapon);
		Assert.True(On(g.ui_bomb));
		Assert.Equal(mission == 5, g.mark.gameObject.activeSelf);	// the bomb mark for bombs on ground targets
		Target t = Obj.enemy[target].GetComponent<Target>();
		// The bomb is dropped 301 m short (280 + 3.5 * 6) at 60 m up and 80 m/s. The torpedo goes
		// from 250 m abeam, heading 270, at 60 m/s.
		Vector3 c = t.transform.position;
		if (P.sec_weapon == 1)	// 80 m short, leading the truck, over the rocket's drop
			Put(c + new Vector3(6f, 12f, -80f), 6f, 0f, 100f);
		else if (P.sec_weapon == 2)
			Put(c + new Vector3(250f, 15f, -40f), 0f, 270f, 60f);
		else
			Put(c + new Vector3(0f, 60f, -280f - 3.5f * 6f), 0f, 0f, 80f);
		Run("UIBomb");
		Assert.Equal(P.sec_weapon == 1, g.ui_bomb.interactable);	// four rockets, then the reload
		Assert.Equal(P.sec_weapon == 1 ? "3" : "0", g.ui_weapon.text);
		Run("axis Vertical -0.5");
		Until(() => t.isDead, 800, t.name + " hit");
		Assert.False(P.isDead);
		// A ship target counts toward shipKills, any other toward carKills.
		Assert.Equal(1, t.type == 1 ? GameData.gameSave.shipKills : GameData.gameSave.carKills);
		NoErrors();
	}

	// the fail branches not met elsewhere: each ends the mission with its reason, saved as a failed mission
	[Theory]
	[InlineData("time")]
	[InlineData("critical")]
	[InlineData("gone")]
	[InlineData("protect")]
	public void Fail_TimeLimitCriticalTargetAndProtectedShipLost(string how)
	{
		if (how == "time")
		{
			Campaign(0, 3);
			Until(() => Obj.type == 0, 300, "the approach");
			Put(Obj.waypoint.position, 0f, 0f, 100f);
			Until(() => Obj.type == 1, 20, "the supply line");
			Assert.Equal(D(16), g.textInfo[0].text);
			// 149 × 100 frames held inside the area, staying short of the limit.
			for (int i = 0; i < 149; i++)
			{
				Put(new Vector3(0f, 1500f, 0f), 0f, 0f, 100f);	// away from the flak, inside the area
				Run("wait 100");
			}
			Assert.Equal(2, g.gameState);
			Assert.StartsWith("<color=#FF0000C0>00:0", g.textInfo[1].text);	// red under 30 s
			Until(() => g.gameState == 4, 200, "out of time");
			Assert.Equal(D(1), g.ui_reason.text);
		}
		else if (how == "critical" || how == "gone")
		{
			Campaign(1, 0);	// fleet defense, the carrier critical
			Until(() => Obj.type == 2, 1500, "protect the fleet");
			Assert.Equal(D(23), g.textInfo[0].text);
			Assert.Equal("<color=#00FF00C0>2/2</color>", g.textInfo[1].text);
			Assert.Equal("<color=#FF0000C0>4/4</color>", g.textInfo[3].text);
			// An emptied slot fails the mission just as an exploded critical does.
			if (how == "gone")
				g.mission.criticals[0] = null;	// its slot emptied in flight
			else
				g.mission.criticals[0].Explode();
			Run("wait 2");
			Assert.Equal(g.mission.failText, g.ui_reason.text);
			// The camera turns to the critical that blew up.
			if (how == "critical")
				Assert.Same(g.mission.criticals[0].transform, g.GameCam.target);
		}
		else
		{
			Campaign(1, 0);	// fleet defense: the destroyer protected, not critical
			Until(() => Obj.type == 2, 1500, "protect the fleet");
			Obj.friendly[1].GetComponent<Target>().Explode();
			Run("wait 2");
			Assert.Equal(Obj.msgs[1], g.ui_reason.text);
		}
		Assert.Equal(1, GameData.gameSave.missionFails);
		// Lost targets fail the mission without a pilot's death.
		Assert.Equal(0, GameData.gameSave.totalDeath);
		NoErrors();
	}

	// fleet defense: delay with AI, dialog, the cinematic on a bomber, protect (won when the attackers are down)
	[Fact]
	public void Objectives_DelayWithAiDialogCinematicAndProtect()
	{
		Campaign(1, 0);
		Until(() => Obj.type == 9, 200, "delay with AI");
		Airplane wingman = Obj.friendly[0].GetComponent<Airplane>();
		Assert.Equal((int)AIstate.Patrol, wingman.ai_state);	// set to chase, its fighter not up yet: it patrols
		Until(() => Obj.type == 3, 1000, "the cinematic");
		Assert.Equal(1, g.GameCam.CameraMode);
		Assert.True(On(g.ui_letterH));
		Assert.False(On(g.canvasControl));
		Assert.Equal(D(28), g.textObjective.text);
		Until(() => Obj.type == 2, 400, "protect");
		Assert.Equal(0, g.GameCam.CameraMode);
		Assert.True(On(g.canvasControl));
		Assert.False(On(g.ui_letterH));
		Assert.All(Obj.enemy, e => Assert.True(e.gameObject.activeSelf));
		Run("wait 200");
		Airplane bomber = Obj.enemy[0].GetComponent<Airplane>();
		Assert.True(bomber.enemy != null && bomber.enemy.GetComponent<TargetShip>() != null, "a bomber goes for a ship");
		foreach (Transform e in Obj.enemy)
			e.GetComponent<Target>().Explode();
		Run("wait 2");
		Assert.Equal(3, g.gameState);
		NoErrors();
	}

	// a dialog right after a dialog shows its first message too
	[Fact]
	public void Objectives_ADialogAfterADialogShowsEveryMessage()
	{
		Campaign(0, 1, () => Prefabs.Missions[1].objectives[2].type = 4);	// landing practice: the low waypoint made a second dialog
		Until(() => g.obj_index == 2, 600, "the second dialog");
		// Its first message shows too.
		Until(() => g.ui_msg.text == Obj.msgs[0], 200, "its message");
		Assert.Equal(2, g.obj_index);
		NoErrors();
	}

	// the boss objective: invincible until its objective, reborn while the fight lasts, the fight won when it is down
	[Fact]
	public void Objectives_TheBossFightsUntilShotDown()
	{
		Campaign(0, 3);
		Until(() => Obj.type == 0, 300, "the approach");
		Put(Obj.waypoint.position, 0f, 0f, 100f);
		Until(() => Obj.type == 1, 20, "the supply line");
		Airplane ace = g.objectives[3].enemy[0].GetComponent<Airplane>();
		for (int i = 0; i < 3; i++)
			Obj.enemy[i].GetComponent<Target>().Explode();
		Run("wait 2");
		Assert.Equal(1, g.bossState);
		Assert.False(ace.isInvincible);
		Assert.True(ace.gameObject.activeSelf);
		// The boss's HUD symbol is drawn 1.5 times larger.
		Assert.Equal(new Vector3(1.5f, 1.5f, 1f), g.hud_targets[0].localScale);
		Shoot(ace, 800);
		Run("wait 2");
		Assert.Equal(3, g.gameState);
		NoErrors();
	}

	// the reward: the mission's funds, and a bonus by the health left; a mission passed before opens nothing again
	[Theory]
	[InlineData(100, false, 376)]	// 300 + 0.5 * 300 * 100 / 197
	[InlineData(197, true, 450)]
	public void Reward_FundsAndHealthBonus_PassedBeforeOpensNothing(int blood, bool passedBefore, long paid)
	{
		Campaign(0, 0, () => { if (passedBefore) GameData.gameSave.campaignSave[0].missionState[0] = 1; });
		// Points the run at mission 0, which the save already has as passed.
		if (passedBefore)
			g.missionID[0] = 0;
		long funds = GameData.gameSave.funds;
		P.blood = blood;
		Until(() => g.gameState == 3, 1500, "complete");
		Assert.Equal(funds + paid, GameData.gameSave.funds);
		Assert.Equal(passedBefore ? 0 : 1, PlayerPrefs.GetInt("MissionPassed"));
		Assert.Equal(1, GameData.gameSave.missionCompletes);
		NoErrors();
	}

	// Mode.End: once the mission is over the stick no longer flies the player's plane (it flies itself level)
	[Fact]
	public void End_ThePlayersPlaneLeavesThePlayersControl()
	{
		Campaign(0, 0);
		Until(() => g.gameState == 3, 1500, "complete");
		Run("axis Vertical 1", "button Fire1 1", "wait 50");
		Assert.False(P.gunOn);
		Assert.False(P.isDead);
		Assert.True(P.joystick.y <= 0.15f);	// PatrolControl's pitch, not the stick's
		long recorded = P.replay_i;
		Run("wait 10");
		// Recording stops once the mission is over.
		Assert.Equal(recorded, P.replay_i);
		NoErrors();
	}

	// survival: a plane GameControl gives ai_state 2 patrols to its spawn point; past the table the last ten waves repeat
	[Fact]
	public void Survival_PatrolPlanesAndTheWaveTableRepeats()
	{
		Mode(10);
		Until(() => Obj.type == 6, 600, "the first wave");
		// The second wave's first plane is given strength 0 before it spawns.
		g.survivalWaves[1].ai_strenth[0] = 0f;
		Obj.enemy[0].GetComponent<Target>().Explode();
		Until(() => g.wave == 1 && Obj.type == 6, 300, "the second wave");
		Airplane e = Obj.enemy[0].GetComponent<Airplane>();
		Assert.Equal((int)AIstate.Patrol, e.ai_state);
		Vector3 spawn = g.mission.enemyTrans[g.survivalWaves[1].transID[0]].position;
		Run("wait 100");
		Assert.Equal((int)AIstate.Patrol, e.ai_state);
		// Either flying toward its spawn point or within 1000 m of it.
		Assert.True(e.transform.InverseTransformPoint(spawn).z > 0f || Vector3.Distance(e.transform.position, spawn) < 1000f);

		// Wave 39 is the last of 40. The next wave clamps back to 30.
		g.wave = 39;
		g.waveClamp = 39;
		foreach (Transform t in Obj.enemy)
			t.GetComponent<Target>().Explode();
		Run("wait 2");
		Assert.Equal(30, g.waveClamp);	// 40 waves, the last 10 repeated
		Assert.Equal(g.survivalWaves[30].enemyCount, Obj.enemy.Length);
		NoErrors();
	}

	// a replay plays the inputs but pays nothing and counts nothing
	[Fact]
	public void Replay_ACompletedReplayPaysNothing()
	{
		Campaign(0, 0);
		Until(() => g.gameState == 3, 1500, "complete");
		long funds = GameData.gameSave.funds;
		Run("UIReplay", "wait 400");
		g = Find<GameControl>();
		Until(() => g.gameState == 3, 1500, "complete again");
		Assert.Equal(funds, GameData.gameSave.funds);
		Assert.Equal(1, GameData.gameSave.missionCompletes);
		Run("UIFinish", "wait 5");
		// Finishing clears the Replay flag.
		Assert.Equal(0, PlayerPrefs.GetInt("Replay"));
		NoErrors();
	}
}
