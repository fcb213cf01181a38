// Stand-in for Unity IAP (UnityEngine.Purchasing), the core calls a store listener such as the project's IAPPurchaser makes: the store initializes at once and answers every purchase unpaid unless UnityPurchasing.Paid is set.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }

	public enum PurchaseProcessingResult { Complete, Pending }

	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

	public interface IPurchasingModule { }

	public interface IExtensionProvider { }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(string productId);
		void ConfirmPendingPurchase(Product product);
	}

	public class ProductDefinition
	{
		public string id;
		public ProductType type;
	}

	public class Product
	{
		public ProductDefinition definition;
		public bool availableToPurchase = true;
		public string transactionID;
		public string receipt;
		public bool hasReceipt { get { return receipt != null; } }
	}

	public class ProductCollection
	{
		public Product[] all;

		public Product WithID(string id)
		{
			return all.FirstOrDefault(p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(new ProductDefinition { id = id, type = type });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		// Billing setting: false (the default) answers every purchase unpaid; only a test's own call sets it.
		public static bool Paid;

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Store store = new Store { listener = listener };
			store.products = new ProductCollection { all = builder.products.Select(d => new Product { definition = d }).ToArray() };
			listener.OnInitialized(store, store);
		}

		class Store : IStoreController, IExtensionProvider
		{
			internal IStoreListener listener;
			public ProductCollection products { get; internal set; }
			int transactions;

			public void InitiatePurchase(string productId)
			{
				Product product = products.WithID(productId);
				if (product == null)
				{
					Debug.Log("Billing: unknown product " + productId);
					listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable);
				}
				else if (!Paid)
				{
					Debug.Log("Billing: " + productId + " not paid");
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				}
				else
				{
					transactions++;
					product.transactionID = "stand-in-" + transactions;
					product.receipt = "{\"Store\":\"stand-in\",\"TransactionID\":\"" + product.transactionID + "\"}";
					Debug.Log("Billing: " + productId + " paid, transaction " + product.transactionID);
					listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
				}
			}

			public void ConfirmPendingPurchase(Product product)
			{
			}
		}
	}
}
