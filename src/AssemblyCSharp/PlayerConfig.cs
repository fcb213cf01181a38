/*
 * Wraps Unity PlayerPrefs so the rest of the game can save and load settings and cached server
 * data under fixed keys. Each save method writes its value and calls PlayerPrefs.Save right away,
 * so the data is on disk before the app can be killed. Most object models are turned into JSON
 * with JsonUtility, but table rules use JsonFx's JsonWriter and JsonReader. Model getters return
 * null when nothing is stored. Int getters fall back to a default: 1 for sound, vibration and the
 * notification flag, 0 for the bot key. Clear wipes the whole PlayerPrefs store.
 */
using UnityEngine;
using JsonData;
using JsonFx.Json;
namespace AssemblyCSharp
{
	public class PlayerConfig
	{
		   // keys to get values from player prefs
		private const string KEY_PLAYER_DATA = "player_data";
		private const string KEY_PLAYER_SOUND = "player_sound";
		private const string KEY_PLAYER_VIBRATION = "player_vibration";
		private const string KEY_PLAYER_NOTIFICATION = "player_notification";
		private const string KEY_DEVICE_TOKEN = "device_token";
		private const string KEY_MESSAGE_DATA = "message_data";
		private const string KEY_TABLE_INFO = "table_info";
		private const string KEY_BOT_NOT_AVAILABLE = "Bot_Not_Available";
		private const string KEY_IAP_DATA = "Iap_Data";
		private const string KEY_COMMON_DATA = "CommonData";
		private const string KEY_USER_COMMON_DATA="UserCommonData";
		private const string KEY_COIN_LIMIT = "CoinLimit";
		private const string KEY_TABLE_RULES="table_rules";
		private const string KEY_ADD_TIME ="video_add_timer";
		private const string KEY_NOTIFICATIONS = "notification_model";
		private const string KEY_TABLE_DEALER= "table_dealer";
		private const string KEY_SWITCH_TABLE_DATA="switch_Table_data";
		
		
		/// <summary>
		/// Every member is static and there are no fields, so an instance carries no state and the
		/// class is used only through its static methods.
		/// </summary>
		public PlayerConfig ()
		{
		}

		public static void SaveSwitchTableData(string TableInfo)
		{
			// The string is stored as given, with no parsing; GetSwitchTableData returns an empty
			// string when nothing was saved, because GetString without a default falls back to
			// empty.
			PlayerPrefs.SetString(KEY_SWITCH_TABLE_DATA, TableInfo);
			PlayerPrefs.Save();
		}
		
		public static string GetSwitchTableData()
		{
			return PlayerPrefs.GetString(KEY_SWITCH_TABLE_DATA);
		}
		
		//Save player Profile information in json format.
		public static void SavePlayerData (PlayerDataModel DataModel)
		{
			// JsonUtility writes the public fields of a serializable type, so each public field of
			// PlayerDataModel becomes a JSON key, and a renamed field is not filled when older
			// saves are loaded.
			string JsonString = JsonUtility.ToJson(DataModel);
			PlayerPrefs.SetString (KEY_PLAYER_DATA, JsonString);
			PlayerPrefs.Save ();
		}
		
		//Read saved json data from player prefs and convert the data in model and return it. If there is no saved data then return null.
		public static PlayerDataModel GetPlayerData ()
		{
			PlayerDataModel savedModel = null;
			string JsonData = PlayerPrefs.GetString (KEY_PLAYER_DATA);
			// An empty string means the key was never written or was cleared, so null is returned
			// rather than an empty model; SplashSceneScript uses that null to send the player to
			// the login scene.
			if (!string.IsNullOrEmpty (JsonData)) {
				savedModel = JsonUtility.FromJson<PlayerDataModel> (JsonData);
			}
			return savedModel;
		}
		
		// Save Player Sound Configration
		public static void SaveSoundData (int IsSound)
		{
			PlayerPrefs.SetInt (KEY_PLAYER_SOUND, IsSound);
			PlayerPrefs.Save ();
		}
		
		//Get Player Sound Configration
		public static int GetSoundata ()
		{
			// Reads as 1 until SaveSoundData has written a value.
			return PlayerPrefs.GetInt (KEY_PLAYER_SOUND, 1);
		}
		/// <summary>
		/// Reads the int flag under player_notification and defaults to 1; it is separate from
		/// GetNotificationData, which returns the JSON model stored under notification_model.
		/// </summary>
		public static int GetNotificationdata ()
		{
			return PlayerPrefs.GetInt (KEY_PLAYER_NOTIFICATION, 1);
		}
		
		//Save Player Notification Configration
		public static void SaveNotificationData (int IsNotification)
		{
			PlayerPrefs.SetInt (KEY_PLAYER_NOTIFICATION, IsNotification);
			PlayerPrefs.Save ();
		}
		//save Player Vibration configration
		public static void SaveVibrationData (int IsVibrate)
		{
			PlayerPrefs.SetInt (KEY_PLAYER_VIBRATION, IsVibrate);
			PlayerPrefs.Save ();
		}
		
		//Get Player Vibration Configration
		public static int GetVibrationData ()
		{
			// Reads as 1 until SaveVibrationData has written a value.
			return PlayerPrefs.GetInt (KEY_PLAYER_VIBRATION,1);
		}

		public static void SaveDeviceTone(string DeviceToken)
		{
			// The token is stored as given; GetDeviceToken returns an empty string until this has
			// been called.
			PlayerPrefs.SetString(KEY_DEVICE_TOKEN, DeviceToken);
			PlayerPrefs.Save();
		}

		public static string GetDeviceToken()
		{
			return PlayerPrefs.GetString(KEY_DEVICE_TOKEN);
		}
		//Save player personlize Messages like hello man,wish good luck.
		public static void SaveMessageData (JsonUtils.ChattingMessagemain DataModel)
		{
			string JsonString = JsonUtility.ToJson(DataModel);
			PlayerPrefs.SetString (KEY_MESSAGE_DATA, JsonString);
			PlayerPrefs.Save ();
		}
		
		//Get Player personlized Messages in json string format and convert the data in model and return it. If there is no saved data then return null.
		public static JsonUtils.ChattingMessagemain GetMessageData ()
		{
			JsonUtils.ChattingMessagemain savedModel = null;
			string JsonData = PlayerPrefs.GetString (KEY_MESSAGE_DATA);
			if (!string.IsNullOrEmpty (JsonData)) {
				savedModel = JsonUtility.FromJson<JsonUtils.ChattingMessagemain> (JsonData);
			}
			return savedModel;
		}
		
		public static void SaveTableData(JsonUtils.TablePotInfo DataModel)
		{
			// Same pattern as the other JsonUtility models: serialize, store, flush. GetTableData
			// returns null when nothing is stored.
			string JsonString = JsonUtility.ToJson(DataModel);
			PlayerPrefs.SetString(KEY_TABLE_INFO, JsonString);
			PlayerPrefs.Save();
		}
		
		public static JsonUtils.TablePotInfo GetTableData()
		{
			JsonUtils.TablePotInfo savedModel = null;
			string JsonData = PlayerPrefs.GetString(KEY_TABLE_INFO);
			if (!string.IsNullOrEmpty(JsonData))
			{
				savedModel = JsonUtility.FromJson<JsonUtils.TablePotInfo>(JsonData);
			}
			return savedModel;
		}

		// save table rules
		public static void SetTableRules(TableRules tableRules)
		{
			// Table rules go through JsonFx rather than JsonUtility, so getTableRules reads them
			// back with JsonFx's JsonReader to keep both sides on the same serializer.
			JsonWriter Writer = new JsonWriter();
			string JsonString = Writer.Write(tableRules);
			PlayerPrefs.SetString(KEY_TABLE_RULES, JsonString);
			PlayerPrefs.Save();
		}

		public static TableRules getTableRules()
		{
			JsonReader Reader = new JsonReader();
			string JsonData = PlayerPrefs.GetString(KEY_TABLE_RULES);
			// Missing or empty data returns null before any parse is attempted.
			if (!string.IsNullOrEmpty(JsonData))
			{
				TableRules result = Reader.Read<TableRules>(JsonData);
				return result;
			}
			else
			{
				return null;
			}
		}
		//Save Bot Availabiltiy.
		public static void SaveBotAvailabilioty (int IsBotNotAvailable)
		{
			PlayerPrefs.SetInt (KEY_BOT_NOT_AVAILABLE, IsBotNotAvailable);
			PlayerPrefs.Save ();
		}
		
		//Get Bot Availabilioty  Configration
		public static int GetBotAvailabilioty ()
		{
			// Returns 0 when nothing has been saved under this key.
			return PlayerPrefs.GetInt (KEY_BOT_NOT_AVAILABLE,0);
		}
		
		//save iap json data
		public static void SaveIAPData (JsonUtils.IAPDataPojo DataModel)
		{
			string JsonString = JsonUtility.ToJson(DataModel);
			PlayerPrefs.SetString (KEY_IAP_DATA, JsonString);
			PlayerPrefs.Save ();
		}
		
		//get iap json data
		public static JsonUtils.IAPDataPojo GetIAPData ()
		{
			
			JsonUtils.IAPDataPojo savedModel = null;
			string JsonData = PlayerPrefs.GetString (KEY_IAP_DATA);
			if (!string.IsNullOrEmpty (JsonData)) {
				savedModel = JsonUtility.FromJson<JsonUtils.IAPDataPojo> (JsonData);
			}
			return savedModel;
		}
		//save common data
		public static void SaveCommonData (JsonUtils.CommonUserDataPojo DataModel)
		{
			string JsonString = JsonUtility.ToJson(DataModel);
			PlayerPrefs.SetString (KEY_COMMON_DATA, JsonString);
			PlayerPrefs.Save ();
		}
		
		//get common data
		public static JsonUtils.CommonUserDataPojo GetCommonData ()
		{
			
			JsonUtils.CommonUserDataPojo savedModel = null;
			string JsonData = PlayerPrefs.GetString (KEY_COMMON_DATA);
			if (!string.IsNullOrEmpty (JsonData)) {
				savedModel = JsonUtility.FromJson<JsonUtils.CommonUserDataPojo> (JsonData);
			}
			return savedModel;
		}


		public static void SaveCommonUserData(JsonUtils.CommonUserData DataModel)
		{
			// This is kept apart from SaveCommonData: this method stores a CommonUserData under
			// UserCommonData, while that one stores a CommonUserDataPojo under CommonData, so the
			// two never overwrite each other.
			string JsonString = JsonUtility.ToJson(DataModel);
			PlayerPrefs.SetString(KEY_USER_COMMON_DATA, JsonString);
			PlayerPrefs.Save();
		}
		
		//get common user data
		public static JsonUtils.CommonUserData GetCommonUserData()
		{
			JsonUtils.CommonUserData savedModel = null;
			string JsonData = PlayerPrefs.GetString(KEY_USER_COMMON_DATA);
			if (!string.IsNullOrEmpty(JsonData))
			{
				savedModel = JsonUtility.FromJson<JsonUtils.CommonUserData>(JsonData);
			}
			return savedModel;
		}
		
		//save limit time
		public static void SaveLimitTime (string data)
		{
			// Stored as an opaque string; its format is left to the callers, and GetLimitTime
			// returns an empty string when it is unset.
			PlayerPrefs.SetString (KEY_COIN_LIMIT, data);
			PlayerPrefs.Save ();
		}
		
		//get limit time
		public static string GetLimitTime ()
		{
			return PlayerPrefs.GetString (KEY_COIN_LIMIT);
		}

		//save video ads time
		public static void SaveVideoAddTime (string data)
		{
			// Stored as an opaque string; GetVideoAddTime returns an empty string when it is
			// unset.
			PlayerPrefs.SetString (KEY_ADD_TIME, data);
			PlayerPrefs.Save ();
		}
		
		//get video ads time
		public static string GetVideoAddTime ()
		{
			return PlayerPrefs.GetString (KEY_ADD_TIME);
		}
		
		//save notifications
		public static void SaveNotificationData (JsonUtils.AddBuddyResponse_Array DataModel)
		{
			// This model overload of SaveNotificationData writes to notification_model, not to the
			// int flag key.
			string JsonString = JsonUtility.ToJson(DataModel);
			PlayerPrefs.SetString (KEY_NOTIFICATIONS, JsonString);
			PlayerPrefs.Save ();
		}
		
		//Get notifications
		public static JsonUtils.AddBuddyResponse_Array GetNotificationData ()
		{
			JsonUtils.AddBuddyResponse_Array savedModel = null;
			string JsonData = PlayerPrefs.GetString (KEY_NOTIFICATIONS);
			if (!string.IsNullOrEmpty (JsonData)) {
				savedModel = JsonUtility.FromJson<JsonUtils.AddBuddyResponse_Array> (JsonData);
			}
			return savedModel;
		}

		//Save dealer Information Data.
		public static void SaveTableDealer (string DealerURL)
		{
			// The dealer string is stored raw; GetTableDealer returns an empty string until it has
			// been set.
			PlayerPrefs.SetString (KEY_TABLE_DEALER, DealerURL);
			PlayerPrefs.Save ();
		}
		
		//Get Table Dealer Inforation Data.
		public static string GetTableDealer ()
		{   
			return PlayerPrefs.GetString (KEY_TABLE_DEALER);
		}

		//Clear all the playerPrefss under this Project
		   public static void Clear()
		{
			// DeleteAll removes every PlayerPrefs key of the app, including ones not declared
			// here; afterwards the model getters return null and the int getters return their
			// defaults.
			PlayerPrefs.DeleteAll();
		}
	}
}
