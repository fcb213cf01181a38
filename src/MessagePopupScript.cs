using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A message popup: the text is set, then Show. (UpdatepopupScript has the same two members, but
/// its OK button opens the store, so it is not reused here.)
/// </summary>
public class MessagePopupScript : MonoBehaviour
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
