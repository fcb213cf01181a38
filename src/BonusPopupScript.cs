using UnityEngine;
using UnityEngine.UI;
using JsonData;

/// <summary>
/// The bonus popup: the chips and diamonds won (daily bonus, video bonus, referral). Collecting hands the bonus
/// to the lobby ("AddBonusData"), which counts the chips up to the new total and saves it.
/// </summary>
public class BonusPopupScript : MonoBehaviour
{
	public Text BonusCoins;
	public Text BonusHammer;
	public Button CollectButton;
	JsonUtils.CommonBonusPojo Bonus;

	void Start()
	{
		CollectButton.onClick.AddListener(Collect);
	}

	public void SetMessage(JsonUtils.CommonBonusPojo Bonus)
	{
		this.Bonus = Bonus;
		BonusCoins.text = Bonus.BonusCoins;
		BonusHammer.text = Bonus.BonusHammer;
	}

	void Collect()
	{
		gameObject.SetActive(false);
		this.PostNotification(ChoosePopScript.HideMainOverlay);
		this.PostNotification(ChooseGameSceneScript.AddBonusData, Bonus);
	}
}
