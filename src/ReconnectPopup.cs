using UnityEngine;

/// <summary>
/// Shown while the connection to the server is lost.
/// </summary>
public class ReconnectPopup : MonoBehaviour
{
	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
