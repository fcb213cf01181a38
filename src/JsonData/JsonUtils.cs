/*
 * Turns server JSON into objects in two ways. dictionaryFromJson reads a flat object wrapped in
 * double braces into string pairs by stripping quotes and splitting on commas and colons, with no
 * real JSON grammar. The many [Serializable] classes are plain field containers for
 * UnityEngine.JsonUtility, which fills public fields whose names equal JSON keys; several carry a
 * Method string and some wrap arrays of other records. JsonHelper lets JsonUtility, which only
 * handles an object at the top level, carry arrays by placing them in an Items field.
 */
using System.Collections.Generic;
using System;
using System.Security.Permissions;
using System.Security.Principal;
using System.Text.RegularExpressions;
namespace JsonData
{
	public class JsonUtils
	{
		/// <summary>
		/// Works on raw text: quotes are deleted first, then two characters are cut from each end,
		/// so input must look like {{...}}. A single-brace object loses the first character of its
		/// first key and the last character of its last value. Null input throws
		/// NullReferenceException, and text shorter than four characters after quote removal makes
		/// Remove throw ArgumentOutOfRangeException.
		/// </summary>
		public static Dictionary<string, string>dictionaryFromJson(string jsonString){
			//extract key and value, get rid of " " { } , :
			jsonString=jsonString.Replace("\"",string.Empty);
			jsonString=jsonString.Remove(0,2);//get rid of {{
			jsonString=jsonString.Remove(jsonString.Length-2,2);//get rid of }}
			
			//commas are used as splitter
			string[]mapArray=jsonString.Split(",".ToCharArray());
			// Capacity equals the number of comma fragments, at least one per entry.
			Dictionary<string ,string> jsonDictionary=new Dictionary<string, string>(mapArray.Length);
			// Example: {{"a":"1","b":"x:y, z"}} becomes a:1,b:x:y, z and splits into "a:1",
			// "b:x:y" and " z". The last fragment has no colon, so it is appended to b's fragment,
			// and the colon split then gives b, x and "y, z", which are rejoined into the value
			// "x:y, z".
			for (int i = 0; i < mapArray.Length; i++)
			{
				string valKeyPair=mapArray[i];
				// A fragment without a colon is the rest of a value that held a comma.
				while (i + 1 < mapArray.Length && mapArray[i + 1].IndexOf(':') < 0) valKeyPair += "," + mapArray[++i];
				//quotes and colons are used as splitters
				string[] parts=valKeyPair.Split("\":".ToCharArray());
				// The key is everything before the first colon, so a key that contains a colon
				// would be cut short.
				string key=parts[0].Replace("\"",string.Empty);
				// A fragment with no colon yields a single part, and parts[1] then throws
				// IndexOutOfRangeException; an empty object {{}} does this, because it leaves one
				// empty fragment.
				string val = parts[1].Replace("\"",string.Empty);
				//for facebook url put ":" back in, since we split it above, we need to concate it back.
				if(parts.Length>2)
				{
					// Join with start index 1 and count parts.Length - 1 covers every piece after
					// the key, so b, x, y gives the value x:y.
					val=string.Join(":", parts, 1, parts.Length - 1).Replace("\"",string.Empty);
				}
				//unescape escaped literals
				key = Regex.Unescape(key);
				// A repeated key makes the Add below throw ArgumentException, so each key may
				// appear only once.
				val=Regex.Unescape(val);
				//store to a dictionary
				jsonDictionary.Add(key,val);
			}
			// Every value comes back as text; a JSON true or 5 is returned as the string "true" or
			// "5".
			return jsonDictionary;
		}//convert json to a dictionary
		
		/// <summary>
		/// JsonUtility matches JSON keys to these public field names exactly and case-sensitively,
		/// so renaming a field, even to change its spelling, makes it read and write a different
		/// key; keys with no matching field are ignored.
		/// </summary>
		[Serializable]
		public class GetScorePojo
		{
			/// <summary>
			/// Amounts such as Points are held as strings, so arithmetic on them needs parsing
			/// first.
			/// </summary>
			public string Points;
			
			public string Hammer;
			
			public string Method;
			
			public string UserId;
			
			public string Name;
			
			public string PlayerId;
			
			public string SessionKey;
			
			public string IsActive;
			
			public string IsSessionKey;
			
			public string StatusMessage;
			
			public string SessionError;
			
			public string ValidChal;
			
			public string TableCoin;
		}
		[Serializable]
		public class StartGamePojo
		{
			public string GameId;
			
			public string RoomName;
			
			public string GameName;
			
			public string GameType;
			
			public string ParticipentsIds;
			
			public string UserId;
			
			public string Method;
		}
		
		[Serializable]
		public class BotPojo
		{
			public string UserId;
			
			public string Name;
			
			public string Points;
			
			public string Pic;
			
			public string Method;
			
			public string Hammer;
			
			public string DeviceId;
			
			public string IsGuest;
			
			public string FacebookId;
			
			public string Email;
			
			public string DeviceType;
			
			public string CreateDate;
			
			public string Status;
			
			public string PlayerId;
			
			public string SessionKey;
		}
		[Serializable]
		public class UserPojo
		{
			public string UserId;
			
			public string Name;
			
			public string Points;
			
			public string Pic;
			
			public string Method;
			
			public string Hammer;
			
			public string DeviceId;
			
			public string IsGuest;
			
			public string FacebookId;
			
			public string Email;
			
			public string DeviceType;
			
			public string CreateDate;
			
			public string DeviceToken;
			
			public string RefferCode;
			
			public string RefferalUrl;
			
			public string PlayerId;
			
			public string SessionKey;
			
			/// <summary>
			/// Level and AlreadyPlaying are typed fields, so JsonUtility reads them as a JSON
			/// number and a boolean; a key absent from the input leaves 0 or false.
			/// </summary>
			public int Level;
			
			public string Difference;
			
			public string TableCoin;
			
			public string UserName;
			
			public string FirstName;
			
			public string LastName;
			
			public string UserNameAlready;
			
			public string UserNameAlreadyMsg;
			
			public bool AlreadyPlaying;
			
			public string LogoutMsg;
		}
		
		/// <summary>
		/// Wraps a List rather than an array; JsonUtility fills List&lt;T&gt; fields from a JSON
		/// array in the same way, here under the key list.
		/// </summary>
		[Serializable]
		public class QuestionList
		{
			public List<GetScorePojo> list;
		}
		
		[Serializable]
		public class PlanPurchagePojo
		{
			public GetBuyPlan[] NormalPlan;
			
			public GetBuyPlan[] VipPlan;
		}
		[Serializable]
		public class GetBuyPlan
		{
			public string PlanId;
			
			public string PlanName;
			
			public string PurType;
			
			public string Coins;
			
			public string Hammer;
			
			public string PlanPrice;
			
			public string Extra;
			
			public string Method;
			
			public string TotalCoins;
			
			public string TotalHammer;
			
			public string StoreKey;
			
			public bool IsActive;
			
			public string CreateDate;
		}
		
		/// <summary>
		/// The array field shares its element type's name, so the JSON key it is read from is
		/// RenraDexTable.
		/// </summary>
		[Serializable]
		public class RenraDexTableList
		{
			public RenraDexTable[] RenraDexTable;
		
		}
		
		[Serializable]
		public class RenraDexTable
		{
			public string Id;
			
			public string GameTable;
			
			public string GameType;
			
			public string TableName;
			
			public string InitialBet;
			
			public string PlayerLevel;
			
			public string MaxBet;
			
			public string MaxPot;
			
			public string MaxPlayer;
			
			public string OccupentPlayer;
			
			public string IsRunning;
			
			public string Method;
		}
		[Serializable]
		public class UserLogoutModel
		{
			
			public string UserId;
			
			public bool Status;
			
			public string Message;
			
			public string Method;
		}
		
		[Serializable]
		public class CreatePrivateTable
		{
			public string Exists;
			
			public string TableNo;
			
			public string TableName;
			
			public string UserId;
			
			public string Method;
		}
		
		[Serializable]
		public class RefrralCodeData
		{
			public string TotalHammer;
			
			public string TotalCoins;
			
			public string Status;
			
			public string OfferCoins;
			
			public string OfferHammer;
			
			public string Method;
			
			public string UserId;
		}
		
		[Serializable]
		public class InboxData
		{
			public string Id;
			
			public string UserId;
			
			public string Msg;
			
			public string IsType;
			
			public string Method;
		}
		[Serializable]
		public class InviteData
		{
			public string RefferCode;
			
			public string InvitorHammer;
			
			public string InvitorCoins;
			
			public string InviteeHammer;
			
			public string InviteeCoins;
			
			public string Method;
		}
		[Serializable]
		public class BonusData
		{
			public string TotalHammer;
			
			public string TotalCoins;
			
			public string BonusCoins;
			
			public string BonusHammer;
			
			public string Method;
			
			public string UserId;
			
			public string LastRedeemed;
			
			public string CurrentDate;
			
			public string UpComingRedeemOn;
		
		}
		
		[Serializable]
		public class SignUpBenefit
		{
			public string GuestPoint;
			
			public string GuestHammer;
			
			public string FacebookPoint;
			
			public string FacebookHammer;
			
			public string CurrentVersion;
			
			public string MaxCoinLength;
			
			public string Method;
			
			public string MaxCoinMessage;
		}
		[Serializable]
		public class ChattingMessage
		{
			public string Id;
			
			public string Message;
			
			public string Method;
		}
		
		[Serializable]
		public class ChattingMessagemain
		{
			public ChattingMessage[] Items;
		}
		/// <summary>
		/// The BotVariation key fills an array of _BotVariation, which JsonUtility can populate
		/// only because that nested class is itself [Serializable].
		/// </summary>
		[Serializable]
		public class TableInfo
		{
			public string Id;
			
			public string TableType;
			
			public string BootAmount;
			
			public string MaxBlind;
			
			public string MaxChaal;
			
			public string MaxPot;
			
			public string CreateDate;
			
			public string Method;
			
			public _BotVariation[] BotVariation;
		}
		
		/// <summary>
		/// JsonUtility reads and writes the three enum fields as their underlying integer values,
		/// not their names.
		/// </summary>
		[Serializable]
		public class SwitchTableGameInfo
		{
			public string TableId;
			
			public AssemblyCSharp.GameType GameType;
			
			public AssemblyCSharp.RENRADEXChaalType ChaalType;
			
			public AssemblyCSharp.UserType UserType;
			
			public string TableType;
			
			public string RoomName;
			
			public string LobbyName;
			
			public string BootAmount;
			
			public string MaxBlind;
			
			public string MaxChaal;
			
			public string MaxPot;
		}
		
		/// <summary>
		/// Its key is MaxChal, while TableInfo reads MaxChaal, so the two types take differently
		/// named keys.
		/// </summary>
		[Serializable]
		public class _BotVariation
		{
			public string TableId;
			
			public string BootAmount;
			
			public string MaxBlind;
			
			public string MaxChal;
			
			public string MaxPot;
		}
		
		/// <summary>
		/// Uses the same Items key as JsonHelper's wrapper, so the same text can be read as a
		/// TablePotInfo or as a TableInfo array through JsonHelper.FromJson&lt;TableInfo&gt;.
		/// </summary>
		[Serializable]
		public class TablePotInfo
		{
			public TableInfo[] Items;
		}
		
		[Serializable]
		public class UpdateDeviceToken
		{
			public string UserId;
			
			public string DeviceToken;
			
			public string Method;
		}
		
		[Serializable]
		public class CommonBonusPojo
		{
			public string TotalHammer;
			
			public string TotalCoins;
			
			public string BonusCoins;
			
			public string BonusHammer;
		}
		[Serializable]
		public class GiftPojo
		{
			public string OfferId;
			
			public string OfferCoins;
			
			public string OfferHammer;
			
			public string OfferMessage;
			
			public string TotalCoins;
			
			public string TotalHammer;
			
			public string Status;
			
			public string Method;
		}
		
		[Serializable]
		public class RangePojo
		{
			public string StagePlanId;
			
			public string StageName;
			
			public string MinimumRange;
			
			public string MaximumRange;
			
			public string Extra;
			
			public string CoinTransfer;
			
			public string Method;
		}
		
		[Serializable]
		public class AvtarData
		{
			public AvtarPojo[] Items;
		}
		
		[Serializable]
		public class AvtarPojo
		{
			public string Image;
			
			public string Method;
		}
		
		[Serializable]
		public class IAPPojo
		{
			public IAPDataPojo[] Items;
		}
		
		[Serializable]
		public class IAPDataPojo
		{
			public string PlanId;
			
			public string ReceptDetail;
		}
		
		[Serializable]
		public class CommonUserDataPojo
		{
			public SignUpBenefit[] signupbenefit;
			
			public TableInfo[] tablerules;
			
			public ChattingMessage[] chatmessages;
		}
		
		[Serializable]
		public class CommonUserData
		{
			public AvtarPojo[] AvatarImage;
			
			public GetScorePojo[] Score;
			
			public InviteData[] invitedate;
			
			public BonusData[] bonustime;
			
			public GiftPojo[] redeemoffer;
		}
		
		/// <summary>
		/// LastWeekContestMe is a single object while the other contest fields are arrays, so the
		/// JSON must give an object for that key and arrays for the rest.
		/// </summary>
		[Serializable]
		public class LeaderBoard
		{
			public ScoreBoard [] FacebookLeader; 
			
			public ScoreBoard [] GlobalLeader; 
			
			public MecontestLastWeek LastWeekContestMe;
			
			public LastWeeklyContest [] LastWeekContestWinner;
			
			public CurrentWeekContest [] CurrentWeekContest;
			
			public string actionRequest;
		}
		
		[Serializable]
		public class MecontestLastWeek
		{
			public string WinningPosition;
			
			public string WinningCoin;
			
			public string UserId;
			
			public string Name;
			
			public string Pic;
			
			public string Method;
			
			public bool IsOnline;
		}
		
		[Serializable]
		public class ScoreBoard
		{
			public string SNo;
			
			public string Name;
			
			public string Points;
			
			public string Hammer;
			
			public string Level;
			
			public string ProfilePic;
			
			public bool IsOnline;
			}
		
		[Serializable]
		public class LastWeeklyContest
		{
			public string WinningPosition;
			
			public string WinningCoin;
			
			public string UserId;
			
			public string Name;
			
			public string Pic;
			
			public string Method;
			
			public bool IsOnline;
		}
		
		
		[Serializable]
		public class CurrentWeekContest
		{
			public string WinningPosition;
			
			public string WinningCoin;
			
			public string RemainingDays;
			
			public string Method;
			
			public bool IsOnline;
		}
		
		[Serializable]
		public class PlayerStatics
		{
			public string UserId;
			
			public string BestHand;
			
			public string TotalGamePlayed;
			
			public string TotalGameWin;
			
			public string HeigstWinCoin;
			
			public string BiggestWinCoin;
			
			public string Level;
			
			public string Friends;
			
			public string Diamond;
			
			public string Method;
			
			public bool IsBlocked;
			
			public bool IsBuddy;
			
			public bool IsOpponentBlocked;
			
			public string ResponseMessage;
		}
		
		/// <summary>
		/// JsonUtility accepts only an object at the top level, so arrays travel inside Wrapper's
		/// Items field; the wrapper class is private, and only these methods create it.
		/// </summary>
		public static class JsonHelper
		{
			/// <summary>
			/// Expects text shaped like {"Items":[...]}. A bare [...] array is not wrapped here, so
			/// the caller must add the Items object around it before calling.
			/// </summary>
			public static T[] FromJson<T>(string json)
			{
				Wrapper<T> wrapper = UnityEngine.JsonUtility.FromJson<Wrapper<T>>(json);
				return wrapper.Items;
			}
	
			/// <summary>
			/// Example: two records give {"Items":[{...},{...}]}, the same shape FromJson reads
			/// back.
			/// </summary>
			public static string ToJson<T>(T[] array)
			{
				Wrapper<T> wrapper = new Wrapper<T>();
				wrapper.Items = array;
				return UnityEngine.JsonUtility.ToJson(wrapper);
			}
	
			/// <summary>
			/// A prettyPrint value of true adds line breaks and indentation; false gives the
			/// compact form that the one-argument overload produces.
			/// </summary>
			public static string ToJson<T>(T[] array, bool prettyPrint)
			{
				Wrapper<T> wrapper = new Wrapper<T>();
				wrapper.Items = array;
				return UnityEngine.JsonUtility.ToJson(wrapper, prettyPrint);
			}
			
			/// <summary>
			/// Its single field name, Items, fixes the JSON key used by every method above.
			/// </summary>
			[Serializable]
			private class Wrapper<T> {
				public T[] Items;
			}
		}
		
		[Serializable]
		public class AddBuddyResponse_Array
		{
			public List<AddBuddyResponse> data;
			public string Method;
		}
		
		[Serializable]
		public class AddBuddyResponse
		{
			public string Id;
			
			public string UserId;
			
			public string BuddyId;
			
			public bool IsBuddy;
			
			public bool IsBlocked;
			
			public string RequestType;
			
			public string Message;
			
			public string UserName;
			
			public string Pic;
			
			public string Method;
			
			public string TableName;
			
			public string PrivateVariation;
		}
		
		
		[Serializable]
		public class AddBuddyRequest
		{
			public string UserID;
			
			public string BuddyID;
			
			public string Message;
			
			public string RequestType;
			
			public string Action;
			
			public bool IsGameFast;
			
			/// <summary>
			/// These two start as empty strings, so a request built in code has non-null values
			/// here even if they are never set.
			/// </summary>
			public string TableName = string.Empty;
			
			public string PrivateVariation = string.Empty;
		}
		
		[Serializable]
		public class PrivateMsg
		{
			public int Position;
			
			public string UserId;
			
			public string Message;
		}
		
		
		[Serializable]
		public class BuddyList
		{
			public string BuddyID;
			
			public string BuddyImageURL;
			
			public string BuddyName;
			
			public string IsBlock;
			
			public string Score;
			
			public string Level;
			
			public string IsOnline;
		}
		
		[Serializable]
		public class BuddyList_Array
		{
			public List<BuddyList> data;
			public string Method;
		}
		
		[Serializable]
		public class FBFriendList
		{
			public string BuddyID;
			
			public string BuddyImageURL;
			
			public string BuddyName;
			
			public string IsBlock;
			
			public string Score;
			
			public string Level;
			
			public string IsOnline;
		}
		
		[Serializable]
		public class FBFriendList_Array
		{
			public List<FBFriendList> data;
			public string Method;
		}
		
		
		[Serializable]
		public class BuddyCountReq
		{
			public string UserId;
			
			public string Action;
		}
		
		[Serializable]
		public class BuddyCountRespo
		{
			public string Method;
			
			public int RequestCount;
			
			public int BuddyOnline;
		}
		
		[Serializable]
		public class TransferChips_EventModel
		{
			public string FromUserId;
			
			public string ToUserId;
			
			public decimal Coins;
		}
		
		[Serializable]
		public class TransferChips_RPC_POST
		{
			public string FromUserId;
			
			public string ToUserId;
			
			public string CoinGift;
			
			public string Action;
		}
		
		[Serializable]
		public class TransferChips_RPC_GET
		{
			public string ToUserCoin;
			
			public string FromUserCoin;
			
			public string FromUserId;
			
			public string ToUserId;
			
			public string Method;
		}
		
		
		[Serializable]
		public class BuddyGameTableInfo
		{
			/// <summary>
			/// Holds the user id as an int, unlike the string ids used elsewhere in this file.
			/// </summary>
			public int UserId;
			
			public string TableName;
			
			public string BootAmt;
			
			public string MaxBet;
			
			public string PotLimit;
			
			public string MaxPlayer;
			
			public string lobbyName;
			
			public string MethodName;
			
			public string MaxBlind;
			
			public string GameVariation;
			
			public string GameSpeed;
		}
		
		
		[Serializable]
		public class BuddyMessages
		{
			public string fromUserId;
			
			public string toUserId;
			
			public string Message;
			
			public string CreateDate;
			
			public string MethodName;
		}
		
		[Serializable]
		public class BuddyMessagesArray
		{
			public List<BuddyMessages> data;
		}
		
		[Serializable]
		public class BuddyGift
		{
			public string FromUserCoin;
			
			public string ToUserCoin;
			
			public string ToUserId;
			
			public string FromUserId;
			
			public string Method;
		}
		
		[Serializable]
		public class BuddyGift_Array
		{
			/// <summary>
			/// Typed TransferChips_RPC_GET rather than the BuddyGift class above; the two share the
			/// same five field names, so the keys read are the same either way.
			/// </summary>
			public TransferChips_RPC_GET BuddyGift;
		}
		
		
		[Serializable]
		public class FacebookFriend
		{
			
			/// <summary>
			/// Lowercase and underscore field names match these keys exactly, as JsonUtility
			/// requires.
			/// </summary>
			public string id;
			
			public string first_name;
			
			public string last_name;
		}
		
		[Serializable]
		public class FacebookFriendList
		{
			public List<FacebookFriend> data;
		}
		
		
		[Serializable]
		public class GetBuddyDetails
		{
			public string ResponseMessage;
		}
		
		[Serializable]
		public class DealerList
		{
			public string dealerid;
			
			public string dealername;
			
			public string dealercoins;
			
			public string dealeriamge;
			
			public string method;
		}
		
		[Serializable]
		public class DealerData
		{
			public string UserId;
			
			public string DealerUrl;
			
			public string DealerCoins;
		}
		
		[Serializable]
		public class DealerTip
		{
			public string UserId;
			
			public string UserScore;
			
			public string TipAmount;
		}
		
		[Serializable]
		public class PotValueData
		{
			public string Chaal;
			
			public string PotValue;
		}
		
		[Serializable]
		public class ScratchCardList
		{
			public string method;
			
			public  bool CanPlay;
			
			/// <summary>
			/// A plain list of strings, read from a JSON array of strings under the key cards.
			/// </summary>
			public List<string> cards;
		}
		
		[Serializable]
		public class SlotGameCards
		{
			public string method;
			
			/// <summary>
			/// Each card is a CardAttribute whose type and number are both strings, and prizeMoney
			/// is a string too.
			/// </summary>
			public List<CardAttribute> cards;
			
			public string prizeMoney;
		}
		
		[Serializable]
		public class CardAttribute
		{
			public string cardType;
			
			public string cardNumber;
		}
		
		[Serializable]
		public class DailyBonusSLot
		{
			public string method;
			
			public string Status;
		}
		
		public class GiftDataItemList
		{
			/// <summary>
			/// Holds gift categories, each of which carries its own data list of GiftData items.
			/// </summary>
			public List<GiftDataList> list;
		}
		
		[Serializable]
		public class GiftDataList
		{
			public string GiftTypeId;
			
			public string GiftType;
			
			public string Method;
			
			public string GiftTitle;
			
			public List<GiftData> data;
		}
		
		[Serializable]
		public class GiftData
		{
			public string GiftTypeId;
			
			public  string GiftURL;
			
			/// <summary>
			/// GiftAmount is a double, so JsonUtility reads it from a JSON number.
			/// </summary>
			public  double GiftAmount;
			
			public string GiftID;
		}
		
		[Serializable]
		public class SendGiftItem
		{
			public string SenderId;
			public List<string> recieverId;
			public string GiftId;
			public string Url;
		}
		
		[Serializable]
		public class SendDetails
		{			
			/// <summary>
			/// Unlike SendGiftItem's recieverId list, the receivers here are held in one string.
			/// </summary>
			public string recivers;
			
			public string GiftId;
			
			public string Url;
		}
		
		
		
	}
}
