/*
 * Maps seven seat panels to global seats 0–6 through an offset; local index 0 is the local user's
 * panel. It tracks which global seats are occupied and by which Photon ID in Occupants and
 * PosIDDic, which every method here keeps in step. It also tracks which seats are still in the
 * current hand in ActiveSet. SetOffset clears all occupancy, so seats must be added after it. Turn
 * helpers walk down through global positions, wrapping from 0 to 6 and skipping seats not in
 * ActiveSet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


namespace AssemblyCSharp
{
	public class PlayerContainer
	{
		List<PlayerController> Players;
		Dictionary<int,int> PosIDDic = new Dictionary<int, int> ();
		HashSet<int> ActiveSet = new HashSet<int> ();
		Dictionary<int,int> Occupants = new Dictionary<int, int> ();
		int Offset = -1; // Nothing but index is 0,1,2,3,4,5,6
		Dictionary<PlayerController,int> PlayerPosMap = new Dictionary<PlayerController, int> ();

		/// <summary>
		/// Exactly seven panels are required; any other count throws.
		/// </summary>
		public PlayerContainer (List<PlayerController> Players)
		{
			this.Players = Players;
			if (this.Players.Count != 7) {
				throw new Exception ("Please input proper length array");
			}

		}

		/// <summary>
		/// Rebuilds the panel to global seat lookup. Clears Occupants, ActiveSet and PosIDDic.
		/// </summary>
		public void SetOffset (int Offset)
		{
			this.Offset = Offset;
			PlayerPosMap.Clear ();
			Occupants.Clear ();
			ActiveSet.Clear ();
			PosIDDic.Clear ();
			for (int i = 0; i < Players.Count; i++) {
				PlayerPosMap.Add(Get (i), i);
			}
		}

		/// <summary>
		/// Local index = 7 + Offset − GlobalPosition, wrapped into 0–6. With Offset 2: global 2 → 0
		/// (own panel), global 3 → 6, global 0 → 9 → 2. An unset Offset (-1) is fixed to 0 here.
		/// </summary>
		public PlayerController Get (int GlobalPosition)
		{
			if (Offset == -1) {
				Offset = 0;
			}
			int Pos = 7 + Offset - GlobalPosition;
			if (Pos > 6) {
				Pos -= 7;
			}

			return Players [Pos];
		}

		public PlayerController GetPlayerUsingLocal (int LocalPosition)
		{
			return Players [LocalPosition];
		}

		public PlayerController GetMePlayer ()
		{
			return Players [0];
		}

		public int GetMyPosition ()
		{
			return Offset;
		}

		/// <summary>
		/// Same formula as Get, but an Offset of -1 is used as is. Global 0 then gives 6 rather
		/// than 0.
		/// </summary>
		public int GetLocalPosition (int GlobalPosition)
		{
			int Pos = 7 + Offset - GlobalPosition;
			if (Pos > 6) {
				Pos -= 7;
			}
			return Pos;
		}

		/// <summary>
		/// Dictionary.Add throws if the seat is already occupied.
		/// </summary>
		public void AddActivePlayer (int Position, int ID)
		{
			Occupants.Add (Position, ID);
			ActiveSet.Add (Position);
			PosIDDic.Add (Position, ID);
		}

		/// <summary>
		/// A packed seat is occupied but not in ActiveSet, so turn helpers skip it.
		/// </summary>
		public void AddPackPlayer (int Position, int ID)
		{
			Occupants.Add (Position, ID);
			PosIDDic.Add (Position, ID);
		}

		/// <summary>
		/// Overwrites any existing Photon ID for the seat and leaves ActiveSet unchanged.
		/// </summary>
		public void AddGuestPlayer (int Position, int ID)
		{
			if (Occupants.ContainsKey (Position)) {
				Occupants [Position] = ID;
			} else {
				Occupants.Add (Position, ID);
			}

			if (PosIDDic.ContainsKey (Position)) {
				PosIDDic [Position] = ID;
			} else {
				PosIDDic.Add (Position, ID);
			}
		}

		/// <summary>
		/// Unlike AddActivePlayer, this keeps an existing ID instead of throwing on an occupied
		/// seat.
		/// </summary>
		public void Enable (int Position, int ID)
		{
			if (Position < 0 || Position > 6) {
				throw new Exception ("Please input valid value");
			}

			if (!Occupants.ContainsKey (Position)) {
				Occupants.Add (Position, ID);
			}

			if (!ActiveSet.Contains (Position)) {
				ActiveSet.Add (Position);
			}

			if (!PosIDDic.ContainsKey (Position)) {
				PosIDDic.Add (Position, ID);
			}
		}

		/// <summary>
		/// Walks occupied seats in ascending global position, skipping bots. The first seat not in
		/// background decides: true only if it belongs to this client. With no such seat, the
		/// master client is chosen.
		/// </summary>
		public bool isValidUser ()
		{
			int MyPhotonID = PhotonNetwork.player.ID;
			//go through each key and fetch the photon id

			List<int> myKeyList = new List<int> (Occupants.Keys);
			myKeyList.Sort ();

			foreach (var A in myKeyList) {
				PlayerController P = Get (A);
				if (P.IsBot) {
					continue;
				}

				if (!P.InBackground && MyPhotonID != Occupants [A]) {
					return false;
				} else if (!P.InBackground && MyPhotonID == Occupants [A]) {
					return true;
				}

			}


			bool Condition = PhotonNetwork.isMasterClient;
			return Condition;
		}

		/// <summary>
		/// False if this client holds no seat, and true if its seat is in the foreground. If the
		/// seat is in background, the answer falls back to being master client.
		/// </summary>
		public bool isIAMValidUser ()
		{
			int MyPhotonID = PhotonNetwork.player.ID;

			if (Occupants.ContainsValue(MyPhotonID))
			{
				int position = Occupants.FirstOrDefault(x => x.Value == MyPhotonID).Key;
				PlayerController P =Get (position);
				if (P.InBackground == false)
					return true;
			}
			else
			{
				return false;
			}
		
				return PhotonNetwork.isMasterClient;
			
		}

		public bool ContainsPhotonID(int PhotonID)
		{
			if (Occupants.ContainsValue (PhotonID)) {
				return true;
			} else {
				return false;
			}
		}

		/// <summary>
		/// Removes the seat from the hand only; it stays occupied.
		/// </summary>
		public void PackPlayer (int Position)
		{
			if (Position < 0 || Position > 6) {
				throw new Exception ("Please input valid value");
			}

			ActiveSet.Remove (Position);
		}

		public void RemovePlayer (int Position)
		{
			if (Position < 0 || Position > 6) {
				throw new Exception ("Please input valid value");
			}

			ActiveSet.Remove (Position);
			Occupants.Remove (Position);
			PosIDDic.Remove (Position);

			VLog.d (this.GetType().Name.Colored(Colors.darkblue) + ":::::::::::::::::::PlayerContainer.RemovePlayer(GlobalPosition)::::::::::::::Done");
		}



		/// <summary>
		/// Returns -1 when ActiveSet is empty; otherwise the loop ends once it reaches an active
		/// seat in 0–6. Active {1,4}, current 1: 0, 6, 5 are skipped → 4. If the current seat is
		/// the only active one, the search circles back to it.
		/// </summary>
		public int FindPreviousPlayer (int CurrentPosition)
		{
			if (ActiveSet.Count == 0)
				return -1;

			int Prev = CurrentPosition - 1;

			if (Prev < 0)
				Prev = 6;

			while (!ActiveSet.Contains (Prev)) {
				Prev--;
				if (Prev < 0) {
					Prev = 6;
				}
			}

			return Prev;
		}

		/// <summary>
		/// Ordered by global position; a seat must be active and have IsPlayer set.
		/// </summary>
		public List<PlayerController> GetActivePlayers ()
		{
			List<PlayerController> Players = new List<PlayerController> ();

			for (int i = 0; i <= 6; i++) {
				if (ActiveSet.Contains (i)) {
					PlayerController P = Get (i);
					if (P.IsPlayer)
					{
						Players.Add (P);
					}
				}
			}

			return Players;
		}

		/// <summary>
		/// Returns the first matching active player, or null.
		/// </summary>
		public PlayerController GetPlayersUsingUserId (string UserId)
		{
			return GetActivePlayers ().Where (X => X.PlayerData.UserID == UserId).FirstOrDefault ();

		}

		/// <summary>
		/// All seven panels in global order, occupied or not.
		/// </summary>
		public List<PlayerController> GetAllAvailablePlayers ()
		{
			List<PlayerController> Players = new List<PlayerController> ();

			for (int i = 0; i <= 6; i++) {
				Players.Add (Get (i));
			}

			return Players;
		}

		public List<PlayerController> GetAllPlayers ()
		{
			List<PlayerController> Players = new List<PlayerController> ();

			for (int i = 0; i <= 6; i++) {
				if (Occupants.ContainsKey (i))
					Players.Add (Get (i));
			}

			return Players;
		}

		/// <summary>
		/// Reverse lookup by Photon ID; null when absent, and GetPosUsingID gives -1.
		/// </summary>
		public PlayerController GetUsingID (int ID)
		{
			foreach (var x in this.PosIDDic.Keys) {
				int userID=this.PosIDDic[x];
				if(userID==ID){
					return this.Get (x);
				}
			}
			return null;
		}

		public int GetPosUsingID (int ID)
		{
			foreach (var x in this.PosIDDic.Keys) {
				int userID=this.PosIDDic[x];
				if(userID==ID){
					return x;
				}
			}
			return -1;
		}

		/// <summary>
		/// Only active players are searched; null when none is marked dealer.
		/// </summary>
		public PlayerController GetDealer ()
		{
			foreach (PlayerController P in GetActivePlayers()) {
				if (P.IsDealer) {
					return P;
				}
			}
			return null;
		}

		/// <summary>
		/// PlayerPosMap is filled by SetOffset, so this returns -1 for every panel until then.
		/// </summary>
		public int GetPosUsingPlayer (PlayerController Controller)
		{
			if (Controller == null)
				return -1;
			
			if (PlayerPosMap.ContainsKey (Controller)) {
				return PlayerPosMap [Controller];
			} else {
				return -1;
			}
		}

		/// <summary>
		/// PlayerPosMap is kept as built by the last SetOffset.
		/// </summary>
		public void Reset ()
		{
			Offset = -1;
			Occupants.Clear ();
			ActiveSet.Clear ();
			PosIDDic.Clear ();
		}

		/// <summary>
		/// Same downward wrap as FindPreviousPlayer, and -1 when no seat is active.
		/// </summary>
		public int FindNextChaalFromDealer (int DealerPosition)
		{
			if (ActiveSet.Count == 0)
				return -1;

			int Prev = DealerPosition - 1;

			if (Prev < 0)
				Prev += 7;

			while (!ActiveSet.Contains (Prev)) {
				Prev--;
				if (Prev < 0) {
					Prev += 7;
				}
			}

			return Prev;
		}

		/// <summary>
		/// Same computation as FindNextChaalFromDealer, starting from the current chaal seat.
		/// </summary>
		public int FindNextChaalFromPlayer (int CurrentChaalPosition)
		{
			if (ActiveSet.Count == 0)
				return -1;

			int Prev = CurrentChaalPosition - 1;

			if (Prev < 0)
				Prev += 7;

			while (!ActiveSet.Contains (Prev)) {
				Prev--;
				if (Prev < 0) {
					Prev += 7;
				}
			}

			return Prev;
		}

		/// <summary>
		/// Same downward search, starting from the previous dealer's seat.
		/// </summary>
		public int FindNextDealer (int PreviousDealerPos)
		{
			if (ActiveSet.Count == 0)
				return -1;
			
			int Prev = PreviousDealerPos - 1;

			if (Prev < 0)
				Prev += 7;

			while (!ActiveSet.Contains (Prev)) {
				Prev--;
				if (Prev < 0) {
					Prev += 7;
				}
			}

			return Prev;
		}

		/// <summary>
		/// Unlike GetActivePlayers, IsPlayer is not checked here.
		/// </summary>
		public Dictionary<int,PlayerController> GetActivePlayersWithPos ()
		{
			Dictionary<int,PlayerController> Players = new Dictionary<int, PlayerController> ();

			for (int i = 0; i <= 6; i++) {
				if (ActiveSet.Contains (i)) {
					Players.Add (i, Get (i));
				}
			}

			return Players;
		}

		public bool IsOccupant( PlayerController Player)
		{
			int Pos = GetPosUsingPlayer (Player);

			if (Pos == -1) {
				return false;
			}
			return Occupants.ContainsKey (Pos);
		}


		/// <summary>
		/// Returns the lowest free global seat, or -1 when all seven are occupied.
		/// </summary>
		public int GetEmptySlot(  )
		{
			for (int i = 0; i <= 6; i++) {
				if (!Occupants.ContainsKey(i)) {
					return i;
				}
			}

			return -1;
		}
	}
}
