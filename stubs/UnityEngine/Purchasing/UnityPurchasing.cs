// Stand-in for Unity IAP's UnityPurchasing: initialises at once with the configured products; purchases go unpaid unless storePays.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing {
	public enum ProductType { Consumable, NonConsumable }
	public enum InitializationFailureReason { }
	public enum PurchaseFailureReason { PaymentDeclined }
	public enum PurchaseProcessingResult { Complete }

	public static class UnityPurchasing {
		// For tests: when true a purchase is paid (ProcessPurchase), otherwise it fails (OnPurchaseFailed).
		public static bool storePays;

		/// <summary>
		/// Calls OnInitialized at once, before returning, and never OnInitializeFailed; Unity IAP
		/// initialises asynchronously and can fail.
		/// </summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) {
			StoreController controller = new StoreController(listener, builder.products);
			listener.OnInitialized(controller, controller);
		}
	}

	public class StandardPurchasingModule {
		static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

		public static StandardPurchasingModule Instance() {
			return instance;
		}
	}

	public class ConfigurationBuilder {
		internal readonly List<Product> products = new List<Product>();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module) {
			return new ConfigurationBuilder();
		}

		/// <summary>
		/// The product type is ignored, unlike Unity IAP, which keeps it in the product's
		/// definition.
		/// </summary>
		public ConfigurationBuilder AddProduct(string id, ProductType type) {
			products.Add(new Product(id));
			return this;
		}
	}

	public class PurchaseEventArgs {
		public Product purchasedProduct { get; private set; }

		internal PurchaseEventArgs(Product product) {
			purchasedProduct = product;
		}
	}

	public interface IStoreListener {
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public interface IStoreController {
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IExtensionProvider {
		T GetExtension<T>();
	}

	public interface IAppleExtensions {
		void RestoreTransactions(Action<bool> callback);
	}

	// The store: answers each purchase at once, and a restore finds nothing.
	internal class StoreController : IStoreController, IExtensionProvider, IAppleExtensions {
		readonly IStoreListener listener;

		public ProductCollection products { get; private set; }

		public StoreController(IStoreListener listener, List<Product> products) {
			this.listener = listener;
			this.products = new ProductCollection(products.ToArray());
		}

		public void InitiatePurchase(Product product) {
			// What ProcessPurchase returns is ignored here, whereas Unity IAP acts on that result.
			if (UnityPurchasing.storePays) listener.ProcessPurchase(new PurchaseEventArgs(product));
			else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
		}

		public T GetExtension<T>() {
			return this is T ? (T)(object)this : default(T);
		}

		public void RestoreTransactions(Action<bool> callback) {
			if (callback != null) callback(true);
		}
	}
}
