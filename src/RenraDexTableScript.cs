/*
 * Runs a table-list filter panel with three choices: game type (normal or hukum), user level
 * (junior, senior, amateure) and chaal (normal or blind). GameController holds the selection; each
 * button listener records its own choice there, updates its sprites, and then requests a new list
 * with the current filters. The other two filter strings are rebuilt from GameController's
 * TypeOfGame, TypeOfUser and TypeOfChaal. Choosing a game type also resets level to junior and
 * chaal to normal. Start only wires the listeners, so no list is requested until a button is
 * pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using AssemblyCSharp;

public class RenraDexTableScript : BaseScene {
	
	public Button HukumTableBtn;
	public Button NormalTableBtn;
	public Button JuniorBtn;
	public Button SeniorBtn;
	public Button AmatureBtn;
	public Button NormalChaalBtn;
	public Button BlindBtn;
	public Button Refresh;

	/// <summary>
	/// Radio sprites mark the selected level, checkbox sprites the selected chaal, and Pink and
	/// White mark the selected and unselected game-type tab.
	/// </summary>
	public Sprite RadioButtonClick;
	public Sprite UnClcikRadioBtn;
	public Sprite checkBoxBtnClick;
	public Sprite UnCheckBox;
	public Sprite Pink;
	public Sprite White;

	private void Start ()
	{
		InitViews ();
	}
	

	private void InitViews(){

		// Resets level to junior and chaal to normal, both on screen and in GameController, so the
		// request below matches what is shown. Each tab's label is read from child 0, so both tab
		// buttons need a Text as their first child; the selected tab's label turns yellow and the
		// other red.
		NormalTableBtn.onClick.AddListener (delegate {

			JuniorBtn.GetComponent<Image> ().sprite = RadioButtonClick;
			SeniorBtn.GetComponent<Image> ().sprite = UnClcikRadioBtn;
			AmatureBtn.GetComponent<Image> ().sprite = UnClcikRadioBtn;

			BlindBtn.GetComponent<Image> ().sprite = UnCheckBox;
			NormalChaalBtn.GetComponent<Image> ().sprite = checkBoxBtnClick;


			GameObject normalTxt = NormalTableBtn.gameObject.transform.GetChild (0).gameObject;
			normalTxt.GetComponent<Text> ().color = Color.yellow;

			GameObject hukumTxt = HukumTableBtn.gameObject.transform.GetChild (0).gameObject;
			hukumTxt.GetComponent<Text> ().color = Color.red;


			NormalTableBtn.GetComponent<Image> ().sprite = Pink;
			HukumTableBtn.GetComponent<Image> ().sprite = White;

			GameController.Instance.SetGameType (AssemblyCSharp.GameType.RENRADEX_TABLE_NORMAL);
			GameController.Instance.SetChaalType (RENRADEXChaalType.NORMAL_CHAAL);
			GameController.Instance.SetUserType (AssemblyCSharp.UserType.JUNIOR_USER);
			// These strings are fixed literals here, because the state was just set to these same
			// values above.
			string GameType = "normal";
			string UserType = "junior";
			string ChaalType = "normal";
			GameController.Instance.GetRenraDexTableList(GameType,UserType,ChaalType);

		});



		// Same as the normal tab with the roles swapped: the hukum tab is highlighted and GameType
		// is "hukum".
		HukumTableBtn.onClick.AddListener(delegate{

			JuniorBtn.GetComponent<Image> ().sprite = RadioButtonClick;
			SeniorBtn.GetComponent<Image> ().sprite = UnClcikRadioBtn;
			AmatureBtn.GetComponent<Image> ().sprite = UnClcikRadioBtn;
			BlindBtn.GetComponent<Image> ().sprite = UnCheckBox;
			NormalChaalBtn.GetComponent<Image> ().sprite = checkBoxBtnClick;


			GameObject normalTxt = NormalTableBtn.gameObject.transform.GetChild (0).gameObject;
			normalTxt.GetComponent<Text> ().color = Color.red;

			GameObject hukumTxt = HukumTableBtn.gameObject.transform.GetChild (0).gameObject;
			hukumTxt.GetComponent<Text> ().color = Color.yellow;


			NormalTableBtn.GetComponent<Image> ().sprite =White;
			HukumTableBtn.GetComponent<Image> ().sprite =Pink;

			GameController.Instance.SetGameType (AssemblyCSharp.GameType.HUKUM);
			GameController.Instance.SetChaalType (RENRADEXChaalType.NORMAL_CHAAL);
			GameController.Instance.SetUserType (AssemblyCSharp.UserType.JUNIOR_USER);
			string GameType = "hukum";
			string UserType = "junior";
			string ChaalType = "normal";
			GameController.Instance.GetRenraDexTableList(GameType,UserType,ChaalType);
		});

		// Changes only the level; the chaal checkboxes and game tabs keep their current look.
		JuniorBtn.onClick.AddListener (delegate {

			JuniorBtn.GetComponent<Image> ().sprite = RadioButtonClick;
			SeniorBtn.GetComponent<Image> ().sprite = UnClcikRadioBtn;
			AmatureBtn.GetComponent<Image> ().sprite = UnClcikRadioBtn;

			string GameType = String.Empty;
			string ChaalType = String.Empty;
			string UserType = "junior";

			GameController.Instance.SetUserType (AssemblyCSharp.UserType.JUNIOR_USER);

			// If TypeOfGame matches neither case, GameType stays empty and is sent as an empty
			// string; the chaal switch below behaves the same way.
			switch (GameController.Instance.TypeOfGame)
			{
				case AssemblyCSharp.GameType.RENRADEX_TABLE_NORMAL:
					GameType = "normal";
					break;
				case AssemblyCSharp.GameType.HUKUM:
					GameType = "hukum";
					break;
			}



			switch (GameController.Instance.TypeOfChaal)
			{
				case RENRADEXChaalType.BLIND_CHAAL:
					ChaalType = "blind";
					break;
				case RENRADEXChaalType.NORMAL_CHAAL:
					ChaalType = "normal";
					break;
			}

			// Example: after pressing Hukum and then Blind, pressing Junior sends ("hukum",
			// "junior", "blind").
			GameController.Instance.GetRenraDexTableList(GameType,UserType,ChaalType);
		});

		SeniorBtn.onClick.AddListener (delegate {
			JuniorBtn.GetComponent<Image> ().sprite = UnClcikRadioBtn;
			SeniorBtn.GetComponent<Image> ().sprite = RadioButtonClick;
			AmatureBtn.GetComponent<Image> ().sprite = UnClcikRadioBtn;

			string GameType = String.Empty;
			string ChaalType = String.Empty;
			string UserType = "senior";

			GameController.Instance.SetUserType (AssemblyCSharp.UserType.SENIOR_USER);

			switch (GameController.Instance.TypeOfGame)
			{
				case AssemblyCSharp.GameType.RENRADEX_TABLE_NORMAL:
					GameType = "normal";
					break;
				case AssemblyCSharp.GameType.HUKUM:
					GameType = "hukum";
					break;
			}



			switch (GameController.Instance.TypeOfChaal)
			{
				case RENRADEXChaalType.BLIND_CHAAL:
					ChaalType = "blind";
					break;
				case RENRADEXChaalType.NORMAL_CHAAL:
					ChaalType = "normal";
					break;
			}




			GameController.Instance.GetRenraDexTableList(GameType,UserType,ChaalType);
		});

		AmatureBtn.onClick.AddListener (delegate {

			JuniorBtn.GetComponent<Image> ().sprite = UnClcikRadioBtn;
			SeniorBtn.GetComponent<Image> ().sprite = UnClcikRadioBtn;
			AmatureBtn.GetComponent<Image> ().sprite = RadioButtonClick;
			string GameType = String.Empty;
			string ChaalType = String.Empty;
			// All handlers use this exact "amateure" literal for the third level, including the
			// default branches of the user-type switches.
			string UserType = "amateure";

			GameController.Instance.SetUserType (AssemblyCSharp.UserType.AMAETURE_USER);

			switch (GameController.Instance.TypeOfGame)
			{
				case AssemblyCSharp.GameType.RENRADEX_TABLE_NORMAL:
					GameType = "normal";
					break;
				case AssemblyCSharp.GameType.HUKUM:
					GameType = "hukum";
					break;
			}



			switch (GameController.Instance.TypeOfChaal)
			{
				case RENRADEXChaalType.BLIND_CHAAL:
					ChaalType = "blind";
					break;
				case RENRADEXChaalType.NORMAL_CHAAL:
					ChaalType = "normal";
					break;
			}

			GameController.Instance.GetRenraDexTableList(GameType,UserType,ChaalType);

		});

		// Changes only the chaal; the level and game type come from GameController's stored state.
		BlindBtn.onClick.AddListener (delegate {
			BlindBtn.GetComponent<Image> ().sprite = checkBoxBtnClick;
			NormalChaalBtn.GetComponent<Image> ().sprite = UnCheckBox;
			string GameType = String.Empty;
			string ChaalType = "blind";
			string UserType = String.Empty;

			GameController.Instance.SetChaalType(RENRADEXChaalType.BLIND_CHAAL);

			switch (GameController.Instance.TypeOfGame)
			{
				case AssemblyCSharp.GameType.RENRADEX_TABLE_NORMAL:
					GameType = "normal";
					break;
				case AssemblyCSharp.GameType.HUKUM:
					GameType = "hukum";
					break;
			}



			// Unlike the game and chaal switches, this one has a default, so any level other than
			// junior or senior, including AMAETURE_USER, is sent as "amateure" and is never empty.
			switch (GameController.Instance.TypeOfUser)
			{
				case AssemblyCSharp.UserType.JUNIOR_USER:
					UserType = "junior";
					break;
				case AssemblyCSharp.UserType.SENIOR_USER:
					UserType = "senior";
					break;
				default:
					UserType = "amateure";
					break;
			}
			GameController.Instance.GetRenraDexTableList(GameType,UserType,ChaalType);
		});

		// Mirror of the Blind handler, selecting normal chaal.
		NormalChaalBtn.onClick.AddListener (delegate {
			BlindBtn.GetComponent<Image> ().sprite = UnCheckBox;
			NormalChaalBtn.GetComponent<Image> ().sprite = checkBoxBtnClick;
			string GameType = String.Empty;
			string ChaalType = "normal";
			string UserType = String.Empty;

			GameController.Instance.SetChaalType(RENRADEXChaalType.NORMAL_CHAAL);

			switch (GameController.Instance.TypeOfGame)
			{
				case AssemblyCSharp.GameType.RENRADEX_TABLE_NORMAL:
					GameType = "normal";
					break;
				case AssemblyCSharp.GameType.HUKUM:
					GameType = "hukum";
					break;
			}



			switch (GameController.Instance.TypeOfUser)
			{
				case AssemblyCSharp.UserType.JUNIOR_USER:
					UserType = "junior";
					break;
				case AssemblyCSharp.UserType.SENIOR_USER:
					UserType = "senior";
					break;
				default:
					UserType = "amateure";
					break;
			}
			GameController.Instance.GetRenraDexTableList(GameType,UserType,ChaalType);
		});

		// Changes neither the state nor the visuals; it builds the same three strings from
		// GameController and asks for the list again.
		Refresh.onClick.AddListener (delegate {

			string GameType = String.Empty;
			string ChaalType = String.Empty;
			string UserType = String.Empty;

			switch (GameController.Instance.TypeOfGame)
			{
				case AssemblyCSharp.GameType.RENRADEX_TABLE_NORMAL:
					GameType = "normal";
					break;
				case AssemblyCSharp.GameType.HUKUM:
					GameType = "hukum";
					break;
			}

			switch (GameController.Instance.TypeOfChaal)
			{
				case RENRADEXChaalType.BLIND_CHAAL:
					ChaalType = "blind";
					break;
				case RENRADEXChaalType.NORMAL_CHAAL:
					ChaalType = "normal";
					break;
			}

			switch (GameController.Instance.TypeOfUser)
			{
				case AssemblyCSharp.UserType.JUNIOR_USER:
					UserType = "junior";
					break;
				case AssemblyCSharp.UserType.SENIOR_USER:
					UserType = "senior";
					break;
				default:
					UserType = "amateure";
					break;
			}
			GameController.Instance.GetRenraDexTableList(GameType,UserType,ChaalType);

		});
	}
}
