/*
 * Holds one Photon actor's game record: database user ID, seat position, state and type strings,
 * bot, background, player and card-seen flags, a time, and the last chaal value and status.
 */
namespace AssemblyCSharp
{
	public class PhotonUserData
	{
		public PhotonUserData ()
		{
		}

		public int ActorNr {get;set;}

		public string UserId {get;set;}

		public string DbUserId {get;set;}

		public string PlayerState {get;set;}

		public string PlayerType {get;set;}

		public bool IsBot {get;set;}

		public int Position {get;set;}
		public bool IsCardSeen{get;set;}
		public bool IsBackground{get;set;}
		public float Time{get;set;}
		public string ChalValue{ get; set;}
		public string LastChalStatus{ get; set;}
		public bool IsPlayer{ get; set;}
	}

}
