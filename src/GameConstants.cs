/*
 * Gathers shared card-game constants: card ranks and suits, event and state codes, coin amounts
 * and hashtable key names, plus a few static fields whose values persist while the app runs. Apart
 * from the empty Start and Update, every member is const or static, so callers read them through
 * the type and never need the component instance. gameTypeString turns a numeric game type into a
 * name string.
 */
using UnityEngine; 
using JsonData;
using AssemblyCSharp;


public class GameConstants : MonoBehaviour
{	
	//Card Constants
	public const string CARD_VALUE_SPLITTER_DASH = "_"; 
	public const string CARD_VALUE_SPLITTER_COMMA = ","; 
	/// <summary>
	/// Ranks run from 2 to 14, so the ace sits numerically above the king (14 &gt; 13) and plain
	/// integer comparison orders cards ace-high.
	/// </summary>
	public const int CARD_2 = 2;
	public const int CARD_3 = 3;
	public const int CARD_4 = 4;
	public const int CARD_5 = 5;
	public const int CARD_6 = 6;
	public const int CARD_7 = 7;
	public const int CARD_8 = 8;
	public const int CARD_9 = 9;
	public const int CARD_10 = 10;
	public const int CARD_J = 11;
	public const int CARD_Q = 12;
	public const int CARD_K = 13;
	public const int CARD_A = 14;
	
	/// <summary>
	/// Suit codes 0 to 3 follow the alphabetical order of the suit names.
	/// </summary>
	public const int CARD_TYPE_CLUBS = 0;
	public const int CARD_TYPE_DIAMONDS = 1;
	public const int CARD_TYPE_HEARTS = 2;
	public const int CARD_TYPE_SPADES = 3;
	
	//event constant
	public const int EVENT_START_MATCHING_PLAYERS = 1;
	public const int EVENT_SET_GAME_PLAYERS = 2;
	public const int EVENT_START_GAME_PLAY = 3;
	public const int EVENT_PLAYER_JOINED_GAME = 4;
	public const int EVENT_PLAYER_LEFT_GAME = 5;
	public const int EVENT_SHUFFLE_CARD_IN_GAME = 6;
	public const int EVENT_PLAYER_PACK = 7;
	public const int EVENT_PLAYER_TURN = 8;
	
	//player constant
	public const int PLAYER_STATE_IN_ACTIVE = 0;
	public const int PLAYER_STATE_ACTIVE = 1;
	public const byte GAME_MAX_PLAYER = 5;
	
	
	//game state constants
	public const byte GAME_STATE_MATCHING_PLAYER = 0; 
	public const byte GAME_STATE_SET_PLAYERS = 1; 
	public const byte GAME_STATE_RUNNING = 2; 
	public const byte GAME_STATE_SHUFFLE_CARD = 3; 
	public const byte GAME_MATCHING_TIME_OUT = 7; 
	
	public const int ERROR_CODE_MATCH_NOT_FOUND = 32760;
	
	//main activity loading result
	public const int RESULT_SERVER_CONNECTION = 1;
	public const int RESULT_CREATE_PROFILE_API = 2;
	public const int RESULT_JOINED_ROOM = 3;
	
	//amount constants
	public const long ONE_LAC = 100000L;
	public const long TEN_LAC = 1000000L;
	public const long FIFTY_LAC = 5000000L;
	public const long ONE_CRORE = 10000000L;
	public const long FIVE_CRORE = 50000000L;
	public const long FIFTY_CRORE = 500000000L;
	public const long FIVE_HUNDRED_CRORE = 5000000000L;
	public const long FIFTEEN_HUNDRED_CRORE = 15000000000L;
	public const long FIVE_THOUSAND_CRORE = 50000000000L;
	public const long TEN_THOUSAND_CRORE = 100000000000L;
	/// <summary>
	/// Same value as FIVE_THOUSAND_CRORE, 50,000,000,000.
	/// </summary>
	public const long BOT_ALLOW_SCORE = 50000000000L;
	
	
	//hashtable constants
	public const string KEY_PLAYER_CARD = "PlayerCard";
	public const string KEY_DEALER = "GameDealer";
	public const string KEY_GAME_STATE = "GameState";
	public const string KEY_PLAYER_STATE = "PlayerState";
	public const string KEY_UserId = "UserId";
	public const string KEY_Name = "Name";
	public const string KEY_Points = "Points";
	public const string KEY_Pic = "Pic";
	public const string KEY_Hammer = "Hammer";
	public const string KEY_DeviceId = "DeviceId";
	public const string KEY_IsGuest = "IsGuest";
	public const string KEY_Email = "Email";
	public const string KEY_CreateDate = "CreateDate";
	public const string KEY_DeviceType = "DeviceType";
	public const string KEY_Level = "Level";
	public const string KEY_FacebookId = "FacebookId";
	public const string KEY_FacebookToken = "FacebookToken";
	public const string KEY_IsSound = "IsSound";
	public const string KEY_IsVibrate = "IsVibrate";
	public const string KEY_BUDDY_TABLE_INFO = "buddytableinfo";
	
	//LeaderBoard constants
	public const int LEADERBOARD_FRIENDLIST = 1;
	public const int LEADERBOARD_WEEKLY = 2;
	/// <summary>
	/// Static and mutable, so the value lasts for the whole process and every reader shares it;
	/// nothing in this class resets it.
	/// </summary>
	public static bool IsLoginWithFacebook =false;
	//leaderboard constants end

   public static string gameTypeString (int gameType){

	   // Maps 0 to "teenpatti" and 1 to "cutpatti". Any other number, negatives included, fails
	   // both tests and returns null, so callers must handle a null name.
	   string gamestring=null;
	   
	   if (gameType == 0) {
		   gamestring = "teenpatti";
	   } else if(gameType == 1){
		  gamestring = "cutpatti";
	   }

	   return gamestring;
   }
	
	private void Start ()
	{
		
	}
	
	private void Update ()
	{
		
	}

	/// <summary>
	/// Starts at 0, which matches neither LEADERBOARD_FRIENDLIST (1) nor LEADERBOARD_WEEKLY (2), so
	/// until assigned it equals neither list type.
	/// </summary>
	public static int LEADERBOARD_TYPE = 0;
}
