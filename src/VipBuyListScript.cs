/// <summary>
/// The store popup's diamond tab: the VIP plans of each "GetBuyList" that BuyPopup passes on.
/// </summary>
public class VipBuyListScript : VipBuyScript
{
	protected override string ListNotification { get { return "GetBuyList"; } }
}
