using UnityEngine;
using System;
using System.IO;
using System.Xml.Serialization;

//Game tables (campaigns, planes, scenes, gold rewards, fuel) and the player's save
public static class GameData
{
	public static GAMESAVE gameSave; //null until LoadGame()
	
	public static CAMPAIGNDATA[] campaignData; //0 training, 1 Pacific Allies, 2 Pacific Axis
	public static PLANEDATA[] planeData; //planes in MenuText.tarrModels order
	public static SCENEUNLOCK[] sceneUnlock; //the mission that unlocks each of the 6 scenes
	public static GOLDREWARD[] goldReward; //gold for campaign progress
	
	public static int maxFuel = 10;
	public static long fuelTicks = 10 * TimeSpan.TicksPerMinute; //one fuel every 10 minutes
	
	static GameData() {
		Init(); //tables are there whichever script reads them first
	}
	
	public static void Init() {
		if (campaignData != null) return; //built once: MenuText writes the mission descriptions into it
		
		//planes a mission's hangar offers
		int[][] hangers = {
			new int[] {0}, //0 training: first flights
			new int[] {0, 2, 4, 6}, //1 training
			new int[] {0, 2}, //2 Allies fighters
			new int[] {0, 2, 4},
			new int[] {0, 2, 4, 13, 6},
			new int[] {0, 2, 4, 13, 6, 8},
			new int[] {10}, //6 Allies heavy bomber
			new int[] {12}, //7 Allies transport
			new int[] {1, 3}, //8 Axis fighters
			new int[] {1, 3, 5},
			new int[] {1, 3, 5, 7},
			new int[] {1, 3, 5, 7, 9},
			new int[] {11} //12 Axis bomber
		};
		// One row per campaign and one column per mission, giving the row of hangers that mission
		// offers. Campaign 1, mission 11 maps to row 7, so that mission offers only plane 12.
		int[][] hangerIndex = {
			new int[] {0, 0, 1, 1, 1, 1, 1, 1, 1, 1},
			new int[] {2, 2, 2, 2, 2, 3, 3, 3, 3, 3, 4, 7, 4, 6, 4, 5, 5, 5, 5, 5},
			new int[] {8, 8, 8, 8, 8, 12, 9, 9, 9, 9, 10, 10, 10, 10, 10, 11, 11, 11, 11, 11}
		};
		float[][] pv = {
			new float[] {20, 20, 22, 22, 24, 24, 26, 26, 28, 30},
			new float[] {30, 31, 32, 33, 34, 36, 37, 38, 40, 41, 43, 35, 46, 50, 48, 52, 54, 56, 58, 60},
			new float[] {30, 31, 32, 33, 34, 44, 36, 37, 39, 40, 42, 43, 45, 46, 48, 50, 52, 54, 56, 58}
		};
		//0 guns, 1 rockets, 2 torpedo, 3 bombs
		int[][] weapon = {
			new int[] {0, 0, 0, 1, 2, 3, 0, 0, 0, 0},
			new int[] {0, 3, 0, 1, 0, 3, 0, 0, 0, 1, 3, 0, 2, 3, 0, 0, 0, 0, 0, 2},
			new int[] {3, 0, 3, 0, 0, 3, 0, 0, 1, 1, 0, 1, 0, 2, 0, 2, 0, 0, 0, 0}
		};
		campaignData = new CAMPAIGNDATA[3];
		for (int c = 0; c < 3; c++) {
			campaignData[c] = new CAMPAIGNDATA();
			// pv sets how many missions each campaign has, so the hangerIndex and weapon rows must
			// be at least as long as the pv row.
			campaignData[c].missionData = new MISSIONDATA[pv[c].Length];
			for (int m = 0; m < pv[c].Length; m++) {
				MISSIONDATA md = new MISSIONDATA();
				md.hangerPlanes = hangers[hangerIndex[c][m]];
				md.PV = pv[c][m];
				md.sec_weapon = weapon[c][m];
				if (c == 0) {
					md.fuel = 1;
					md.rewardFund = 300 + 100 * m;
					md.unlockGold = 5 + m;
				}
				else {
					// In campaigns 1 and 2, missions 0–9 cost 2 fuel and later missions cost 3.
					// Training always costs 1.
					md.fuel = m < 10 ? 2 : 3;
					// Campaign mission 19 pays 1000 + 250 * 19 = 5750. Training mission 9 pays 300
					// + 100 * 9 = 1200.
					md.rewardFund = 1000 + 250 * m;
					md.unlockGold = 10 + m;
				}
				// Scales the completion bonus by mission index: 0.5 at mission 0, 0.975 at mission
				// 19.
				md.bonusMul = 0.5f + 0.025f * m;
				campaignData[c].missionData[m] = md;
			}
		}
		
		//power, agility, maxblood, weaponstrength
		float[][] spec = {
			new float[] {0.30f, 0.30f, 0.30f, 0.30f}, //0 Hawk III
			new float[] {0.28f, 0.40f, 0.26f, 0.28f}, //1 Type 96
			new float[] {0.38f, 0.32f, 0.40f, 0.38f}, //2 Warhawk
			new float[] {0.38f, 0.50f, 0.28f, 0.36f}, //3 Zero
			new float[] {0.42f, 0.38f, 0.48f, 0.40f}, //4 Wildcat
			new float[] {0.50f, 0.42f, 0.40f, 0.46f}, //5 Raiden
			new float[] {0.56f, 0.46f, 0.52f, 0.52f}, //6 Corsair
			new float[] {0.54f, 0.52f, 0.46f, 0.50f}, //7 Hien
			new float[] {0.62f, 0.50f, 0.58f, 0.62f}, //8 Lightning
			new float[] {0.64f, 0.56f, 0.50f, 0.64f}, //9 Shinden
			new float[] {0.46f, 0.14f, 0.82f, 0.58f}, //10 Flying Fortress
			new float[] {0.44f, 0.18f, 0.60f, 0.54f}, //11 Betty
			new float[] {0.36f, 0.16f, 0.68f, 0.20f}, //12 Skytrain
			new float[] {0.52f, 0.44f, 0.48f, 0.50f} //13 Mustang
		};
		long[] price = {0, 3000, 6000, 6000, 10000, 12000, 22000, 20000, 32000, 34000, 26000, 18000, 12000, 16000};
		int[] minutes = {0, 2, 5, 5, 10, 15, 30, 30, 60, 60, 45, 30, 20, 20}; //production time
		planeData = new PLANEDATA[spec.Length];
		for (int p = 0; p < spec.Length; p++) {
			PLANEDATA pd = new PLANEDATA();
			pd.spec = spec[p];
			// Planes 10 to 12 gain 0.03 per stage; every other plane gains 0.05. The gain applies
			// to each of the four spec values.
			float plus = (p >= 10 && p <= 12) ? 0.03f : 0.05f; //per upgrade stage
			pd.plus = new float[] {plus, plus, plus, plus};
			pd.priceFund = price[p];
			pd.time = minutes[p] * TimeSpan.TicksPerMinute;
			//5 upgrade stages: 4 bought with funds and built in time, the last bought with gold at once
			pd.upgradeData = new UPGRADEDATA[5];
			for (int s = 0; s < 5; s++) {
				pd.upgradeData[s] = new UPGRADEDATA();
				if (s < 4) {
					// Uses integer division on long. For plane 8 at 32000: 500 + 3200 = 3700, so
					// the stages cost 3700, 7400, 11100 and 14800 and take 5, 10, 15 and 20
					// minutes.
					pd.upgradeData[s].priceFund = (500 + price[p] / 10) * (s + 1);
					pd.upgradeData[s].time = (s + 1) * 5 * TimeSpan.TicksPerMinute;
				}
				else
					pd.upgradeData[s].priceDiamond = 10 + price[p] / 4000;
			}
			planeData[p] = pd;
		}
		
		// Scene i opens the first time the named campaign mission is completed. Each pair must
		// name a mission index that exists in that campaign.
		int[,] scenes = {{0, 0}, {0, 5}, {1, 6}, {2, 6}, {1, 14}, {2, 14}}; //gameMode, missionID
		sceneUnlock = new SCENEUNLOCK[6];
		for (int i = 0; i < 6; i++) {
			sceneUnlock[i] = new SCENEUNLOCK();
			sceneUnlock[i].gameMode = scenes[i, 0];
			sceneUnlock[i].missionID = scenes[i, 1];
		}
		
		int[,] golds = {{0, 2, 30, 5}, {0, 9, 100, 20}, {1, 9, 50, 20}, {1, 14, 75, 30}, {1, 19, 100, 50}, {2, 9, 50, 20}, {2, 14, 75, 30}, {2, 19, 100, 50}}; //gameMode, missionID, percent, gold
		goldReward = new GOLDREWARD[golds.GetLength(0)];
		for (int i = 0; i < goldReward.Length; i++) {
			goldReward[i] = new GOLDREWARD();
			goldReward[i].gameMode = golds[i, 0];
			goldReward[i].missionID = golds[i, 1];
			goldReward[i].percent = golds[i, 2];
			goldReward[i].gold = golds[i, 3];
		}
	}
	
	public static void LoadGame() {
		string path = Application.persistentDataPath + "/GameSave.dat";
		if (File.Exists(path)) {
			// If the file is malformed, Deserialize throws here and gameSave keeps its previous
			// value.
			gameSave = (GAMESAVE) new XmlSerializer(typeof(GAMESAVE)).Deserialize(new MemoryStream(File.ReadAllBytes(path)));
			return;
		}
		
		//new game
		gameSave = new GAMESAVE();
		gameSave.funds = 5000;
		gameSave.diamonds = 20;
		gameSave.fuel = maxFuel;
		// fuelTime holds the moment the next fuel unit is due, not the time of the last refill.
		gameSave.fuelTime = DateTime.UtcNow.Ticks + fuelTicks;
		gameSave.isAds = true; //ads until a product is bought
		
		// These arrays are sized from the tables, so Init must have run before a new game is
		// built.
		gameSave.planeSave = new PLANESAVE[planeData.Length];
		for (int p = 0; p < planeData.Length; p++) {
			gameSave.planeSave[p] = new PLANESAVE();
			gameSave.planeSave[p].state = p == 0 ? 1 : 0; //the first plane is owned
			gameSave.planeSave[p].upgradeState = new int[4];
			gameSave.planeSave[p].upgradeStage = new int[4];
			gameSave.planeSave[p].upgradeTime = new long[4];
		}
		
		gameSave.campaignSave = new CAMPAIGNSAVE[campaignData.Length];
		for (int c = 0; c < campaignData.Length; c++) {
			gameSave.campaignSave[c] = new CAMPAIGNSAVE();
			gameSave.campaignSave[c].missionState = new int[campaignData[c].missionData.Length];
			// Starting at 1 leaves mission 0 of each campaign at 0, the open state.
			for (int m = 1; m < campaignData[c].missionData.Length; m++)
				gameSave.campaignSave[c].missionState[m] = -1; //locked; each campaign's first mission is open
		}
		
		gameSave.sceneUnlock = new int[sceneUnlock.Length];
		// The new save is written at once, so the next launch reads the file instead of starting a
		// new game.
		SaveGame();
	}
	
	public static void SaveGame() {
		File.WriteAllBytes(Application.persistentDataPath + "/GameSave.dat", GameSaveToBytes());
	}
	
	public static byte[] GameSaveToBytes() {
		MemoryStream stream = new MemoryStream();
		new XmlSerializer(typeof(GAMESAVE)).Serialize(stream, gameSave);
		return stream.ToArray();
	}
	
	public static void BytesToGameSave(byte[] bytes) {
		// If Deserialize throws, the old save stays in place and nothing is written.
		gameSave = (GAMESAVE) new XmlSerializer(typeof(GAMESAVE)).Deserialize(new MemoryStream(bytes));
		SaveGame();
	}
}
