using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Debug log: the parts of one message are written as one line.
	/// </summary>
	public static class VLog
	{
		public static void d(params string[] msg)
		{
			Debug.Log(string.Join(" ", msg));
		}

		/// <summary>
		/// The log goes to Debug.Log only, so there is no file to clear.
		/// </summary>
		public static void clearLogFile()
		{
		}
	}
}
