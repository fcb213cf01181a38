/*
 * Collects string constants that name the kinds of game table; the class holds nothing else, so
 * each value is read through the type without creating an instance.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class TableName
	{
		
		
		
		public const string QUICKPLAY_TABLE = "quickplay_table";
		
		public const string RENRADEX = "renradex_table";
		
		public const string PRIVATE_TABLE = "private_table";
		
		public const string NOLIMIT_TABLE = "no_limit_table";
		
		public const string JOKER_TABLE = "joker_table10";
		
		public const string MUFLIS_TABLE = "muflis_table10";
		
		public const string AK47_TABLE = "ak47_table10";
		
		public const string HUKUM_TABLE = "hukum_table11";
		
		public const string NORMAL_TABLE = "normal_table12";
	}
	
}
