using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;
using JsonData;

/// <summary>
/// The lobby's scratch-card popup: holds the server's cards (scratchcards reply) for the cards'
/// DetectCard/ScratchController, and shows the chips, diamonds and the last result.
/// </summary>
public class ScratchGameManager : MonoBehaviour
{
	/// <summary>
	/// Posted with the JsonUtils.ScratchCardList of a scratchcards reply.
	/// </summary>
	public const string SCRATCH_CARDS = "scratchcards";

	public static ScratchGameManager ins;

	public JsonUtils.ScratchCardList data;
	public Text chipsText;
	public Text diamondsText;
	public Text messageText;

	void Awake()
	{
		ins = this;
	}

	void OnEnable()
	{
		this.AddObserver(SetCards, SCRATCH_CARDS);
	}

	void OnDisable()
	{
		this.RemoveObserver(SetCards, SCRATCH_CARDS);
	}

	void SetCards(object sender, object args)
	{
		data = (JsonUtils.ScratchCardList)args;
		if (!data.CanPlay)
		{
			messageText.text = "You can't play the scratch card now";
		}
	}

	public void setData(decimal chips, decimal hammer)
	{
		chipsText.text = chips.ToString();
		diamondsText.text = hammer.ToString();
	}

	/// <summary>
	/// Shows the revealed card's message and the chips and diamonds now saved.
	/// </summary>
	public void chipsLocalUpdate(string message)
	{
		messageText.text = message;
		PlayerDataModel PlayerData = PlayerConfig.GetPlayerData();
		chipsText.text = PlayerData.Score;
		diamondsText.text = PlayerData.Hammer;
	}
}
