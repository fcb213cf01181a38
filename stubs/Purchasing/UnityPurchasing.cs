// Stand-in for Unity IAP (UnityEngine.Purchasing), the core calls a store listener such as the project's IAPPurchaser makes: the store initializes at once and answers every purchase unpaid unless UnityPurchasing.Paid is set.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable }

	public enum PurchaseProcessingResult { Complete }

	// The store always initializes here, so no reason is ever given.
	public enum InitializationFailureReason { }

	public enum PurchaseFailureReason { ProductUnavailable, PaymentDeclined }

	public interface IPurchasingModule { }

	public interface IExtensionProvider { }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public interface IStoreController
	{
		void InitiatePurchase(string productId);
	}

	public class ProductDefinition
	{
		public string id;
	}

	public class Product
	{
		public ProductDefinition definition;
		public string receipt;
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

		public static ConfigurationBuilder Instance(IPurchasingModule first)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(new ProductDefinition { id = id });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		// Billing setting: false (the default) answers every purchase unpaid; only a test's own call sets it.
		public static bool Paid;

		// The receipts of the purchases paid in this run, which the game-server stand-in credits.
		internal static readonly HashSet<string> PaidReceipts = new HashSet<string>();

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Store store = new Store { listener = listener, products = builder.products.Select(d => new Product { definition = d }).ToArray() };
			listener.OnInitialized(store, store);
		}

		class Store : IStoreController, IExtensionProvider
		{
			internal IStoreListener listener;
			internal Product[] products;
			int transactions;

			public void InitiatePurchase(string productId)
			{
				Product product = products.FirstOrDefault(p => p.definition.id == productId);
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
					string transactionID = "stand-in-" + ++transactions;
					product.receipt = "{\"Store\":\"stand-in\",\"TransactionID\":\"" + transactionID + "\"}";
					PaidReceipts.Add(product.receipt);
					Debug.Log("Billing: " + productId + " paid, transaction " + transactionID);
					listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
				}
			}
		}
	}
}
