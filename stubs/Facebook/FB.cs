// Stand-in for the Facebook SDK 7.x (Facebook.Unity): Init succeeds; login succeeds only when FacebookSettings.User (env FB_USER) names a user, else it is cancelled; Graph calls and app invites answer from files in the game-server stand-in's folder (facebook/).
using System;
using System.Collections.Generic;
using System.IO;
using Facebook.MiniJSON;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum HttpMethod { GET }

	public enum ShareDialogMode { WEB }

	public static class FacebookSettings
	{
		// The signed-in user as "id|name|email" (env FB_USER); null or empty: every login is cancelled.
		public static string User = Environment.GetEnvironmentVariable("FB_USER");
	}

	// The signed-in session: CurrentAccessToken is null while logged out.
	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; set; }
	}

	public interface IResult
	{
		string Error { get; }
		IDictionary<string, object> ResultDictionary { get; }
		string RawResult { get; }
	}

	public interface ILoginResult : IResult
	{
	}

	public interface IGraphResult : IResult
	{
	}

	public interface IAppInviteResult : IResult
	{
	}

	class Result : ILoginResult, IGraphResult, IAppInviteResult
	{
		public string Error { get; set; }
		public IDictionary<string, object> ResultDictionary { get; set; }
		public string RawResult { get; set; }

		public Result(string raw)
		{
			RawResult = raw;
			ResultDictionary = raw == null ? null : Json.Deserialize(raw) as Dictionary<string, object>;
		}
	}

	public static class Utilities
	{
		// Callers pass logWarning false: a missing value gives default(T) without a warning.
		public static T GetValueOrDefault<T>(IDictionary<string, object> dictionary, string key, bool logWarning)
		{
			object value;
			if (dictionary != null && dictionary.TryGetValue(key, out value) && value is T)
			{
				return (T)value;
			}
			return default(T);
		}
	}

	public static class FB
	{
		public static bool IsInitialized { get; private set; }

		public static bool IsLoggedIn
		{
			get { return AccessToken.CurrentAccessToken != null; }
		}

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
		{
			IsInitialized = true;
			onInitComplete();
		}

		public static void ActivateApp()
		{
			Debug.Log("Facebook: app activated");
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			if (string.IsNullOrEmpty(FacebookSettings.User))
			{
				Debug.Log("Facebook: login cancelled (no FB_USER)");
			}
			else
			{
				AccessToken.CurrentAccessToken = new AccessToken();
				Debug.Log("Facebook: logged in as " + FacebookSettings.User);
			}
			callback(new Result(null));
		}

		public static void LogOut()
		{
			AccessToken.CurrentAccessToken = null;
			Debug.Log("Facebook: logged out");
		}

		// Graph request "/me/friends?fields=..." answers with the file facebook/me_friends.json in the server folder,
		// filling {id}, {name}, {first_name}, {last_name} and {email} from the signed-in user; no file or no login: an error.
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
		{
			Result result = IsLoggedIn ? Answer(query.Split('?')[0].Trim('/').Replace('/', '_')) : new Result(null) { Error = "Facebook: not logged in" };
			Debug.Log("Facebook: Graph " + method + " " + query + " -> " + (result.Error ?? result.RawResult));
			callback(result);
		}

		// The answer in facebook/<name>.json, filled from the signed-in user; no file: an error.
		static Result Answer(string name)
		{
			string file = Path.Combine(ServerStandIn.GameServer.DataFolder, "facebook", name + ".json");
			if (!File.Exists(file))
			{
				return new Result(null) { Error = "Facebook: no answer for " + name + " (" + file + ")" };
			}
			string[] user = (FacebookSettings.User ?? "").Split('|');
			string userName = user.Length > 1 ? user[1] : "";
			int space = userName.IndexOf(' ');
			string json = File.ReadAllText(file)
				.Replace("{id}", Escape(user[0]))
				.Replace("{name}", Escape(userName))
				.Replace("{first_name}", Escape(space < 0 ? userName : userName.Substring(0, space)))
				.Replace("{last_name}", Escape(space < 0 ? "" : userName.Substring(space + 1)))
				.Replace("{email}", Escape(user.Length > 2 ? user[2] : ""));
			return new Result(json);
		}

		static string Escape(string value)
		{
			string quoted = Newtonsoft.Json.JsonConvert.ToString(value);
			return quoted.Substring(1, quoted.Length - 2);
		}

		public static class Mobile
		{
			public static ShareDialogMode ShareDialogMode { get; set; }

			// The invite dialog's result is the file facebook/appinvite.json in the server folder (its raw result).
			public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl, FacebookDelegate<IAppInviteResult> callback)
			{
				Debug.Log("Facebook: app invite " + appLinkUrl + " preview " + previewImageUrl);
				callback(Answer("appinvite"));
			}
		}
	}
}
