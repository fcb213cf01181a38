using JsonData;

/// <summary>
/// The VIP bank popup: the VIP plans of the getplanlist reply ("AllBUYDATA") that the VIP bank button asks for.
/// </summary>
public class VipBuyScript : SpecialOfferScript
{
	protected override string ListNotification { get { return BuyPopup.GetBuyList; } }

	protected override JsonUtils.GetBuyPlan[] Plans(JsonUtils.PlanPurchagePojo Pojo)
	{
		return Pojo.VipPlan;
	}
}
