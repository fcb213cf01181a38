/*
 * Plain serializable data holders for players. Player pairs a user ID with a decline flag.
 * PlayerDataModel holds one profile, with most numeric values kept as strings. It is filled from
 * one of three sources: a bot record, a user response object or a string dictionary.
 * PlayerConfig.SavePlayerData stores it with JsonUtility, so its public field names are the saved
 * JSON keys.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using JsonData;
namespace AssemblyCSharp
{
	/// <summary>
	/// The constructor sets nothing, so UserId starts null and IsDeclineByUser starts false.
	/// </summary>
	[Serializable]
	public class Player
	{
		public string UserId;
		public bool IsDeclineByUser;

		public Player ()
		{
		}
	}

	[Serializable]
	public class PlayerDataModel
	{
		public int PhotonID;
		public string UserID;
		public string FacebookID;
		public string UserEmail;
		public string UserName;
		public string GuestUserName;
		public string FirstName;
		public string lastName;
		public string ProfilePicUrl;
		public string FacebookAccessToken;
		public string UniqueDeviceIdentifier;
		public string PlatformName;
		public string Score;
		public string Level;
		public string Hammer;
		public string CreateDate;
		public string DeviceType;
		public string IsGuest;
		public string DeviceToken;
		public string RefferCode;
		public string RefferalUrl;
		public string PlayerId;
		public string SessionKey;
		public string Difference;
		public string TableCoin;

		/// <summary>
		/// Only some fields get defaults: PhotonID -1, UserName "Guest", Score and Difference "0",
		/// IsGuest "1", and the rest empty. GuestUserName, FirstName, lastName, CreateDate,
		/// DeviceToken, RefferCode and RefferalUrl stay null until a fill method sets them.
		/// </summary>
		public PlayerDataModel ()
		{
			PhotonID = -1;
			UserID = string.Empty;
			FacebookID = string.Empty;
			UserEmail = string.Empty;
			UserName = "Guest";
			ProfilePicUrl = string.Empty;
			FacebookAccessToken = string.Empty;
			UniqueDeviceIdentifier = string.Empty;
			PlatformName = string.Empty;
			Score = "0";
			Hammer = string.Empty;
			Level = string.Empty;
			DeviceType = string.Empty;
			IsGuest = "1";
			PlayerId = string.Empty;
			SessionKey = string.Empty;
			Difference = "0";
			TableCoin = string.Empty;
		}

		//Copy bot information into the model.
		public void CopyBotData (JsonUtils.BotPojo Bot)
		{
			// Overwrites twelve fields; the others, such as PhotonID, Level, SessionKey and
			// TableCoin, keep whatever value the model already had.
			UserID = Bot.UserId;
			UserName = Bot.Name;
			Score = Bot.Points;
			ProfilePicUrl = Bot.Pic;
			Hammer = Bot.Hammer;
			UniqueDeviceIdentifier = Bot.DeviceId;
			IsGuest = Bot.IsGuest;
			FacebookID = Bot.FacebookId;
			UserEmail = Bot.Email;
			DeviceType = Bot.DeviceType;
			CreateDate = Bot.CreateDate;
			PlayerId = Bot.PlayerId;
		}

		//Fill the model from the user response.
		public void SaveFromUserResponse (JsonUtils.UserPojo UserPojo)
		{
			UniqueDeviceIdentifier = UserPojo.DeviceId;
			UserID = UserPojo.UserId;
			UserName = UserPojo.Name;
			Score = UserPojo.Points;
			ProfilePicUrl = UserPojo.Pic;
			Hammer = UserPojo.Hammer;
			IsGuest = UserPojo.IsGuest;
			FacebookID = UserPojo.FacebookId;
			UserEmail = UserPojo.Email;
			DeviceType = UserPojo.DeviceType;
			CreateDate = UserPojo.CreateDate;
			DeviceToken = UserPojo.DeviceToken;
			RefferCode = UserPojo.RefferCode;
			RefferalUrl = UserPojo.RefferalUrl;
			// These four are converted with ToString, so the source values need not be strings.
			Level = UserPojo.Level.ToString();
			PlayerId = UserPojo.PlayerId.ToString();
			SessionKey = UserPojo.SessionKey.ToString();
			TableCoin = UserPojo.TableCoin.ToString();
			// The three name fields are replaced only when the response carries them, so earlier
			// values survive a response that leaves them out.
			if (UserPojo.UserName != null) {
				GuestUserName = UserPojo.UserName.ToString();
			}
			if (UserPojo.FirstName != null) {
				FirstName = UserPojo.FirstName.ToString();
			}
			if (UserPojo.LastName != null) {
				lastName = UserPojo.LastName.ToString();
			}
		}

		//Fill the model from the api response dictionary.
		public void SavePlayerFromApi (Dictionary<string, string> Response)
		{
			// All fifteen lookups run before any field is assigned, so a missing key throws
			// KeyNotFoundException and leaves the model unchanged.
			string userId = Response["UserId"];
			string name = Response["Name"];
			string points = Response["Points"];
			string pic = Response["Pic"];
			string hammer = Response["Hammer"];
			string deviceId = Response["DeviceId"];
			string isGuest = Response["IsGuest"];
			string email = Response["Email"];
			string createDate = Response["CreateDate"];
			string deviceType = Response["DeviceType"];
			string level = Response["Level"];
			string facebookId = Response["FacebookId"];
			string playerId = Response["PlayerId"];
			string sessionKey = Response["SessionKey"];
			string tableCoin = Response["TableCoin"];
			// Unlike SaveFromUserResponse, this does not touch DeviceToken, the referral fields or
			// the name fields.
			UserID = userId;
			UserName = name;
			Score = points;
			ProfilePicUrl = pic;
			Hammer = hammer;
			UniqueDeviceIdentifier = deviceId;
			IsGuest = isGuest;
			UserEmail = email;
			FacebookID = facebookId;
			DeviceType = deviceType;
			Level = level;
			CreateDate = createDate;
			PlayerId = playerId;
			SessionKey = sessionKey;
			TableCoin = tableCoin;
		}
	}
}
