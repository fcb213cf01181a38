/*
 * Table limits as strings: boot amount, max blind, max chaal and max pot, plus a dealer photo URL.
 */
using AssemblyCSharp;

namespace AssemblyCSharp
{
	public class TableRules
	{
		public TableRules ()
		{
		}
		public string BootAmt{ get; set;}
		public string MaxBlind{ get; set;}
		public string MaxChaal{ get; set;}
		public string MaxPot{ get; set;}
		public string DealerPhotoURL{ get; set;}
	}
}
