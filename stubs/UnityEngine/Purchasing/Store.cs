// Stand-in for Unity IAP: a store with no billing. Every price is 0 and every purchase is answered unpaid.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum InitializationFailureReason { }
	public enum PurchaseProcessingResult { Complete }
	public enum PurchaseFailureReason { PaymentDeclined }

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

	public interface IExtensionProvider
	{
		T GetExtension<T>();
	}

	public interface IAppleExtensions
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public class ProductDefinition
	{
		public readonly string id;

		public ProductDefinition(string id) { this.id = id; }
	}

	public class ProductMetadata
	{
		// No price list here.
		public decimal localizedPrice { get { return 0m; } }
	}

	public class Product
	{
		public readonly ProductDefinition definition;
		public readonly ProductMetadata metadata = new ProductMetadata();
		public bool availableToPurchase { get { return true; } }

		internal Product(ProductDefinition definition) { this.definition = definition; }
	}

	public class ProductCollection
	{
		readonly List<Product> all = new List<Product>();

		internal ProductCollection(List<ProductDefinition> definitions) {
			foreach (ProductDefinition d in definitions) all.Add(new Product(d));
		}

		public Product WithID(string id) { return all.Find(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public readonly Product purchasedProduct;

		internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
	}

	public static class UnityPurchasing
	{
		// Test-only switch: while a test has set it, a purchase pays (ProcessPurchase) instead of failing.
		// Only tests set it; no script, scene, setting or command of the example does, so the game never pays.
		public static bool testPays = false;

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) {
			Store store = new Store(listener, new ProductCollection(builder.products));
			listener.OnInitialized(store, store);
		}

		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			readonly IStoreListener listener;
			readonly ProductCollection catalogue;

			public Store(IStoreListener listener, ProductCollection catalogue) {
				this.listener = listener;
				this.catalogue = catalogue;
			}

			public ProductCollection products { get { return catalogue; } }

			// Answered unpaid, unless a test has set testPays.
			public void InitiatePurchase(Product product) {
				if (testPays) listener.ProcessPurchase(new PurchaseEventArgs(product));
				else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}

			public T GetExtension<T>() { return this is T ? (T)(object)this : default(T); }

			// Nothing to restore.
			public void RestoreTransactions(Action<bool> callback) { callback(false); }
		}
	}
}
