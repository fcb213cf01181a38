/*
 * Declares ActionFinish, a parameterless callback with no return value.
 */
namespace AssemblyCSharp
{
	public static class Delegates
	{
		public delegate void ActionFinish();
	}
}
