namespace AssemblyCSharp
{
	public class Delegates
	{
		public delegate void ActionFinish();
	}
}
