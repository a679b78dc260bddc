/*
 * Bridges game code and platform services. Its js-prefixed methods either forward a request by
 * SendMessage to a cs-prefixed handler on a component of the same GameObject, or take a callback
 * result and pass it on to the menu or game controller. Awake keeps a single persistent instance
 * across scene loads. Reward and fill callbacks go to menuControl when it is set and otherwise to
 * gameControl, while purchase callbacks credit the save, store it and report to menuControl.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using System;

[Serializable]
public class JSInterface : MonoBehaviour
{
	public MenuControl menuControl;
	public GameControl gameControl; 
	public int init;
	public String sname;
	
	public JSInterface()
    {
        sname = String.Empty;
    }
	
	/// <summary>
	/// The object is marked persistent before the count, so a copy arriving with a new scene sees
	/// two instances and destroys itself; init increments only on the survivor.
	/// </summary>
	public virtual void Awake()
	{
		DontDestroyOnLoad(gameObject);
		if(((JSInterface[])FindObjectsOfType(typeof(JSInterface))).Length > 1 )
			Destroy(gameObject);
		else init++;
	}

	public virtual void jsShowInterstitial()
	{
		// Interstitials are requested only while the save's isAds flag is true.
		if(GameData.gameSave.isAds)
		SendMessage("csShowInterstitial");
	}

	public virtual void jsShowReward()
	{
		SendMessage("csShowReward");
	}

	public virtual void jsHandleReward()
	{
		// Only one controller is notified, and with neither set the callback does nothing.
		if (menuControl)
			menuControl.HandleReward();
		else if (gameControl)
			gameControl.HandleReward();
	}

	public virtual void jsHandleNoFill()
	{
		if (menuControl)
			menuControl.DialogNoFill();
		else if (gameControl)
			gameControl.DialogNoFill();
	}

	public virtual void jsHandleFill()
	{
		if (menuControl)
			menuControl.DialogFill();
		else if (gameControl)
			gameControl.DialogFill();
	}

	public virtual void jsShowBanner()
	{
		SendMessage("csShowBanner");
	}

	public virtual void jsHideBanner()
	{
		SendMessage("csHideBanner");
	}

	public virtual void jsSaveGame()
	{
		// Time and progress are sent before the serialized save bytes.
		SendMessage("csSetTime", GameData.gameSave.totalPlayTime);
		SendMessage("csSetProgress", GameData.gameSave.totalPercent);
		SendMessage("csSaveGame", GameData.GameSaveToBytes());
	}

	public virtual void jsLoadGame()
	{
		SendMessage("csLoadGame");
	}

	public virtual void jsCloudSaveUI()
	{
		SendMessage("csCloudSaveUI");
	}
	
	public virtual void jsCloudToLocal(byte[] data)
	{
		// Replaces the local save state with the state decoded from the cloud bytes.
		GameData.BytesToGameSave(data);
	}
	
	/// <summary>
	/// Both cloud buttons are re-enabled for every state. States 4, 1, 2 and 3 select messages 52,
	/// 53, 54 and 55, and any other value leaves the text unchanged. This needs menuControl set and
	/// at least 56 dynamic lines, which come from the text asset because the fixed overrides stop
	/// at 35.
	/// </summary>
	public virtual void jsCloudButtons(int state)
	{
		menuControl.buttonCloud[0].interactable = true;
		menuControl.buttonCloud[1].interactable = true;
		if(state == 4)
			menuControl.textCloud.text = menuControl.menuText.tarrDynamic[52];
		else if(state == 1)
		{
			menuControl.textCloud.text = menuControl.menuText.tarrDynamic[53];
		}
		else if(state == 2)
		{
			menuControl.textCloud.text = menuControl.menuText.tarrDynamic[54];
		}
		else if(state == 3)
			menuControl.textCloud.text = menuControl.menuText.tarrDynamic[55];
	}

	//IAP
	public virtual void jsProductReceived(int product_i)
	{
		// Ids 0 to 5 add diamonds, 6 to 11 add funds and 12 to 14 add both, and each amount also
		// goes into the matching lifetime total; id 13 adds 100 diamonds and 100000 funds.
		// productType is 1, 2 or 3 for these groups and stays 0 otherwise.
		int productType = 0;
		long diamonds = 0;
		long funds = 0;
		
		// Any purchase turns ads off; the branch for an unknown id sets the flag to true.
		GameData.gameSave.isAds = false;
		//gold
		if(product_i == 0)
		{
			productType = 1;
			diamonds = 20;
			funds = 0;
			GameData.gameSave.diamonds += 20;
			GameData.gameSave.totalGoldEarned += 20;
		}
		else if(product_i == 1)
		{
			productType = 1;
			diamonds = 50;
			funds = 0;
			GameData.gameSave.diamonds += 50;
			GameData.gameSave.totalGoldEarned += 50;
		}
		else if(product_i == 2)
		{
			productType = 1;
			diamonds = 150;
			funds = 0;
			GameData.gameSave.diamonds += 150;
			GameData.gameSave.totalGoldEarned += 150;
		}
		else if(product_i == 3)
		{
			productType = 1;
			diamonds = 400;
			funds = 0;
			GameData.gameSave.diamonds += 400;
			GameData.gameSave.totalGoldEarned += 400;
		}
		else if(product_i == 4)
		{
			productType = 1;
			diamonds = 1000;
			funds = 0;
			GameData.gameSave.diamonds += 1000;
			GameData.gameSave.totalGoldEarned += 1000;
		}
		else if(product_i == 5)
		{
			productType = 1;
			diamonds = 3000;
			funds = 0;
			GameData.gameSave.diamonds += 3000;
			GameData.gameSave.totalGoldEarned += 3000;
		}//fund
		else if(product_i == 6)
		{
			productType = 2;
			diamonds = 0;
			funds = 20000;
			GameData.gameSave.funds += 20000;
			GameData.gameSave.totalFundsEarned += 20000;
		}
		else if(product_i == 7)
		{
			productType = 2;
			diamonds = 0;
			funds = 50000;
			GameData.gameSave.funds += 50000;
			GameData.gameSave.totalFundsEarned += 50000;
		}
		else if(product_i == 8)
		{
			productType = 2;
			diamonds = 0;
			funds = 150000;
			GameData.gameSave.funds += 150000;
			GameData.gameSave.totalFundsEarned += 150000;
		}
		else if(product_i == 9)
		{
			productType = 2;
			diamonds = 0;
			funds = 400000;
			GameData.gameSave.funds += 400000;
			GameData.gameSave.totalFundsEarned += 400000;
		}
		else if(product_i == 10)
		{
			productType = 2;
			diamonds = 0;
			funds = 1000000;
			GameData.gameSave.funds += 1000000;
			GameData.gameSave.totalFundsEarned += 1000000;
		}
		else if(product_i == 11)
		{
			productType = 2;
			diamonds = 0;
			funds = 3000000;
			GameData.gameSave.funds += 3000000;
			GameData.gameSave.totalFundsEarned += 3000000;
		}//special
		else if(product_i == 12)
		{
			productType = 3;
			diamonds = 30;
			funds = 30000;
			GameData.gameSave.diamonds += 30;
			GameData.gameSave.funds += 30000;
			GameData.gameSave.totalGoldEarned += 30;
			GameData.gameSave.totalFundsEarned += 30000;
		}
		else if(product_i == 13)
		{		
			productType = 3;
			diamonds = 100;
			funds = 100000;
			GameData.gameSave.diamonds += 100;
			GameData.gameSave.funds += 100000;
			GameData.gameSave.totalGoldEarned += 100;
			GameData.gameSave.totalFundsEarned += 100000;
		}
		else if(product_i == 14)
		{
			productType = 3;
			diamonds = 250;
			funds = 250000;
			GameData.gameSave.diamonds += 250;
			GameData.gameSave.funds += 250000;
			GameData.gameSave.totalGoldEarned += 250;
			GameData.gameSave.totalFundsEarned += 250000;
		}
		
		else 
		{
			GameData.gameSave.isAds = true;
			Debug.Log("Invalid Product.");
		}
		// Saving and reporting run for every id, unknown ones included, which report type 0 with
		// zero amounts; menuControl must be set.
		GameData.SaveGame();
		menuControl.ProductSuccess (productType, diamonds, funds);
	}
	
	public virtual void Main()
	{
		
	}
}
