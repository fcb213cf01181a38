using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A message popup: the text is set, then Show; its close button is the support page's. (UpdatepopupScript has
/// the same two members, but its OK button opens the store, so it is not reused here.)
/// </summary>
public class MessagePopupScript : SupportPopup
{
	public Text Message;

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void SetMessage(string Msg)
	{
		Message.text = Msg;
	}
}
