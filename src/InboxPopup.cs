using UnityEngine;

/// <summary>
/// Declared for the popup host's field; its content is the scene's (the message list, Defaul, on its object).
/// </summary>
public class InboxPopup : MonoBehaviour
{
}
