/*
 * GuestGameRecord pairs a list of UserData with the current pot as a string. ActorDetail holds the
 * same per-actor fields as PhotonUserData, without the time and chaal values.
 */
using System.Collections.Generic;
using model;

namespace model
{
	public class GuestGameRecord
	{

		public GuestGameRecord ()
		{
		}

		public List<UserData> UserData {
			get;
			set;
		}

		public string CurrentPotValue {
			get;
			set;
		}

	
	}

	public class ActorDetail
	{

		public ActorDetail ()
		{
		}

		public int ActorNr {
			get;
			set;
		}

		public string UserId {
			get;
			set;
		}

		public string DbUserId {
			get;
			set;
		}

		public string PlayerState {
			get;
			set;
		}

		public string PlayerType {
			get;
			set;
		}

		public bool IsBot {
			get;
			set;
		}

		public int Position {
			get;
			set;
		}
		public bool IsCardSeen{
			get;
			set;
		}
		public bool IsBackground{
			get;
			set;
		}
		public bool IsPlayer{
			get;
			set;
		}
	}
}
