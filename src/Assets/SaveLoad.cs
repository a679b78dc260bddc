/*
 * Plain serializable data holders with no behavior: the mission, campaign, plane and upgrade
 * classes describe game content, while PLANESAVE, CAMPAIGNSAVE and GAMESAVE hold player progress.
 * Nesting is done with arrays: a campaign holds missions, a plane holds upgrades, and the game
 * save holds per-plane and per-campaign records plus lifetime counters. The System.Serializable
 * attribute lets Unity serialize their public fields, including nested arrays of these classes.
 */
using UnityEngine;
using System;

[System.Serializable]
public class MISSIONDATA
{
	public string descript;
	
	public int[] hangerPlanes;
	
	/// <summary>
	/// Typed long, the same as GAMESAVE.funds and the fund prices.
	/// </summary>
	public long rewardFund;
	public float bonusMul;
	public int fuel;
	public int unlockGold; //gold for mission unlock
	public int sec_weapon;
	
	public float PV; //player value
}

[System.Serializable]
public class CAMPAIGNDATA
{
	public MISSIONDATA[] missionData;
}

[System.Serializable]
public class UPGRADEDATA
{
	public long priceFund;
	public long priceDiamond;
	public long time;
}

[System.Serializable]
public class PLANEDATA
{
	public long priceFund;
	public long priceDiamond;
	public long time;
	
	public float[] spec;
	public float[] plus;
	
	/// <summary>
	/// Each element describes one upgrade of the plane, priced in funds and diamonds like the plane
	/// itself.
	/// </summary>
	public UPGRADEDATA[] upgradeData;
}

[System.Serializable]
public class SCENEUNLOCK
{
	public int gameMode;
	public int missionID; //ID of Mission or Challenge round
}

[System.Serializable]
public class GOLDREWARD
{
	public int gameMode;
	public int missionID; //ID of Mission or Challenge round
	
	public int percent;
	
	public int gold;
}

[System.Serializable]
public class PLANESAVE
{
	public int state;
	public long finishTime;
	
	public int[] upgradeState;
	public int[] upgradeStage;
	public long[] upgradeTime;
}

[System.Serializable]
public class CAMPAIGNSAVE
{
	public int[] missionState;
}

[System.Serializable]
public class GAMESAVE
{
	public long funds;
	public long diamonds;
	
	public int fuel;
	public long fuelTime;
	
	//plane upgrade
	public PLANESAVE[] planeSave;
	public CAMPAIGNSAVE[] campaignSave;
	
	public int[] sceneUnlock;
	public bool isAds;
	
	public long planeKills;
	public long shipKills;
	public long carKills;
	public long buildingKills;
	
	public long totalDeath;
	
	public long missionStarts;
	public long missionCompletes;
	public long missionFails;
	
	public long maxSurvivalWaves;
	public long maxSurvivalKills;
	
	public long totalSurvivalWaves;
	public long totalSurvivalKills;
	
	/// <summary>
	/// Play time and distance are doubles, so fractional amounts can be added without rounding to
	/// whole numbers.
	/// </summary>
	public double totalPlayTime;
	
	public double totalDistance;
	
	public long totalFundsEarned;
	public long totalFundsBuy;
	public long totalFundsSpent;
	
	public long totalGoldEarned;
	public long totalGoldBuy;
	public long totalGoldSpent;
	
	public float totalPercent;

}
