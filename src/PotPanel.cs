/*
 * Controls the pot display. Start records the panel's sibling index and position and switches its
 * Animator off; the animation methods switch the Animator on to play named states. A winner
 * animation lifts the panel in draw order. Afterwards, WinnerAnimEnd and Reset both restore the
 * recorded index, position and full alpha, and WinnerAnimEnd also hides the pot.
 */
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;

public class PotPanel : MonoBehaviour {
	private Animator PotAnimator;
	public Image ChipsIconImage;
	public Image ChipsPotImage;
	public Text ChipsText;
	public Text TableNo;
	private int SiblingIndex;
	private Vector3 Position;
	/// <summary>
	/// Set only in Start; Reset checks it so it never restores an index and position that were not
	/// yet recorded.
	/// </summary>
	private bool Started;
	void Start()
	{
		Started = true;
		SiblingIndex = gameObject.GetComponent<RectTransform>().GetSiblingIndex();
		Animator animi = this.GetComponent<Animator>();
		PotAnimator = animi;
		animi.enabled = false;
		Position = gameObject.transform.position;
	}
	
	public void startShowPotAnimation()
	{
		Animator animi = this.GetComponent<Animator>();
		animi.enabled = true;
		animi.Play("ShowPot State");
	}
	public void startChipsAnimation()
	{
		Animator animi = this.GetComponent<Animator>();
		animi.enabled = true;
		animi.Play ("ChipBounce State");
	}
	
	public void PlayWinnerAnim(int LocalPosition)
	{
		PotAnimator.enabled = true;	
		// In a UI hierarchy later siblings draw on top, so index 26 lifts the pot above
		// lower-indexed siblings while the winner animation plays.
		gameObject.GetComponent<RectTransform>().SetSiblingIndex(26);
		// Seats 0 to 4 each have their own state. Any other value plays nothing, even though the
		// Animator is enabled and the panel has been moved up.
		switch(LocalPosition)
		{
		case 0:
			PotAnimator.Play ("Winner State0");
			break;
		case 1:
			PotAnimator.Play ("Winner State1");
			break;
		case 2:
			PotAnimator.Play ("Winner State2");
			break;
		case 3:
			PotAnimator.Play ("Winner State3");
			break;
		case 4:
			PotAnimator.Play ("Winner State4");
			break;
		}
	}
	public void HidePot()
	{
		gameObject.SetActive (false);
	}
	
	public void ShowPot()
	{
		gameObject.SetActive (true);
	}
	
	public void WinnerAnimEnd()
	{
		VLog.d("WinnerAnimEndEvent".Colored(Colors.cyan));
		PotAnimator.enabled = false;
		gameObject.GetComponent<RectTransform>().SetSiblingIndex(SiblingIndex);
		gameObject.transform.position = Position;
		ResetAlpha(ChipsIconImage);
		ResetAlpha(ChipsPotImage);
		ResetAlpha (ChipsText);
		HidePot();
	}
	
	public void Reset()
	{
		if (Started) 
		{
			gameObject.GetComponent<RectTransform> ().SetSiblingIndex (SiblingIndex);
			gameObject.transform.position = Position;
		}
		ResetAlpha(ChipsIconImage);
		ResetAlpha(ChipsPotImage);
		ResetAlpha (ChipsText);
	}
	
	/// <summary>
	/// Color is a struct, so a copy is edited and assigned back; alpha becomes 1 while RGB stays as
	/// it was.
	/// </summary>
	private void ResetAlpha(Image Object)
	{
		Color Col = Object.color;
		Col.a = 1.0f;
		Object.color = Col;
	}
	
	private void ResetAlpha(Text Object)
	{
		Color Col = Object.color;
		Col.a = 1.0f;
		Object.color = Col;
	}
}
