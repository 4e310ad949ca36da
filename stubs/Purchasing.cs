// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that answers unpaid; every purchase fails unless a test sets UnityPurchasing.StandInPays.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable = 0, NonConsumable = 1, Subscription = 2 }
	public enum PurchaseProcessingResult { Complete = 0, Pending = 1 }
	public enum InitializationFailureReason { PurchasingUnavailable = 0, NoProductsAvailable = 1, AppNotKnown = 2 }
	public enum PurchaseFailureReason { PurchasingUnavailable = 0, ExistingPurchasePending = 1, ProductUnavailable = 2, SignatureInvalid = 3, UserCancelled = 4, PaymentDeclined = 5, DuplicateTransaction = 6, Unknown = 7 }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}
	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}
	public interface IStoreExtension { }
	public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
	public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
	public interface IPurchasingModule { }

	public class ProductDefinition
	{
		public ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
		public string id { get; }
		public ProductType type { get; }
	}
	public class ProductMetadata
	{
		public decimal localizedPrice { get; internal set; }
		public string localizedPriceString { get; internal set; } = "";
	}
	public class Product
	{
		internal Product(ProductDefinition definition) { this.definition = definition; }
		public ProductDefinition definition { get; }
		public ProductMetadata metadata { get; } = new ProductMetadata();
		/// <summary>
		/// Always true here; in Unity IAP it depends on the store's answer.
		/// </summary>
		public bool availableToPurchase => true;
	}
	public class ProductCollection
	{
		internal readonly List<Product> list = new List<Product>();
		public Product[] all => list.ToArray();
		public Product WithID(string id) => list.Find(p => p.definition.id == id);
	}
	public class PurchaseEventArgs
	{
		internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
		public Product purchasedProduct { get; }
	}

	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		readonly Dictionary<string, string> map = new Dictionary<string, string>();
		public void Add(string id, params string[] stores) { foreach (string s in stores) map[s] = id; }
		public IEnumerator<KeyValuePair<string, string>> GetEnumerator() => map.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => map.GetEnumerator();
	}
	public static class GooglePlay { public const string Name = "GooglePlay"; }
	public static class MacAppStore { public const string Name = "MacAppStore"; }

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
	}
	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();
		/// <summary>
		/// storeIDs is ignored here, while Unity IAP uses it for the per-store product IDs.
		/// </summary>
		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs) { products.Add(new ProductDefinition(id, type)); return this; }
	}

	public static class UnityPurchasing
	{
		// Stand-in only: set by a test's own call to make purchases succeed. Nothing else may set it.
		public static bool StandInPays;

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new Store(listener);
			foreach (ProductDefinition d in builder.products) store.products.list.Add(new Product(d));
			// Succeeds at once, within this call; Unity IAP answers later and may report failure.
			listener.OnInitialized(store, store);
		}

		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			readonly IStoreListener listener;
			internal Store(IStoreListener listener) { this.listener = listener; }
			public ProductCollection products { get; } = new ProductCollection();
			public void InitiatePurchase(Product product)
			{
				// The returned PurchaseProcessingResult is dropped here, so Pending is not held
				// for a later confirm as in Unity IAP.
				if (StandInPays) listener.ProcessPurchase(new PurchaseEventArgs(product));
				else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}
			public T GetExtension<T>() where T : IStoreExtension => this is T t ? t : default;
			/// <summary>
			/// Always reports false here; Unity IAP reports the restore's real outcome.
			/// </summary>
			public void RestoreTransactions(Action<bool> callback) => callback(false);
		}
	}
}
