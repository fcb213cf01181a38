using UnityEngine;

/// <summary>
/// Declared for the popup host's field; its content is the scene's.
/// </summary>
public class VipBuyScript : MonoBehaviour
{
}
