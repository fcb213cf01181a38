/*
 * Wraps log text in rich-text color tags named by the Colors value; the two-string overload joins
 * title and message before wrapping.
 */
namespace AssemblyCSharp
{
	public enum Colors
	{
		darkblue, blue, green, red, olive, magenta, maroon, cyan
	}

	/// <summary>
	/// Rich-text colour tags for log lines.
	/// </summary>
	public static class StringLoggingExtensions
	{
		public static string Colored(this string message, Colors color)
		{
			// For example, "hi".Colored(Colors.red) gives "<color=red>hi</color>".
			return string.Format("<color={0}>{1}</color>", color, message);
		}

		public static string Colored(this string title, string message, Colors color)
		{
			return Colored(title + message, color);
		}
	}
}
