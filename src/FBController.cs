/*
 * Runs Facebook login and collects the user's profile and friend list. init starts the SDK, or
 * reactivates the app if the SDK is already running. StartFacebookLogin stores a success and a
 * failure callback and requests read permissions. After login, the /me request fills userData, and
 * its handler then starts the friends request. That handler joins the friend ids into one
 * comma-separated string and passes it, with the profile fields, to the success callback. Both
 * callbacks live in fields, so a second login replaces the first caller's handlers.
 */
using Facebook.MiniJSON;
using UnityEngine;
using Facebook.Unity;
using System.Collections.Generic;
using System;
using System.Collections;
public class FBController{

	/// <summary>
	/// Set by StartFacebookLogin and read by the Graph callbacks; while null, nobody is told of the
	/// result.
	/// </summary>
	FacebookFailureDelegate FBFailureDelegate = null;
	FacebookSuccessDelegate FBSuccessDelegate = null;
	string MyFBFriendsIds;
	/// <summary>
	/// Profile fields from the /me request. They are kept between FBAPICallback and
	/// GetFbUserFriendsData so the success callback can send them together with the friend ids.
	/// </summary>
	Dictionary<string, string> userData = new Dictionary<string, string>();

	#region Event for pass info from fb to Launcher.cs
	public delegate void FacebookSuccessDelegate(string FacebookID, string Username, string Email, string ProfilePic, string FacebookFriendsIds);
	public delegate void FacebookFailureDelegate();
	#endregion


	public void init()
	{
		if (!FB.IsInitialized) {
			// Initialize the Facebook SDK
			FB.Init(this.InitCallback, this.OnHideUnity);
		}
		else {
			// Already initialized, signal an app activation App Event
			FB.ActivateApp();
		}

	}
	/// <summary>
	/// Runs when FB.Init finishes. On success it sets web share dialogs; on failure only a log line
	/// is written.
	/// </summary>
	void InitCallback()
	{
		    if (FB.IsInitialized) {
			FB.ActivateApp();
			FB.Mobile.ShareDialogMode = ShareDialogMode.WEB;
		} else {
			Debug.Log("Failed to Initialize the Facebook SDK");
		}
	}

	/// <summary>
	/// The SDK calls this when its own UI covers or uncovers the game. A timeScale of 0 stops
	/// time-scaled updates until it is set back to 1.
	/// </summary>
	void OnHideUnity(bool isGameShown) {
		if (!isGameShown) {
			// Pause the game - we will need to hide
			Time.timeScale = 0;
		} else {
			// Resume the game - we're getting focus again
			Time.timeScale = 1;
		}
	}
	/// <summary>
	/// Only FB.IsLoggedIn decides the branch. On the other branch the login ends with a log line.
	/// </summary>
	void AuthCallback (ILoginResult result) {
		if (FB.IsLoggedIn) 
		{
			FB.API ("/me?fields=id,first_name,last_name,email", HttpMethod.GET, FBAPICallback);
		} 
		else 
		{
			Debug.Log("User cancelled login ::" + result.Error);
		}
	}

	void FindFriends (IDictionary data)
	{
		FB.API ("/me/friends?fields=id,name", HttpMethod.GET, FBAPICallbackFrands);
	}

	void FBAPICallbackFrands(IGraphResult result)
	{
		if (!String.IsNullOrEmpty(result.Error))
		{
			if (FBFailureDelegate != null) {
				FBFailureDelegate ();			
			}
		}
		else
		{
			Debug.Log("I have: " + result.ToString());
			List<object> fbID = result.ResultDictionary["data"] as List<object>;
			List<string> getFriendsID = new List<string>();
			for (int i = 0; i < fbID.Count; i++) 
			{
				String IDs = getDataValueForKey((Dictionary<string,object>)fbID [i], "id");
				getFriendsID.Add (IDs);
			}

			if (FBSuccessDelegate != null) {	
			}
		}
	}




	/// <summary>
	/// The picture address is built from the id and stays empty without one. The full name joins
	/// first and last name with a space, so a missing last name leaves a trailing space. The
	/// success callback is not called here; it waits for the friends request.
	/// </summary>
	void FBAPICallback(IGraphResult result)
	{
		if (!String.IsNullOrEmpty(result.Error))
		{
			if (FBFailureDelegate != null) {
				FBFailureDelegate ();
			}
		}
		else
		{
			string ID = Utilities.GetValueOrDefault<string>(result.ResultDictionary, "id", false);
			string FirstName = Utilities.GetValueOrDefault<string>(result.ResultDictionary, "first_name", false);
			string LastName = Utilities.GetValueOrDefault<string>(result.ResultDictionary, "last_name", false);
			string Email = Utilities.GetValueOrDefault<string>(result.ResultDictionary, "email", false);
			string ProfilePic = string.Empty;
			if (!string.IsNullOrEmpty(ID))
			{
				ProfilePic = "https://graph.facebook.com/"+ID+"/picture?type=large&return_ssl_resources=1";
			}


			userData["User_ID"] = ID;
			userData["User_FullName"] = FirstName + " " + LastName;
			userData["User_Email"] = Email;
			userData["User_Pic"] = ProfilePic;
			 FbUserFriendsDataRequest ();
		}
	}
	private void FacebookLogin()
	{
		var permissions = new List<string>() { "public_profile", "email", "user_friends" };
		FB.LogInWithReadPermissions(permissions, this.AuthCallback);
	}

	public void StartFacebookLogin(FacebookSuccessDelegate SuccessDelegate,FacebookFailureDelegate FailureDelegate)
	{	
		FBSuccessDelegate = SuccessDelegate;
		FBFailureDelegate = FailureDelegate;
		this.FacebookLogin();
	}

	public void Facebooklogout()
	{
		FB.LogOut();
	}
	/// <summary>
	/// Returns the value cast to string, or an empty string when the key is absent. A value that is
	/// not a string makes the cast throw.
	/// </summary>
	string getDataValueForKey(Dictionary<string, object> dict, string key) {
		object value = null;
		if (dict.TryGetValue(key, out value)) {
			return (string)value;
		} else {
			return string.Empty;
		}
	}
	void FbUserFriendsDataRequest()
	{
		FB.API("/me/friends?limit=5000,fields=id,name", HttpMethod.GET, GetFbUserFriendsData);
	}
	/// <summary>
	/// The success callback runs whether or not this request failed. On failure, MyFBFriendsIds
	/// keeps its previous value, which is null on the first login.
	/// </summary>
	void GetFbUserFriendsData(IResult result) {


		if (result.Error == null) {
			MyFBFriendsIds = string.Empty;
			Dictionary<string, object> dictResponce = Json.Deserialize(result.RawResult) as Dictionary<string, object>;   
			List<System.Object> friendList = (List<System.Object>)dictResponce["data"];
			Debug.Log ("GOT FB Friends:::::::::::::::::::::::::::::::");
			// Each id is appended with a trailing comma. For ids 11 and 22 this builds "11,22,",
			// which becomes "11,22" after the trim.
			foreach (var obj in friendList) {
				Dictionary<string, object> singleFriend = obj as Dictionary<string, object>;
				Debug.Log ("ID is :: " +singleFriend ["id"]);
				MyFBFriendsIds = MyFBFriendsIds+ Convert.ToString(singleFriend["id"])+",";
			}
			MyFBFriendsIds = MyFBFriendsIds.TrimEnd(','); // the last id's comma


		} else {

			Debug.Log("Not Found Fb Friends:::::::::::::::::::::::::::::::");

		}

		if (FBSuccessDelegate != null) {	
			FBSuccessDelegate (userData ["User_ID"], userData ["User_FullName"], userData ["User_Email"], userData ["User_Pic"], MyFBFriendsIds);			
		}
	}


	#region Facebook Invites Link panel 
	/// <summary>
	/// Only Android and iOS send an invite; on any other platform this does nothing.
	/// </summary>
	public void facebookInviteOnClick()
	{
		if (Application.platform == RuntimePlatform.Android) {
			Uri appLinkUrl = new Uri("https://play.google.com/store/apps/details?id=com.example.cardgame&hl=en");
			Uri previewImageUrl = new Uri("https://cdn.cardgame.example/preview.png");
			FB.Mobile.AppInvite(appLinkUrl, previewImageUrl, AppInviteCallback);
		}else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			Uri appLinkUrl = new Uri("https://play.google.com/store/apps/details?id=com.example.cardgame&hl=en");
			Uri previewImageUrl = new Uri("https://cdn.cardgame.example/preview.png");
			FB.Mobile.AppInvite(appLinkUrl, previewImageUrl, AppInviteCallback);
		}
	}



	private void AppInviteCallback(IAppInviteResult result)
	{
		Debug.Log("Result of invite " + result.RawResult);
	}
	#endregion
}
