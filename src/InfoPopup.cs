using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;

/// <summary>
/// The table's information popup: the limits of the table rules last saved.
/// </summary>
public class InfoPopup : MonoBehaviour
{
	public Text BootAmt;
	public Text MaxBlind;
	public Text MaxChaal;
	public Text MaxPot;

	public void SetValuesTable()
	{
		TableRules Rules = PlayerConfig.getTableRules();
		BootAmt.text = Rules.BootAmt;
		MaxBlind.text = Rules.MaxBlind;
		MaxChaal.text = Rules.MaxChaal;
		MaxPot.text = Rules.MaxPot;
	}
}
