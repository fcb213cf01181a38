using UnityEngine;
using UnityEngine.UI;
using JsonData;

/// <summary>
/// The redeem-offer popup: the offer's message, chips and diamonds.
/// </summary>
public class GiftPopupScript : MonoBehaviour
{
	public Text OfferMessage;
	public Text OfferCoins;
	public Text OfferHammer;

	public void SetMessage(JsonUtils.GiftPojo Gift)
	{
		OfferMessage.text = Gift.OfferMessage;
		OfferCoins.text = Gift.OfferCoins;
		OfferHammer.text = Gift.OfferHammer;
	}
}
