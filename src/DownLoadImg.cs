using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Runs image downloads for CommonUtils: the cached request's save step needs a MonoBehaviour.
/// </summary>
public class DownLoadImg : MonoBehaviour
{
	public static DownLoadImg ins;

	void Awake()
	{
		ins = this;
	}

	public WWW getCachedWWW(string url)
	{
		return CommonUtils.getCachedWWW(this, url);
	}
}
