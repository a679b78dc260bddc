/*
 * Registers each ID in kProductIDs with Unity IAP as a consumable, then waits for the store's
 * callbacks. On success it keeps the controller and asks StoreControl on the same object to set up
 * the store. A purchase starts through PurchaseProduct. Its result comes back to ProcessPurchase,
 * which maps the product ID back to its index and passes that index to
 * StoreControl.ProductReceived.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

// In-app purchases of the store's 15 products (on JSInterface's object, beside StoreControl).
// Product i is the one StoreControl.ProductReceived and JSInterface.jsProductReceived grant for index i.
[Serializable]
public class MyIAPManager : MonoBehaviour, IStoreListener
{
	public IStoreController m_StoreController;
	/// <summary>
	/// The position in this array is the product index that the rest of the code uses, so the order
	/// of the entries matters.
	/// </summary>
	public static string[] kProductIDs = new string[] {
		"gold_20", "gold_50", "gold_150", "gold_400", "gold_1000", "gold_3000",	// gold
		"funds_20000", "funds_50000", "funds_150000", "funds_400000", "funds_1000000", "funds_3000000",	// fund
		"pack_30", "pack_100", "pack_250"	// special
	};

	public virtual void Start()
	{
		ConfigurationBuilder configurationBuilder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance(), new IPurchasingModule[0]);
		for (int i = 0; i < kProductIDs.Length; i++)
			configurationBuilder.AddProduct(kProductIDs[i], ProductType.Consumable);
		UnityPurchasing.Initialize(this, configurationBuilder);
	}

	// Returns whether a purchase was started.
	public virtual bool PurchaseProduct(int product_i)
	{
		// The controller stays null until OnInitialized runs, and it stays null for good if
		// initialization fails, so no purchase can start before then.
		if (m_StoreController == null)
			return false;
		// product_i must be between 0 and 14; any other value throws from the array index.
		Product product = m_StoreController.products.WithID(kProductIDs[product_i]);
		if (product == null || !product.availableToPurchase)
			return false;
		m_StoreController.InitiatePurchase(product);
		return true;
	}

	public virtual void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		m_StoreController = controller;
		StoreControl storeControl = (StoreControl)GetComponent(typeof(StoreControl));
		if (storeControl)
			storeControl.InitStore();
	}

	public virtual void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("Billing not available: " + error);
	}

	public virtual PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		// For example, "pack_100" maps to 13. An ID that is not in the list gives -1, so nothing
		// is granted, yet the purchase is still marked Complete and the store won't deliver it
		// again.
		int product_i = Array.IndexOf(kProductIDs, e.purchasedProduct.definition.id);
		StoreControl storeControl = (StoreControl)GetComponent(typeof(StoreControl));
		if (product_i >= 0 && storeControl)
			storeControl.ProductReceived(product_i);
		return PurchaseProcessingResult.Complete;
	}

	public virtual void OnPurchaseFailed(Product item, PurchaseFailureReason r)
	{
		Debug.Log("Purchase failed: " + item.definition.id + " " + r);
	}
}
