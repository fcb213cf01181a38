using UnityEngine;

/// <summary>
/// On each seat. ActiveState shows the seat in play; DeActiveState greys it (packed, inactive, or
/// joined while a round runs).
/// </summary>
public class DisabledState : MonoBehaviour
{
	public GameObject DisabledView;

	public void ActiveState()
	{
		DisabledView.SetActive(false);
	}

	public void DeActiveState()
	{
		DisabledView.SetActive(true);
	}
}
