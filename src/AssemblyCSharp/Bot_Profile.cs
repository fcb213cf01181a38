/*
 * Shows another player's profile panel. profiler fills in the name, coins, ID and photo at once
 * and asks the game controller for that player's statistics. The statistics arrive later as a
 * PlayerStaticsData notification, which is handled only while this component is enabled, and
 * SetProfileData writes them to the text fields and the best-hand card images.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static JsonData.JsonUtils;

namespace AssemblyCSharp
{
	public class Bot_Profile : MonoBehaviour
	{
		/// <summary>
		/// Set in Awake, so it holds the most recently awakened instance.
		/// </summary>
		public static Bot_Profile Instance = null;

		/// <summary>
		/// Notification name used to subscribe in OnEnable and unsubscribe in OnDisable; its
		/// payload must be a PlayerStatics, because GetPlayerStaticsData casts args to that type.
		/// </summary>
		public const string PlayerStaticsData = "PlayerStaticsData";


		public GameObject PackCard;

		public GameObject BestHand;

		public Text GamePlayed;

		public Text GameWon;

		public Text HighestChipsWon;

		public Text BigestChipsWon;

		public Text Level;

		public Text Gems;

		public Text Friends;

		private string BuddyUserID;

		#region View_Data
		public Text Source_Coins;
		public Text Destination_Coins;
		public Text Source_UserName;
		public Text Destination_UserName;
		public Text BuddyID;
		public Image Source_Photo;
		public Image Destination_Photo;
		#endregion

		public GameObject BotProfile;

		private PlayerDataModel PlayerData;

		void Awake()
		{
			Instance = this;
		}

		void OnEnable()
		{
			this.AddObserver (GetPlayerStaticsData, PlayerStaticsData);
		}

		void OnDisable()
		{
			this.RemoveObserver (GetPlayerStaticsData, PlayerStaticsData);
		}

		void Start()
		{			
		}

		void GetPlayerStaticsData(object sender, object args)
		{
			PlayerStatics PlayerStaticsmodel = (PlayerStatics)args;
			SetProfileData (PlayerStaticsmodel);
		}

		void SetProfileData(PlayerStatics myStatics)
		{
			if (myStatics != null) {
				GamePlayed.text = myStatics.TotalGamePlayed;
				GameWon.text = myStatics.TotalGameWin;
				BigestChipsWon.text = myStatics.BiggestWinCoin;
				HighestChipsWon.text = myStatics.HeigstWinCoin;
				Level.text = "Level " + myStatics.Level;
				Gems.text = myStatics.Diamond;
				Friends.text = "Friends: " + myStatics.Friends;
				// PackCard shows only when no best hand is recorded, meaning BestHand is null or
				// empty.
				if (string.IsNullOrEmpty (myStatics.BestHand)) {
					PackCard.SetActive (true);
				} else {
					PackCard.SetActive (false);
				}

				List<string> cards = CommonUtils.SplitCommaSapratedValue (myStatics.BestHand);
				int i = 0;
				// Each child of BestHand takes the card at the same index in the comma-separated
				// list. For example, five children read cards[0] to cards[4]; children past the
				// list's end (all of them when no best hand is recorded) keep their sprite.
				foreach (Transform card in BestHand.transform) {
					if (i < cards.Count)
						card.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("cards/" + cards [i++]);
				}
			} else {
				Debug.LogError (" Player Statics is NULL.");
			}
		}

		public void profiler(PlayerDataModel PlayerData)
		{
			// The statistics request goes out first, but the stat fields fill only when the
			// notification arrives; until then they keep whatever they last showed.
			GameController.Instance.GetPlayerStatics (PlayerData.UserID);
			BotProfile.transform.parent.gameObject.SetActive (true);
			BotProfile.SetActive (true);
			Destination_Coins.text =PlayerData.Score;
			StartCoroutine (SetImageFromURL (this, PlayerData.ProfilePicUrl, Destination_Photo));
			Destination_UserName.text =PlayerData.UserName;
			BuddyID.text =PlayerData.UserID ;
		}

		public IEnumerator SetImageFromURL(MonoBehaviour context, string pictureURL,Image imageView)
		{

			// An empty URL leaves the current sprite in place. Otherwise the coroutine waits for
			// the download to finish before it reads the texture.
			if (pictureURL.Length > 0) {
				WWW www = new WWW (pictureURL);
				yield return www;
				Texture2D ui_texture = www.texture;

				// A null texture skips the update; otherwise the sprite spans the whole texture,
				// with its pivot at the bottom-left corner (0,0).
				if (ui_texture != null)
				{
					//setting UI Image using Texture to Sprite Conversion
					Sprite ui_sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0, 0));

					if (ui_sprite != null)
						imageView.sprite = ui_sprite;
				}
			}
		}

	}
}
