// Stand-in for Unity IAP (UnityEngine.Purchasing): the store is offline and answers unpaid, unless a test sets StandardPurchasingModule.approvePurchases.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }

	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

	public enum PurchaseProcessingResult { Complete, Pending }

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

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public class ProductDefinition
	{
		public string id { get; internal set; }
		public string storeSpecificId { get; internal set; }
	}

	public class ProductMetadata
	{
		public string localizedPriceString { get; internal set; }
		public string localizedTitle { get; internal set; }
		public string localizedDescription { get; internal set; }
	}

	public class Product
	{
		public ProductDefinition definition { get; internal set; }
		public ProductMetadata metadata { get; internal set; }
		public bool availableToPurchase { get; internal set; }
	}

	public class ProductCollection
	{
		public Product[] all { get; internal set; }
		public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
		public Product purchasedProduct { get; private set; }
	}

	public class StandardPurchasingModule
	{
		// Only the tests can set it (InternalsVisibleTo): the store then initialises and approves purchases.
		internal static bool approvePurchases;

		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			if (!products.Any(p => p.id == id)) products.Add(new ProductDefinition { id = id, storeSpecificId = id });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		class Store : IStoreController, IExtensionProvider
		{
			public IStoreListener listener;
			public ProductCollection products { get; set; }

			/// <summary>
			/// The PurchaseProcessingResult from ProcessPurchase is dropped; Unity IAP keeps a
			/// Pending purchase open until it is confirmed.
			/// </summary>
			public void InitiatePurchase(Product product)
			{
				if (StandardPurchasingModule.approvePurchases && product.availableToPurchase)
				{
					Debug.Log("Billing: purchase of " + product.definition.id + " approved");
					listener.ProcessPurchase(new PurchaseEventArgs(product));
				}
				else listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
			}

			/// <summary>
			/// Gives default, which is null for the interface extensions, where Unity IAP hands
			/// back a working extension such as IAppleExtensions on Apple stores.
			/// </summary>
			public T GetExtension<T>() where T : IStoreExtension { return default(T); }
		}

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			if (!StandardPurchasingModule.approvePurchases)
			{
				Debug.Log("Billing: store offline");
				listener.OnInitializeFailed(InitializationFailureReason.PurchasingUnavailable);
				return;
			}
			// Every product gets a fixed price string and its id as title and description, where
			// Unity IAP fills these from the store.
			Product[] all = builder.products.Select(d => new Product { definition = d, availableToPurchase = true,
				metadata = new ProductMetadata { localizedPriceString = "$0.99", localizedTitle = d.id, localizedDescription = d.id } }).ToArray();
			Store store = new Store { listener = listener, products = new ProductCollection { all = all } };
			listener.OnInitialized(store, store);
		}
	}
}
