using UnityEngine;

/// <summary>
/// On a seat's card animator. The "See State" clip calls ShowCards and the "See State Joker" clip
/// ShowCardsJoker where the cards turn face up; the seat sets what they do.
/// </summary>
public class ShowCardNoAnimation : MonoBehaviour
{
	public delegate void ShowCardsDelegate();

	private ShowCardsDelegate ShowCardsAction;
	private ShowCardsDelegate ShowCardsJokerAction;

	public void SetShowCardsDelegate(ShowCardsDelegate Action)
	{
		ShowCardsAction = Action;
	}

	public void SetShowCardsJokerDelegate(ShowCardsDelegate Action)
	{
		ShowCardsJokerAction = Action;
	}

	public void ShowCards()
	{
		if (ShowCardsAction != null)
		{
			ShowCardsAction();
		}
	}

	public void ShowCardsJoker()
	{
		if (ShowCardsJokerAction != null)
		{
			ShowCardsJokerAction();
		}
	}
}
