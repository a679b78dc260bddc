/*
 * Sets up Unity IAP with one consumable product and lets the game start a purchase of it. Start
 * registers the product and initializes purchasing with this component as the listener.
 * OnInitialized then stores the controller, and until that happens PurchaseCurrency does nothing.
 * The purchasing system calls ProcessPurchase for each completed transaction.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

[Serializable]
public class MyStoreClass : MonoBehaviour, IStoreListener
{
	public IStoreController m_StoreController;
	[NonSerialized]
	public static string kProductID100Currency = "virtualcurrency_100";

	public virtual void Start()
	{
		ConfigurationBuilder configurationBuilder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance(), new IPurchasingModule[0]);
		configurationBuilder.AddProduct(MyStoreClass.kProductID100Currency, ProductType.Consumable);
		UnityPurchasing.Initialize(this, configurationBuilder);
	}

	public virtual void PurchaseCurrency()
	{
		// Without a controller, initialization has not finished or has failed, and
		// OnInitializeFailed records nothing, so the request is dropped silently.
		if (!RuntimeServices.EqualityOperator(m_StoreController, null))
		{
			Product product = m_StoreController.products.WithID(MyStoreClass.kProductID100Currency);
			// The product must be in the store's catalog and available; otherwise no purchase
			// starts.
			if (!RuntimeServices.EqualityOperator(product, null) && product.availableToPurchase)
			{
				m_StoreController.InitiatePurchase(product);
			}
		}
	}
	
	public virtual void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		m_StoreController = controller;
	}

	public virtual void OnInitializeFailed(InitializationFailureReason error)
	{
	}

	/// <summary>
	/// Returning Complete for every product tells Unity IAP the transaction is finished, so it is
	/// not reported again. For the known ID, the only action here is the log line.
	/// </summary>
	public virtual PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		if (string.Equals(e.purchasedProduct.definition.id, MyStoreClass.kProductID100Currency, StringComparison.Ordinal))
		{
			Debug.Log("Purchased 100 coins");
		}
		return PurchaseProcessingResult.Complete;
	}

	public virtual void OnPurchaseFailed(Product item, PurchaseFailureReason r)
	{
	}
}
