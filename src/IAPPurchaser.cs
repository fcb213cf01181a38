using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using AssemblyCSharp;
using JsonData;

/// <summary>
/// The store's billing, through Unity IAP. A purchase that fails posts "IapErrorMessage", which the
/// lobby and table popups show; a paid one is saved (Iap_Data) and sent to the server as planpurchase
/// with its receipt.
/// </summary>
public class IAPPurchaser : IStoreListener
{
	public static readonly IAPPurchaser Instance = new IAPPurchaser();

	IStoreController controller;
	JsonUtils.GetBuyPlan[] plans;

	public void InitializePurchasing(List<string> productIds, JsonUtils.GetBuyPlan[] plans)
	{
		this.plans = plans;
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		foreach (string id in productIds)
			builder.AddProduct(id, ProductType.Consumable);
		UnityPurchasing.Initialize(this, builder);
	}

	public void BuyProduct(string productId)
	{
		controller.InitiatePurchase(productId);
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		this.controller = controller;
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("IAPPurchaser: initialize failed " + error);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		JsonUtils.IAPDataPojo data = new JsonUtils.IAPDataPojo();
		foreach (JsonUtils.GetBuyPlan plan in plans)
			if (plan.StoreKey == e.purchasedProduct.definition.id)
				data.PlanId = plan.PlanId;
		data.ReceptDetail = e.purchasedProduct.receipt;
		PlayerConfig.SaveIAPData(data);
		GameController.Instance.SendBuyPlane(data.PlanId, data.ReceptDetail);
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		Debug.Log("IAPPurchaser: purchase failed " + failureReason);
		this.PostNotification("IapErrorMessage");
	}
}
