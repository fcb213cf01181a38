/*
 * Builds a private table from the choices on the create-table screen. Each pair of option buttons
 * marks one side as chosen and sends the matching speed, private mode, game type or chaal type to
 * GameController, while the pot pair only sets a local flag. The create button names the table
 * from the player's ID and the current time and reads the boot, max bet and pot from the slider.
 * It refuses when the player's chips are below the boot; otherwise it joins the game and stores
 * the table details as JSON in PlayerPrefs.
 */
using AssemblyCSharp;
using JsonFx.Json;

using System;
using UnityEngine;
using UnityEngine.UI;

public class CreatePrivateTable : MonoBehaviour
{

    public Sprite ImageCheck, ImageUncheck;

    public Button ButtonSlow, ButtonFast;//equivalent to Game mode

    public Button ButtonIsBlindYes, ButtonIsBlindNo;//equivalent to Chaa type


    public Button ButtonNormal, ButtonHukum;//equivalent to Type of private

    public Button ButtonPotYes, ButtonPotNo;

    public Button ButtonCreateTable;

    public GameObject Slider;
    public GameObject ErrorText;
    /// <summary>
    /// Starts false, so no pot cap is sent until the Yes pot button is pressed.
    /// </summary>
    private bool IsMaxPot;

    // Use this for initialization
    void Start()
    {
        // Sets the UI and GameController to the same defaults before any click, so creating a
        // table straight away uses slow, normal and no blind chaal.
        InitDefaultPrivateInfo();

        //Set Gamemode 
        ButtonSlow.onClick.AddListener(() => {
            ButtonCheckUncheck(ButtonSlow.gameObject, ButtonFast.gameObject, true);
            GameController.Instance.SetGameSpeedMode(GameSpeedMode.SLOW);
        });
        ButtonFast.onClick.AddListener(() =>
        {
            ButtonCheckUncheck(ButtonSlow.gameObject, ButtonFast.gameObject, false);
            GameController.Instance.SetGameSpeedMode(GameSpeedMode.FAST);
        });


        ButtonNormal.onClick.AddListener(() =>
        {
            ButtonCheckUncheck(ButtonNormal.gameObject, ButtonHukum.gameObject, true);
            GameController.Instance.SetPrivateGamemode(PrivateGameMode.NORMAL);
            GameController.Instance.SetGameType(GameType.RENRADEX_TABLE_NORMAL);
        });
        ButtonHukum.onClick.AddListener(() =>
        {
            ButtonCheckUncheck(ButtonNormal.gameObject, ButtonHukum.gameObject, false);
            GameController.Instance.SetPrivateGamemode(PrivateGameMode.HUKUM);
            GameController.Instance.SetGameType(GameType.HUKUM);
        });

        ButtonIsBlindYes.onClick.AddListener(() =>
        {
            ButtonCheckUncheck(ButtonIsBlindYes.gameObject, ButtonIsBlindNo.gameObject, true);
            GameController.Instance.SetChaalType(RENRADEXChaalType.BLIND_CHAAL);
        });
        ButtonIsBlindNo.onClick.AddListener(() =>
        {
            ButtonCheckUncheck(ButtonIsBlindYes.gameObject, ButtonIsBlindNo.gameObject, false);
            GameController.Instance.SetChaalType(RENRADEXChaalType.NORMAL_CHAAL);
        });

      
        ButtonPotYes.onClick.AddListener(() =>
        {
            ButtonCheckUncheck(ButtonPotYes.gameObject, ButtonPotNo.gameObject, true);
            IsMaxPot = true;
        });
        ButtonPotNo.onClick.AddListener(() =>
        {
            ButtonCheckUncheck(ButtonPotYes.gameObject, ButtonPotNo.gameObject, false);
            IsMaxPot = false;
        });


        ButtonCreateTable.onClick.AddListener(() => {
            // Overwrites the NORMAL or HUKUM game type chosen earlier; that choice still travels
            // through TypeOfPrivate, which is read next.
            GameController.Instance.SetGameType(GameType.PRIVATE_TABLE);
            GameType typeOfGame = GameController.Instance.TypeOfGame;
            PrivateGameMode GameMode = GameController.Instance.TypeOfPrivate;
            string memberID = PlayerConfig.GetPlayerData().UserID;
            string TableName = string.Empty;
            // The time goes down to ten-thousandths of a second, so two tables made by the same
            // player get different names.
            TableName = memberID + "_" + DateTime.Now.ToString("yyyyMMddHHmmssffff");
            // "-1" is sent when the pot toggle is off; otherwise the slider's current pot value is
            // used.
            string MaxPot = "-1";
            if (IsMaxPot)
            {
                MaxPot = Slider.GetComponent<SliderHandler>().PotValue.ToString();
            }

            PlayerDataModel playerdata = PlayerConfig.GetPlayerData();
            decimal userChips = Convert.ToDecimal(playerdata.Score);
            // A balance equal to the boot is enough; below it, the error is shown and no table is
            // created or stored.
            if (userChips < Slider.GetComponent<SliderHandler>().IntialBootAmount)
            {
                ErrorText.SetActive(true);
                ErrorText.GetComponent<Text>().text = "You don't have enough chips to play game. Please buy some chips";
                return;
            }


            ErrorText.SetActive(false);
            CreateTable(typeOfGame, TableName, Slider.GetComponent<SliderHandler>().IntialBootAmount.ToString(), Slider.GetComponent<SliderHandler>().MaxBetValue.ToString(),MaxPot, GameMode);
        });

        
    }
    /// <summary>
    /// Relies on each button having its label Text as child 0 and its tick Image as child 1. The
    /// chosen side gets the check sprite and white text, and the other gets the uncheck sprite and
    /// yellow text.
    /// </summary>
    public void ButtonCheckUncheck(GameObject CheckButton, GameObject UnCheckButton  ,bool IsCheckButtonSelected)//used for Blind chall and game mode
    {
        if (IsCheckButtonSelected)
        {


            CheckButton.transform.GetChild(1).gameObject.GetComponent<Image>().sprite= ImageCheck;
            CheckButton.transform.GetChild(0).GetComponent<Text>().color = Color.white;

            UnCheckButton.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = ImageUncheck;
            UnCheckButton.transform.GetChild(0).GetComponent<Text>().color = Color.yellow;
        }
        else
        {
            CheckButton.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = ImageUncheck;
            CheckButton.transform.GetChild(0).GetComponent<Text>().color = Color.yellow;

            UnCheckButton.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = ImageCheck;
            UnCheckButton.transform.GetChild(0).GetComponent<Text>().color = Color.white;
        }
    }

    void InitDefaultPrivateInfo()
    {
      //set default ButtonGroup status
        ButtonCheckUncheck(ButtonSlow.gameObject, ButtonFast.gameObject, true);
        GameController.Instance.SetGameSpeedMode(GameSpeedMode.SLOW);

        ButtonCheckUncheck(ButtonNormal.gameObject, ButtonHukum.gameObject, true);
        GameController.Instance.SetPrivateGamemode(PrivateGameMode.NORMAL);
        GameController.Instance.SetGameType(GameType.RENRADEX_TABLE_NORMAL);

        // Passing false here marks the No side as chosen, matching the normal chaal sent to
        // GameController.
        ButtonCheckUncheck(ButtonIsBlindYes.gameObject, ButtonIsBlindNo.gameObject, false);
        GameController.Instance.SetChaalType(RENRADEXChaalType.NORMAL_CHAAL);
    }

    public void CreateTable(GameType TypeOfGame, string TableName,string InitialBoot, string MaxBet,string MaxPot,PrivateGameMode GameMode)
    {

        // The join request goes out before the table details are saved locally.
        GameController.Instance.JoinPrivateGame(TypeOfGame, TableName, InitialBoot, MaxBet, MaxPot, "0", string.Empty, false, GameMode);

        TableModel t = new TableModel();
        t.TableId = TableName;
        t.BootAmount = InitialBoot;
        t.MaxPot = MaxPot;
        t.MaxChal = MaxBet;
        JsonWriter jw = new JsonWriter();
        string jsnData = jw.Write(t);
        // Stores the table ID, boot, max pot and max bet as JSON under "Playontabledata",
        // replacing any earlier entry.
        PlayerPrefs.SetString("Playontabledata", jsnData);

    }

    
}
