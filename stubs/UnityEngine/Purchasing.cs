// Stand-in for Unity IAP (UnityEngine.Purchasing) and the app store behind it (outside service: billing).
// Initialize hands the listener, at once, a controller with the products that were configured; each product's
// price comes from the store's catalog below. A purchase answers unpaid (OnPurchaseFailed, PaymentDeclined).
// Nothing pays, except a test's own call to the internal StandInStore.Pay(productId).
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension
{
	public interface IPurchasingModule
	{
	}
}

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable
	}

	public enum InitializationFailureReason
	{
		NoProductsAvailable = 1
	}

	public enum PurchaseFailureReason
	{
		PaymentDeclined = 5
	}

	public enum PurchaseProcessingResult
	{
		Complete
	}

	public interface IExtensionProvider
	{
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		internal StandardPurchasingModule()
		{
		}

		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}

	public class ConfigurationBuilder
	{
		internal List<ProductDefinition> products = new List<ProductDefinition>();

		internal ConfigurationBuilder()
		{
		}

		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.RemoveAll(d => d.id == id);
			products.Add(new ProductDefinition(id));
			return this;
		}
	}

	public class ProductDefinition
	{
		internal ProductDefinition(string id) { this.id = id; }
		public string id { get; private set; }
	}

	public class ProductMetadata
	{
		internal ProductMetadata(string localizedPriceString) { this.localizedPriceString = localizedPriceString; }
		public string localizedPriceString { get; private set; }
	}

	public class Product
	{
		internal Product(ProductDefinition definition, ProductMetadata metadata, bool availableToPurchase)
		{
			this.definition = definition;
			this.metadata = metadata;
			this.availableToPurchase = availableToPurchase;
		}

		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; private set; }
		public bool availableToPurchase { get; private set; }
	}

	public class ProductCollection
	{
		Product[] products;

		internal ProductCollection(Product[] products)
		{
			this.products = products;
		}

		public Product[] all
		{
			get { return products; }
		}

		public Product WithID(string id)
		{
			foreach (Product p in products)
				if (p.definition.id == id)
					return p;
			return null;
		}
	}

	public class PurchaseEventArgs
	{
		internal PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}

		public Product purchasedProduct { get; private set; }
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			StandInStore.Initialize(listener, builder);
		}
	}

	// The store's side: its catalog, the controller it hands out, and the test-only way to pay.
	internal class StandInStore : IStoreController, IExtensionProvider
	{
		// The store's catalog: product id -> price in US dollars. A configured id missing here is not
		// available to purchase (as a product the store does not know).
		internal static Dictionary<string, decimal> catalog = new Dictionary<string, decimal>
		{
			{ "gold_20", 0.99m }, { "gold_50", 1.99m }, { "gold_150", 4.99m },
			{ "gold_400", 9.99m }, { "gold_1000", 19.99m }, { "gold_3000", 49.99m },
			{ "funds_20000", 0.99m }, { "funds_50000", 1.99m }, { "funds_150000", 4.99m },
			{ "funds_400000", 9.99m }, { "funds_1000000", 19.99m }, { "funds_3000000", 49.99m },
			{ "pack_30", 1.99m }, { "pack_100", 4.99m }, { "pack_250", 9.99m },
			{ "virtualcurrency_100", 0.99m }
		};

		// The listener and controller of the last Initialize.
		internal static IStoreListener listener;
		internal static StandInStore store;

		ProductCollection collection;

		public ProductCollection products
		{
			get { return collection; }
		}

		internal static string PriceString(decimal price)
		{
			return "$" + price.ToString("0.00", CultureInfo.InvariantCulture);
		}

		internal static void Initialize(IStoreListener l, ConfigurationBuilder builder)
		{
			List<Product> list = new List<Product>();
			bool any = false;
			foreach (ProductDefinition d in builder.products)
			{
				decimal price;
				bool known = catalog.TryGetValue(d.id, out price);
				any |= known;
				list.Add(new Product(d, new ProductMetadata(known ? PriceString(price) : string.Empty), known));
			}
			if (!any)
			{
				l.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
				return;
			}
			listener = l;
			store = new StandInStore();
			store.collection = new ProductCollection(list.ToArray());
			l.OnInitialized(store, store);
		}

		public void InitiatePurchase(Product product)
		{
			if (product == null)
			{
				Debug.Log("Trying to purchase null Product");
				return;
			}
			if (this == store && listener != null)
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
		}

		// TEST ONLY: the store completes a paid purchase of this product: the listener's ProcessPurchase
		// receives it. False when billing is not initialised or the product is not available.
		internal static bool Pay(string productId)
		{
			if (store == null || listener == null)
				return false;
			Product p = store.collection.WithID(productId);
			if (p == null || !p.availableToPurchase)
				return false;
			listener.ProcessPurchase(new PurchaseEventArgs(p));
			return true;
		}

		// Forget the last initialisation and the purchases (a new world).
		internal static void Reset()
		{
			listener = null;
			store = null;
		}
	}
}
