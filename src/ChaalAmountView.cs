using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;

/// <summary>
/// The stake bubble beside a seat: the amount and whether it was played blind (0) or seen (1).
/// </summary>
public class ChaalAmountView : MonoBehaviour
{
	public Text AmountText;
	public Text TypeText;

	public void Show(decimal Value, int Type)
	{
		gameObject.SetActive(true);
		AmountText.text = CommonUtils.getCoinsInWord(Value);
		TypeText.text = Type == 1 ? "Chaal" : "Blind";
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
