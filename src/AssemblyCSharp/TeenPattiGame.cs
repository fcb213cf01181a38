/*
 * Round state for one table, sent as JSON: pot, limits, turn history, dealer and side-show seats.
 * Unity's JsonUtility does not serialize decimal, so Serialize copies each decimal into a string
 * mirror first. DeSerialize parses those strings back, so its input must come from Serialize. The
 * [SerializeField] private fields are included in the JSON.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace AssemblyCSharp
{
	[Serializable]
	public class TeenPattiGame
	{
		public int hukumCard;
		public long BootAmount;

		/// <summary>
		/// Chaal types.
		/// </summary>
		public const int BLIND = 0;
		public const int SEEN = 1;
		public const int NONE = -1;


		/// <summary>
		/// Player types; BaseGameState sets GUEST on joining players.
		/// </summary>
		public const int ACTIVE = 0;
		public const int PACK = 1;
		public const int GUEST = 2;

		public long MaxBlind = -1;
		public decimal MaxChaal = -1;
		public decimal MaxPot = -1;
		[SerializeField]
		decimal ChipsOnTable = 0;
		[SerializeField]
		int PlayerTurnPosition = -1;
		[SerializeField]
		public PhotonUserData PlayerTurnData;

		public decimal PreviousStack = -1;
		public int PreviousChaalType = -1;
		public int CurrentTurnLevel = -1;
		public int PackedPlayerPosition = -1;
		public int WinnerPosition = -1;
		public string WinResion;

		[SerializeField]
		List<int> PlayersTurns = new List<int>();
		public int DealerPos = -1;

		public int SideShowFrom = -1;
		public int SideShowTo = -1;

		public string MaxChaalStr = string.Empty;
		public string MaxPotStr = string.Empty;
		public string ChipsOnTableStr = string.Empty;
		public string PreviousStackStr = string.Empty;

		public TeenPattiGame ()
		{
		}

		public void AddChips (decimal Chips)
		{
			ChipsOnTable += Chips;
		}

		public void ResetTableRuleAmount ()
		{
			MaxBlind = -1;
			MaxChaal = -1;
			BootAmount = 0;
			MaxPot = -1;
		}

		/// <summary>
		/// Limits, BootAmount, DealerPos and side-show seats are kept; ResetTableRuleAmount clears
		/// the limits separately.
		/// </summary>
		public void Reset ()
		{
			hukumCard = 0;
			ChipsOnTable = 0;
			PlayerTurnPosition = -1;
			PreviousStack = -1;
			PreviousChaalType = -1;
			CurrentTurnLevel = -1;
			PackedPlayerPosition = -1;
			WinnerPosition = -1;
			PlayerTurnData = null;
			PlayersTurns.Clear();
		}

		public string Serialize ()
		{
			MaxChaalStr = MaxChaal.ToString ();
			MaxPotStr = MaxPot.ToString ();
			ChipsOnTableStr = ChipsOnTable.ToString ();
			PreviousStackStr = PreviousStack.ToString ();
			return JsonUtility.ToJson (this);
		}

		/// <summary>
		/// hukumCard, PlayerTurnData and WinResion are not copied. Convert.ToDecimal throws on an
		/// empty string mirror.
		/// </summary>
		public void DeSerialize (string Json)
		{
			TeenPattiGame TempGame = JsonUtility.FromJson<TeenPattiGame> (Json);

			MaxBlind = TempGame.MaxBlind;
			MaxChaal = Convert.ToDecimal (TempGame.MaxChaalStr);
			BootAmount = TempGame.BootAmount;
			MaxPot = Convert.ToDecimal (TempGame.MaxPotStr);
			ChipsOnTable = Convert.ToDecimal (TempGame.ChipsOnTableStr);
			PlayerTurnPosition = TempGame.PlayerTurnPosition;
			PreviousStack = Convert.ToDecimal (TempGame.PreviousStackStr);
			PreviousChaalType = TempGame.PreviousChaalType;
			CurrentTurnLevel = TempGame.CurrentTurnLevel;
			PackedPlayerPosition = TempGame.PackedPlayerPosition;
			WinnerPosition = TempGame.WinnerPosition;
			PlayersTurns = TempGame.PlayersTurns;
			DealerPos = TempGame.DealerPos;
			SideShowFrom = TempGame.SideShowFrom;
			SideShowTo = TempGame.SideShowTo;
		}

		/// <summary>
		/// Each turn is appended to the history used by the two methods below.
		/// </summary>
		public void SetPlayerTurnPosition (int Position)
		{
			PlayerTurnPosition = Position;
			PlayersTurns.Add (Position);
		}

		public int GetPlayerTurnPosition ()
		{
			return PlayerTurnPosition;
		}

		public decimal GetChipsOnTable()
		{
			return ChipsOnTable;
		}

		public void SetChipsOnTable( decimal Chips)
		{
			ChipsOnTable = Chips;
		}

		/// <summary>
		/// Counts turns per seat and is true when any seat's count exceeds MaxBlind. MaxBlind 3,
		/// turns [2,5,2,5,2,5,2]: seat 2 has 4 → true. At -1, any recorded turn gives true.
		/// </summary>
		public bool MaxBlindLimitCrossed ()
		{
			Dictionary<int,int> Map = new Dictionary<int, int>();
			for (int i = 0; i < PlayersTurns.Count; i++) {

				if (Map.ContainsKey (PlayersTurns [i])) {
					Map [PlayersTurns [i]]++;
				} else {
					Map.Add (PlayersTurns [i], 1);
				}
			}

			foreach (var A in Map.Keys) {
				int Val = Map [A];
				if (Val > MaxBlind)
					return true;
			}
			return false;
		}



		/// <summary>
		/// Returns the entry before the latest one: [4,2,6] → 2; -1 with fewer than two turns.
		/// </summary>
		public int GetLastPlayerTurnPosition ()
		{
			if (PlayersTurns.Count == 0 || PlayersTurns.Count == 1)
				return -1;

			int Count = PlayersTurns.Count;

			int LastTurn = PlayersTurns [Count - 2];

			return LastTurn;
		}
	}
		
}
