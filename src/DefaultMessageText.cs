using UnityEngine;
using UnityEngine.UI;
using JsonData;

/// <summary>
/// One preset chat message cell.
/// </summary>
public class DefaultMessageText : MonoBehaviour
{
	public Text MessageText;

	public void SetMessageText(JsonUtils.ChattingMessage Message, int Index)
	{
		MessageText.text = Message.Message;
	}
}
