using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using JsonData;

/// <summary>
/// The lobby's daily slot: shows the cards of the dailybonusslot reply and its prize, which
/// ChooseGameSceneScript.SLotCollectChips collects.
/// </summary>
public class SlotController : MonoBehaviour
{
	/// <summary>
	/// Posted with the JsonUtils.SlotGameCards of a dailybonusslot reply.
	/// </summary>
	public const string SLOT_CARDS = "dailybonusslot";

	public static SlotController ins;

	public GameObject resultOverlay;
	public Text prizeText;
	public GameObject cellPrefab;
	public Transform cellParent;
	public string prizeMoney = "0";
	public List<GameObject> tempCells = new List<GameObject>();

	void Awake()
	{
		ins = this;
	}

	void OnEnable()
	{
		this.AddObserver(ShowCards, SLOT_CARDS);
	}

	void OnDisable()
	{
		this.RemoveObserver(ShowCards, SLOT_CARDS);
	}

	void ShowCards(object sender, object args)
	{
		JsonUtils.SlotGameCards data = (JsonUtils.SlotGameCards)args;
		foreach (JsonUtils.CardAttribute card in data.cards)
		{
			GameObject cell = Instantiate(cellPrefab);
			cell.transform.SetParent(cellParent, false);
			cell.GetComponent<Image>().sprite = Resources.Load<Sprite>("cards/" + card.cardType + "_" + card.cardNumber);
			tempCells.Add(cell);
		}
		prizeMoney = data.prizeMoney;
		prizeText.text = prizeMoney;
		resultOverlay.SetActive(true);
	}

	/// <summary>
	/// The prize has been added to the chips; it is not paid again.
	/// </summary>
	public void bonusCollected()
	{
		prizeMoney = "0";
	}
}
