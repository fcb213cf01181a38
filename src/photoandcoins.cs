/*
 * Drives a profile popup that fills statistics labels, level, gem and friend counts, and best-hand
 * card images from a PlayerStatics record delivered by the "PlayerStaticsData" notification while
 * the component is enabled. Start wires the buttons and asks GameController for the current user's
 * statistics. Every frame it also copies coins, diamonds, photo and user name from the source
 * widgets into the popup's own copies.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using AssemblyCSharp;
using JsonData;

public class photoandcoins : MonoBehaviour {
	public Text Source_Coins, Destination_Coins,Source_Diamond,Destination_Diamonds,Source_UserName,Destination_UserName;
	public  Image Source_Photo, Destination_Photo;
	/// <summary>
	/// Set in Awake, so the last instance to wake is the one other code reaches.
	/// </summary>
	public static  photoandcoins Instance;

	public GameObject PackCard,BestHand;
	public Text GamePlayed,GameWon,HighestChipsWon,BigestChipsWon,Level,Gems,Friends,PlayerID;
	public Button CloseButton,ButtonInvite,ButtonBuyChips;
	public const string PlayerStaticsData = "PlayerStaticsData";


	void Awake()
	{
		Instance = this;
	}
	void OnEnable () {
		// Subscribed only while enabled, so statistics posted while the popup is inactive are not
		// applied.
		this.AddObserver (GetPlayerStaticsData,PlayerStaticsData);
	}

	void OnDisable () {
		this.RemoveObserver (GetPlayerStaticsData,PlayerStaticsData);
	}

	void Start () {
		this.ButtonInvite.onClick.AddListener (delegate {
		});
		this.ButtonBuyChips.onClick.AddListener (delegate {
			HideProfilePopup();
			ChooseGameSceneScript.Instance.ShowBuyCoin();
		});
		// Start runs once per component, so this request is made on first activation only.
		GameController.Instance.GetPlayerStatics (PlayerConfig.GetPlayerData ().UserID);
		this.CloseButton.onClick.AddListener (HideProfilePopup);
	}

	public void ShowProfilePopup(){
		this.gameObject.SetActive (true);
	}

	public void HideProfilePopup(){
		this.gameObject.SetActive (false);
		// The Buy Chips handler calls this too, so that path also posts "HideMainOverlay" before
		// opening the coin purchase view.
		this.PostNotification("HideMainOverlay");
	}

	void Update () {
		this.Destination_Coins.text = this.Source_Coins.text;
		this.Destination_Diamonds.text = this.Source_Diamond.text;
		this.Destination_Photo.sprite = this.Source_Photo.sprite;
		this.Destination_UserName.text = this.Source_UserName.text;
	}

	public void SetProfileStaticsData(JsonUtils.PlayerStatics myStatics){
		if (myStatics != null) {
			this.PlayerID.text = "User ID : " + myStatics.UserId;
			this.GamePlayed.text = myStatics.TotalGamePlayed;
			this.GameWon.text = myStatics.TotalGameWin;
			this.BigestChipsWon.text = myStatics.BiggestWinCoin;
			this.HighestChipsWon.text = myStatics.HeigstWinCoin;
			this.Level.text = "Level " + myStatics.Level;
			this.Gems.text = myStatics.Diamond;
			this.Friends.text = "Friends: " + myStatics.Friends;
			// PackCard appears when the best hand is null or empty.
			if (string.IsNullOrEmpty (myStatics.BestHand)) {
				this.PackCard.SetActive (true);
			} else {
				this.PackCard.SetActive (false);
			}
			List<string> cards = CommonUtils.SplitCommaSapratedValue (myStatics.BestHand);
			int index = 0;
			// One sprite per child, in order; children past the list's end (all of them when no
			// best hand is recorded) keep their sprite.
			foreach (Transform child in BestHand.transform) {
				if (index < cards.Count)
					child.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("cards/" + cards [index++]);
			}
		} else {
			Debug.LogError (" Player Statics is NULL.");
		}
	}

	private void GetPlayerStaticsData(object sender, object args){
		// Direct cast: a payload of another type throws InvalidCastException, while a null payload
		// reaches the logged null branch.
		JsonUtils.PlayerStatics retStatics = (JsonUtils.PlayerStatics)args;
		this.SetProfileStaticsData (retStatics);
	}
}
