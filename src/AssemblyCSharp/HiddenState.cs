/*
 * Resets the table to its idle, between-games look when the state is entered. Player, table and
 * game data are cleared, table overlays are hidden and every seat goes back to an empty invite
 * slot. Only the local seat is shown again, and only when it is flagged as a player. For private
 * tables the invite code is taken from the room name, and for normal and private tables the limit
 * texts are filled from stored table data.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using JsonData;
using JsonFx;

namespace AssemblyCSharp {
public class HiddenState : BaseGameState
{


    public HiddenState() : base()
    {

    }

    


    public override void Enter()
    {
        base.Enter();
        Debug.Log(StringLoggingExtensions.Colored("HiddenState::::Enter",Colors.green));
        PlayerContainer.Reset();
        TableController.Reset();
        Game.Reset();
		Game.ResetTableRuleAmount ();

        TableController.HideNextGameMessage();
        TableController.HideFooterView();
        TableController.HideHukumCard();
        TableController.HideChatViews();
        TableController.HideSideShowFrom();
        TableController.HideSideShowTo();
        TableController.HideHammerView();
        TableController.ResetCheckboxs();
        TableController.PotPanel.Reset();
        TableController.PotPanel.HidePot();
        TableController.HideAnimPot();
        TableController.HideNextGameGuestMessage();
        TableController.ShowGameMode();
        TableController.HideDealerMessageView();
		TableController.HideRings ();
        //Chaal Button Text.
        TableController.SetChaalButtonText("Blind");

        

        // Both branches hide the invite panel; private tables also set the invite code from the
        // part after a single underscore. For example, room "abc_1234" gives "1234", while "a_b_c"
        // splits into three parts and sets no code.
        if (GameType == GameType.PRIVATE_TABLE)
        {
            TableController.HideInvitePannel();
            var _roomNameIn = GameController.Instance.RoomName;
            if (!string.IsNullOrEmpty(_roomNameIn))
            {
                string[] _roomNameArr = _roomNameIn.Split('_');
                if (_roomNameArr.Length == 2)
                {
                    TableController.SetInviteCode(_roomNameArr[1]);
                }
            }
        }
        else
        {
            TableController.HideInvitePannel();
        }

        // Every seat is cleared, including its name, score and profile image, and left showing
        // only its invite.
        foreach (PlayerController p in PlayerContainer.GetAllAvailablePlayers())
        {
            p.PlayerType = (int)Enumeration.PlayerType.PLAYER;
            p.GetComponent<DisabledState>().ActiveState();
            p.IsBot = false;
            p.HideChaalAmountView();
            p.ResetCardImages();
            p.StopAnimation();
            p.ResetCardAnimator();
            p.Hide();
            p.ResetPlayerImage();
            p.HideHammer();
            p.HideWinnerTextImage();
            p.ChaalType = Enumeration.ChaalType.CHAAL;
            p.PreviousChaal = -1;
            p.HideCardsPanel();
            p.HideShowView();
            p.SetDealer(false);
            p.HideState();
            p.HideWaveView();
            p.HideWinnerWheal();
            p.HideSitHerePanel();
            p.HidePlayerName();
            p.HidePlayerScore();
            p.SetProfileImage = null;
            p.HideSitHerePanel();
            p.ShowInvite();
        }

        //Showing profile image on MyPlayerController
        PlayerController myPlayerCont = PlayerContainer.GetMePlayer();
        PlayerDataModel localPlayerData = PlayerConfig.GetPlayerData();

        // The local seat is shown with the locally stored player data and the table limits only
        // when it is flagged IsPlayer.
        if (myPlayerCont.IsPlayer)
        {

            myPlayerCont.Show();
            myPlayerCont.SetData(localPlayerData);
            myPlayerCont.ShowPlayerScore();
            myPlayerCont.ShowPlayerName();
            SetTableInfo();
        }
    }

    /// <summary>
    /// Applies only to RENRADEX_TABLE_NORMAL and PRIVATE_TABLE. Limits come from the
    /// "Playontabledata" JSON kept in PlayerPrefs.
    /// </summary>
    public void SetTableInfo()
    {
        // Other game types leave the limit texts untouched.
        if(GameController.Instance.TypeOfGame == GameType.RENRADEX_TABLE_NORMAL || GameController.Instance.TypeOfGame == GameType.PRIVATE_TABLE)
        {
            string tableData = PlayerPrefs.GetString("Playontabledata");

            JsonUtils._BotVariation tablvarient = JsonUtility.FromJson<JsonUtils._BotVariation>(tableData);
            TableController.BootAmountText.text =CommonUtils.FormatScore(tablvarient.BootAmount);
            TableController.MaxChaalText.text = CommonUtils.FormatScore(tablvarient.MaxChal);
            // A MaxPot of 0 or less shows "No Limit"; for example, 500 shows the formatted amount.
            if(Convert.ToDecimal(tablvarient.MaxPot) >0)
                TableController.MaxPotText.text = CommonUtils.FormatScore(tablvarient.MaxPot);
            else
                TableController.MaxPotText.text = "No Limit";
            // The blind limit text is fixed at 4 and is not read from the table data.
            TableController.MaxBlindText.text = "4";
            if(GameController.Instance.TypeOfGame == GameType.PRIVATE_TABLE)
            {
                TableController.TableName.text = "Private Game";
            }
        }
    }



    public void SetWaitMessage(string message)
    {
        TableController.SetWaitMessage(message);
    }

    public override void Exit()
    {
        base.Exit();
        Debug.Log(StringLoggingExtensions.Colored("HiddenState::::Exit", Colors.green));
        TableController.HideNextGameMessage();
        PlayerController myPlayerCont = PlayerContainer.GetMePlayer();
        // Hides the local seat, which Enter may have shown.
        myPlayerCont.Hide();
    }
}
}
