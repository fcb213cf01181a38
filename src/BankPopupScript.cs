using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// The bank popup, shown when the player's chips don't suit a table: asks for the plan list when it first
/// opens and shows its normal plans ("AllBUYDATA").
/// </summary>
public class BankPopupScript : SpecialOfferScript
{
	protected override string ListNotification { get { return BuyPopup.GetBuyList; } }

	void Start()
	{
		GameController.Instance.GetBuyPlane(Application.platform == RuntimePlatform.IPhonePlayer ? "iOs" : "Android", Application.version);
	}
}
