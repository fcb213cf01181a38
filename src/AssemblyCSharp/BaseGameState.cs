/*
 * Base class for the game states that sit on the same GameObject as a TeenPattiController. Awake
 * copies the controller's table, seat container, game and bot data into fields so each state can
 * handle seats changing hands. Leave and join handlers update both the seat UI and the
 * PlayerContainer occupancy. Seats whose IsPlayer is false become "sit here" slots, and seats with
 * a joining guest are filled from that player's Photon "profile" property.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using AssemblyCSharp;

namespace AssemblyCSharp
{
	public abstract class BaseGameState : State
	{
		public const string STATE_EXIT = "BaseGameState:Exit";


		public TeenPattiController Controller;
		public List<PlayerController>AvailablePlayers;
		public TableController TableController;
		public PlayerContainer PlayerContainer;
		public GameType GameType;
		public Dictionary<int,PlayerDataModel> BotsData;
		public TeenPattiGame Game;

		protected BaseGameState ()
		{

		}

		/// <summary>
		/// Needs a TeenPattiController on the same GameObject; without one, Controller is null and
		/// the next line throws.
		/// </summary>
		void Awake ()
		{
			Controller = GetComponent < TeenPattiController> ();
			AvailablePlayers = Controller.AvailablePlayers;
			TableController = Controller.TableController;
			PlayerContainer = Controller.PlayerContainer;
			GameType = Controller.GameType;
			Game = Controller.Game;
			BotsData = Controller.Bots;
		}

		public override void Exit ()
		{
			base.Exit ();
			TableController.HideNextGameMessage ();
		}

		/// <summary>
		/// Only seats with IsPlayer false are reset to sit-here slots; seated players keep their
		/// panels.
		/// </summary>
		public void MePlayerLeft()
		{
			List<PlayerController>CurrentAvailablePlayer = PlayerContainer.GetAllAvailablePlayers().Where(r=>r.IsPlayer==false).ToList();
			foreach (var PlayerController in CurrentAvailablePlayer) {
				PlayerController.Hide ();
				PlayerController.HidePlayerName ();
				PlayerController.HidePlayerScore ();
				PlayerController.HideInvite ();
				PlayerController.ShowSitHerePanel();
			
			}
		}

		/// <summary>
		/// GlobalPosition is a global seat index; RemovePlayer below throws unless it is 0–6.
		/// </summary>
		public virtual void PlayerLeft (int GlobalPosition)
		{
			PlayerController PController = PlayerContainer.Get (GlobalPosition);
			PController.IsPlayer = false;
			PController.Hide ();
			PController.HidePlayerName ();
			PController.HidePlayerScore ();

			// If the local user left, every empty seat offers "sit here"; otherwise the vacated
			// seat offers an invite.
			if (PController.PlayerData.UserID == PlayerConfig.GetPlayerData ().UserID) {
				TableController.HideFooterView ();
				ShowSitHerePanelOnTable ();

			} else {
				PController.ShowInvite ();
			}


			TableController.ShowNextGameMessage ();
			TableController.SetWaitMessage (PController.Name + " Left the Game!");
			Debug.Log (string.Format ("::::::::PlayerContainer.RemovePlayer({0});::::::::", GlobalPosition));
			PlayerContainer.RemovePlayer (GlobalPosition);
			PlayerController player=null;
			// GetAllAvailablePlayers returns all seven panels whether occupied or not, so this
			// matches on UserID and on canStandupPlayer. If either fails, the sit-here panels are
			// shown and the invite on the vacated seat is hidden.
			foreach (var playerItem in PlayerContainer.GetAllAvailablePlayers()) {
				if (playerItem.PlayerData.UserID == PlayerConfig.GetPlayerData ().UserID && TeenPattiController.Instanse.canStandupPlayer) {
					player=playerItem;
					break;
				}
			}
			if(player==null)
			{
				//hide the button
				ShowSitHerePanelOnTable();
				PController.HideInvite();
			}
		}


		/// <summary>
		/// Clears the seat and its occupancy, then lets everyone see the empty seats and the "Sit
		/// to Play" prompt.
		/// </summary>
		public virtual void BotPlayerLeft (int GlobalPosition)
		{
			PlayerController PController = PlayerContainer.Get (GlobalPosition);
			PController.IsPlayer = false;
			PController.Hide ();
			PController.HidePlayerName ();
			PController.HidePlayerScore ();
			Debug.Log("in Bot pleayer leave:::Global position is ####".Colored(Colors.darkblue) + GlobalPosition);


			PlayerContainer.RemovePlayer (GlobalPosition);
			if (PController == null) {
				return;
			}

			ShowSitHerePanelOnTable ();
			TableController.ShowNextGameMessage ();
			TableController.SetWaitMessage ("Sit to Play Game...");

		}





		public void ShowSitHerePanelOnTable ()
		{

			// Inactive seat objects are marked as non-players first, so the pass below also resets
			// them.
			foreach (PlayerController item in PlayerContainer.GetAllAvailablePlayers()) {
				if(!item.gameObject.activeSelf)
				{
					item.IsPlayer = false;
				}
			}

			List<PlayerController> players = PlayerContainer.GetAllAvailablePlayers().Where(x=>x.IsPlayer==false).ToList();
			foreach (var player in players) {
				player.Hide ();
				player.HideInvite ();
				player.HidePlayerName ();
				player.HidePlayerScore ();
				player.ResetPlayerImage();
				player.ShowSitHerePanel();
				// Each reset seat is also switched to its DisabledState.
				player.GetComponent<DisabledState>().ActiveState();
			}
			
		}

		public void HideSitHerePanelOnTable ()
		{
			List<PlayerController> players = PlayerContainer.GetAllAvailablePlayers().Where(x=>x.IsPlayer==false).ToList();
			foreach (var player in players) {
				player.ShowInvite ();
				player.HideSitHerePanel();
				Debug.Log (player + " Hide Sit Here Panel".Colored(Colors.red));
			}
			
		}

		/// <summary>
		/// This runs before the joiner is marked IsPlayer, so the joiner's own seat is also
		/// switched to invite here. It is hidden again below only if a profile is present.
		/// </summary>
		public virtual void PlayerJoin (int PlayerPos, int PhotonID)
		{
			if (PhotonID == PlayerConfig.GetPlayerData ().PhotonID) {
				HideSitHerePanelOnTable ();
			}

			// If no Photon player has this ID, nothing changes.
			PhotonPlayer PPlayer = PhotonPlayer.Find (PhotonID);
			if (PPlayer != null) {
				
				// The seat is recorded as occupied but not added to the active set, so the guest
				// waits outside the current hand.
				PlayerContainer.AddGuestPlayer (PlayerPos, PhotonID);
				PlayerController PController = PlayerContainer.Get (PlayerPos);
				PController.GetComponent<DisabledState>().DeActiveState();
				PController.PlayerType = TeenPattiGame.GUEST;
				PController.GlobalPosition = PlayerPos;
				PController.PhotonID = PhotonID;
				PController.IsPlayer = true;

				ExitGames.Client.Photon.Hashtable playerProperties = PPlayer.customProperties;
				string profileJson = (string)playerProperties ["profile"];
				VLog.d (this.GetType().Name.Colored(Colors.darkblue) + ":::::PlayerJoin Game ::::::::::::::::::::::::" + profileJson);
				PlayerContainer.Get (PlayerPos).Show ();
				// With an empty profile, no data is set and no welcome is shown, but the name and
				// score are still shown.
				if (!string.IsNullOrEmpty (profileJson)) {
					PlayerDataModel PlayerModel = JsonUtility.FromJson< PlayerDataModel> (profileJson);
					PController.SetData (PlayerModel);


					PController.HideInvite ();
					PController.HideSitHerePanel();
					string message = "Welcome " + PlayerModel.UserName;
					TableController.ShowGameMessage (message);
				}

				PController.ShowPlayerName ();
				PController.ShowPlayerScore ();
			}

		}

		/// <summary>
		/// An iterator: the body runs only when started with StartCoroutine, and the message is
		/// shown before its single yield.
		/// </summary>
		public IEnumerator BotWelcome (string BotPlayerName)
		{
			string message = "Welcome " + BotPlayerName;
			TableController.ShowGameMessage (message);
			Debug.Log("#################################::::BotWelcome::::####################################");
			yield return null;
		}
	}
}
