/*
 * Keeps one persistent store object across scenes and forwards purchase buttons to MyIAPManager.
 * InitStore writes localized prices into MenuControl's labels. ProductReceived credits diamonds,
 * funds or both to GameData.gameSave for a product index, then saves.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public 
class StoreControl : MonoBehaviour {
	public MyIAPManager myIAP;
	public MenuControl menuCtrl;
	
	public bool isInitialized = false;
	
	void Awake (){
		DontDestroyOnLoad(gameObject);
		// Runs after DontDestroyOnLoad, so a copy arriving with a reloaded scene counts the kept
		// one and destroys itself.
		if((Object.FindObjectsOfType(typeof(StoreControl)) as StoreControl[]).Length>1)
		Destroy(gameObject);
	}
	
	
	public void ButtonBuyProduct(int product_i){
			if(myIAP.PurchaseProduct(product_i)==true){
			}
	}
	
	
	public void  InitStore (){
		menuCtrl = (MenuControl)Object.FindObjectOfType(typeof(MenuControl));
		if(menuCtrl != null){		
			int i = 0;
			// Label i gets product i's price, so textPrice needs at least as many entries as the
			// store has products.
			while(i < myIAP.m_StoreController.products.all.Length){
				menuCtrl.textPrice[i].text = myIAP.m_StoreController.products.all[i].metadata.localizedPriceString;
				i++;
			}
			isInitialized = true;
		}
	}
	
	public void  ProductReceived (int product_i){
		// Indices 0-5 add diamonds, 6-11 add funds and 12-14 add both. Any other index is only
		// logged, yet the game is still saved.
		if(product_i == 0)
			GameData.gameSave.diamonds += 20L;
		else if(product_i == 1)
			GameData.gameSave.diamonds += 50L;
		else if(product_i == 2)
			GameData.gameSave.diamonds += 150L;
		else if(product_i == 3)
			GameData.gameSave.diamonds += 400L;
		else if(product_i == 4)
			GameData.gameSave.diamonds += 1000L;
		else if(product_i == 5)
			GameData.gameSave.diamonds += 3000L;
		else if(product_i == 6)
			GameData.gameSave.funds += 20000L;
		else if(product_i == 7)
			GameData.gameSave.funds += 50000L;
		else if(product_i == 8)
			GameData.gameSave.funds += 150000L;
		else if(product_i == 9)
			GameData.gameSave.funds += 400000L;
		else if(product_i == 10)
			GameData.gameSave.funds += 1000000L;
		else if(product_i == 11)
			GameData.gameSave.funds += 3000000L;
		else if(product_i == 12){
			GameData.gameSave.diamonds += 30L;
			GameData.gameSave.funds += 30000L;
		}else if(product_i == 13){
			GameData.gameSave.diamonds += 100L;
			GameData.gameSave.funds += 100000L;
		}else if(product_i == 14){
			GameData.gameSave.diamonds += 250L;
			GameData.gameSave.funds += 250000L;
		}
		else{
			Debug.Log("Invalid Product.");
		}
		GameData.SaveGame();
	}
}
