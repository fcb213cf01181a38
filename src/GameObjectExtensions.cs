using UnityEngine;

/// <summary>
/// GameObject.GetActive(), which ImageCheck calls: whether the object itself is set active.
/// </summary>
public static class GameObjectExtensions
{
	public static bool GetActive(this GameObject gameObject)
	{
		return gameObject.activeSelf;
	}
}
