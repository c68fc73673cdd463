// Stand-in for Unity IAP (UnityEngine.Purchasing), the billing service behind Purchaser: no store can be reached
// here, so initialisation succeeds, every purchase is declined and restore finds nothing. Only a test's own call
// (UnityPurchasing.PayNextPurchaseForTest) makes one purchase of a product pay.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable }
	public enum InitializationFailureReason { }
	public enum PurchaseFailureReason { PaymentDeclined }
	public enum PurchaseProcessingResult { Complete }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>();
	}

	public interface IAppleExtensions
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public class StandardPurchasingModule
	{
		static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

		public static StandardPurchasingModule Instance() { return instance; }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<Product> products = new List<Product>();

		public static ConfigurationBuilder Instance(StandardPurchasingModule first) { return new ConfigurationBuilder(); }

		/// <summary>
		/// The product type is dropped here, unlike Unity IAP, whose ProductDefinition keeps it.
		/// </summary>
		public void AddProduct(string id, ProductType type) { products.Add(new Product(id)); }
	}

	public class ProductDefinition
	{
		public string id { get; }
		public string storeSpecificId { get; }

		internal ProductDefinition(string id) { this.id = id; storeSpecificId = id; }
	}

	public class Product
	{
		public ProductDefinition definition { get; }
		/// <summary>
		/// Always true here; in Unity IAP it depends on what the store reported for the product.
		/// </summary>
		public bool availableToPurchase { get { return true; } }

		internal Product(string id) { definition = new ProductDefinition(id); }
	}

	public class ProductCollection
	{
		readonly List<Product> all;

		internal ProductCollection(List<Product> all) { this.all = all; }

		public Product WithID(string id) { return all.Find(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; }

		internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
	}

	public static class UnityPurchasing
	{
		static readonly List<string> paidForTest = new List<string>();

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Host.Log("[IAP] store initialised with " + builder.products.Count + " products");
			Store store = new Store(listener, new ProductCollection(builder.products));
			// OnInitialized is called before Initialize returns; Unity IAP answers later, once it
			// has reached the store.
			listener.OnInitialized(store, store);
		}

		/// <summary>Test hook: the next purchase of this product pays (once).</summary>
		public static void PayNextPurchaseForTest(string productId) { paidForTest.Add(productId); }

		/// <summary>Test hook: forgets purchases made to pay and not yet bought.</summary>
		public static void ResetForTest() { paidForTest.Clear(); }

		// The controller and the extension provider (whose only extension is the Apple one).
		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			readonly IStoreListener listener;

			public ProductCollection products { get; }

			public Store(IStoreListener listener, ProductCollection products) { this.listener = listener; this.products = products; }

			public void InitiatePurchase(Product product)
			{
				string id = product.definition.id;
				if (paidForTest.Remove(id)) {
					Host.Log("[IAP] purchase of " + id + " paid");
					// ProcessPurchase runs before InitiatePurchase returns and its result is
					// ignored; Unity IAP calls back later and holds a Pending purchase until it is
					// confirmed.
					listener.ProcessPurchase(new PurchaseEventArgs(product));
				} else {
					Host.Log("[IAP] purchase of " + id + " declined");
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				}
			}

			public T GetExtension<T>() { return this is T extension ? extension : default(T); }

			public void RestoreTransactions(Action<bool> callback)
			{
				Host.Log("[IAP] restore found nothing");
				callback(true);
			}
		}
	}
}
