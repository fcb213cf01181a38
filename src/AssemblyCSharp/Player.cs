/*
 * Serializable records of a player's name, seat positions, chips, cards and dealer, bot and
 * local-player flags; unset numbers default to -1, and a container holds an array of these
 * records.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp {
	[Serializable]
	public class PlayerControllerRecord {
		public long Hammers;
		public string Name = string.Empty;
		public int PhotonID = -1;
		/// <summary>
		/// Chips are held as text starting at "0", not as a number.
		/// </summary>
		public string Chips = "0";
		public int GlobalPosition = -1;
		public int LocalPosition = -1;
		public bool IsLocalPlayer;
		public bool IsDealer;
		public int ChaalType;
		public int PlayerType;
		public decimal PreviousChaal = -1;
		public Card[] Cards;
		public bool IsBot;
		public PlayerDataModel PlayerData;
	}
	
	[Serializable]
	public class PlayerControllerRecordContainer {
		public PlayerControllerRecord[] PlayerRecords;
	}
}
