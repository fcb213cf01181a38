/*
 * Holds one chaal move as strings: user, points, status, hammer value and target user.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class ChaalModel
	{
		public ChaalModel ()
		{
		}

		public string UserId { get; set;}
		public string Points {get;set;}
		public string ChalStatus{ get; set;}
		public string HammerValue{ get; set;}
		public string ToUserId{ get; set;}
	}
}
