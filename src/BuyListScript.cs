/// <summary>
/// The store popup's coin tab: the normal plans of each "GetBuyList" that BuyPopup passes on, one purchase
/// button each (the special offer's list).
/// </summary>
public class BuyListScript : SpecialOfferScript
{
	protected override string ListNotification { get { return "GetBuyList"; } }
}
