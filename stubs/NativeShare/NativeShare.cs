// Stand-in for the NativeShare script (share a screenshot with text through the phone's share sheet): prints what would be shared.
using UnityEngine;

public class NativeShare : MonoBehaviour
{
	public void ShareScreenshotWithText(string text)
	{
		Debug.Log("NativeShare: would share a screenshot with text: " + text);
	}
}
