using UnityEngine;

/// <summary>
/// The table's chat popup. Its notification names are the ones QuichChat posts.
/// </summary>
public class ChatPopup : MonoBehaviour
{
	public static readonly string SEND_MESSAGE = QuichChat.SEND_MESSAGE;
	public static readonly string SEND_DEFAULT_MESSAGE = QuichChat.SEND_DEFAULT_MESSAGE;
}
