/*
 * Carries a user ID and a seat position, both as strings.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class StandUpModel
	{
		public StandUpModel ()
		{
		}

		public string UserId { get; set;}
		public string Position {get;set;}
	}
}
