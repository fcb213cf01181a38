using System.Collections;
using UnityEngine;

public static class GameUtils
{
	/// <summary>
	/// One turn about z while the image swells to 1.2 and back, over half a second.
	/// </summary>
	public static IEnumerator rotateAndScaleImageEffect(GameObject image)
	{
		float duration = 0.5f;
		float elapsed = 0;
		while (elapsed < duration)
		{
			float t = elapsed / duration;
			image.transform.localEulerAngles = new Vector3(0, 0, 360 * t);
			float scale = 1 + 0.2f * (t < 0.5f ? t * 2 : (1 - t) * 2);
			image.transform.localScale = new Vector3(scale, scale, 1);
			elapsed += Time.deltaTime;
			yield return null;
		}
		image.transform.localEulerAngles = Vector3.zero;
		image.transform.localScale = new Vector3(1, 1, 1);
	}
}
