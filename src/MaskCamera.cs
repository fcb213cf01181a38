using System.Collections;
using UnityEngine;

/// <summary>
/// Scratches the Dust off a scratch card. The erasing is drawn by the engine's camera mask, which
/// is not here, so Starts has nothing to draw.
/// </summary>
public class MaskCamera : MonoBehaviour
{
	public GameObject Dust;

	public IEnumerator Starts()
	{
		yield break;
	}
}
