using UnityEngine;

/// <summary>
/// Declared for the popup host's field; its content is the scene's (the avatar list, AvtarListScript, on its object).
/// </summary>
public class AvtarPopupScript : MonoBehaviour
{
}
