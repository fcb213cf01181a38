using UnityEngine;
using UnityEngine.UI;
using JsonData;

/// <summary>
/// The daily-bonus popup: the chips and diamonds won.
/// </summary>
public class BonusPopupScript : MonoBehaviour
{
	public Text BonusCoins;
	public Text BonusHammer;

	public void SetMessage(JsonUtils.CommonBonusPojo Bonus)
	{
		BonusCoins.text = Bonus.BonusCoins;
		BonusHammer.text = Bonus.BonusHammer;
	}
}
