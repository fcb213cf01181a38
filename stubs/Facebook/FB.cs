// Stand-in for the Facebook SDK 7.x (Facebook.Unity): Init succeeds; login succeeds only when FacebookSettings.User (env FB_USER) names a user, else it is cancelled; Graph calls answer from files in the game-server stand-in's folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Facebook.MiniJSON;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum HttpMethod { GET, POST, DELETE }

	public enum ShareDialogMode { AUTOMATIC, NATIVE, WEB, FEED }

	public static class FacebookSettings
	{
		// The signed-in user as "id|name|email" (env FB_USER); null or empty: every login is cancelled.
		public static string User = Environment.GetEnvironmentVariable("FB_USER");
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; set; }
		public string TokenString { get; private set; }
		public string UserId { get; private set; }
		public IEnumerable<string> Permissions { get; private set; }

		public AccessToken(string tokenString, string userId, IEnumerable<string> permissions)
		{
			TokenString = tokenString;
			UserId = userId;
			Permissions = permissions;
		}
	}

	public interface IResult
	{
		string Error { get; }
		IDictionary<string, object> ResultDictionary { get; }
		string RawResult { get; }
		bool Cancelled { get; }
	}

	public interface ILoginResult : IResult
	{
		AccessToken AccessToken { get; }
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
		public bool Cancelled { get; set; }
		public AccessToken AccessToken { get; set; }

		public Result(string raw)
		{
			RawResult = raw;
			ResultDictionary = raw == null ? null : Json.Deserialize(raw) as Dictionary<string, object>;
		}

		public override string ToString()
		{
			return string.Format("Error: {0}, Cancelled: {1}, RawResult: {2}", Error, Cancelled, RawResult);
		}
	}

	public static class Utilities
	{
		public static T GetValueOrDefault<T>(IDictionary<string, object> dictionary, string key, bool logWarning = true)
		{
			object value;
			if (dictionary != null && dictionary.TryGetValue(key, out value) && value is T)
			{
				return (T)value;
			}
			if (logWarning)
			{
				Debug.Log("Facebook: no " + typeof(T).Name + " value for key " + key);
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

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
		{
			IsInitialized = true;
			if (onInitComplete != null) onInitComplete();
		}

		public static void ActivateApp()
		{
			Debug.Log("Facebook: app activated");
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			string[] user = string.IsNullOrEmpty(FacebookSettings.User) ? null : FacebookSettings.User.Split('|');
			Result result;
			if (user == null)
			{
				Debug.Log("Facebook: login cancelled (no FB_USER)");
				result = new Result("{\"cancelled\":true}") { Cancelled = true };
			}
			else
			{
				AccessToken.CurrentAccessToken = new AccessToken("stand-in-token-" + user[0], user[0], permissions.ToList());
				Debug.Log("Facebook: logged in as " + FacebookSettings.User);
				result = new Result("{\"user_id\":\"" + user[0] + "\",\"access_token\":\"" + AccessToken.CurrentAccessToken.TokenString + "\"}") { AccessToken = AccessToken.CurrentAccessToken };
			}
			if (callback != null) callback(result);
		}

		public static void LogOut()
		{
			AccessToken.CurrentAccessToken = null;
			Debug.Log("Facebook: logged out");
		}

		// Graph request "/me/friends?fields=..." answers with the file facebook/me_friends.json in the server folder,
		// filling {id}, {name}, {first_name}, {last_name} and {email} from the signed-in user; no file or no login: an error.
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, IDictionary<string, string> formData = null)
		{
			string path = query.Split('?')[0].Trim('/').Replace('/', '_');
			string file = Path.Combine(GraphFolder(), path + ".json");
			Result result;
			if (!IsLoggedIn)
			{
				result = new Result(null) { Error = "Facebook: not logged in" };
			}
			else if (!File.Exists(file))
			{
				result = new Result(null) { Error = "Facebook: no Graph answer for " + query + " (" + file + ")" };
			}
			else
			{
				string[] user = (FacebookSettings.User ?? "").Split('|');
				string name = user.Length > 1 ? user[1] : "";
				int space = name.IndexOf(' ');
				string json = File.ReadAllText(file)
					.Replace("{id}", Escape(user[0]))
					.Replace("{name}", Escape(name))
					.Replace("{first_name}", Escape(space < 0 ? name : name.Substring(0, space)))
					.Replace("{last_name}", Escape(space < 0 ? "" : name.Substring(space + 1)))
					.Replace("{email}", Escape(user.Length > 2 ? user[2] : ""));
				result = new Result(json);
			}
			Debug.Log("Facebook: Graph " + method + " " + query + " -> " + (result.Error ?? result.RawResult));
			if (callback != null) callback(result);
		}

		static string Escape(string value)
		{
			string quoted = Newtonsoft.Json.JsonConvert.ToString(value);
			return quoted.Substring(1, quoted.Length - 2);
		}

		static string GraphFolder()
		{
			return Path.Combine(ServerStandIn.GameServer.DataFolder, "facebook");
		}

		public static class Mobile
		{
			public static ShareDialogMode ShareDialogMode { get; set; }

			public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl = null, FacebookDelegate<IAppInviteResult> callback = null)
			{
				Debug.Log("Facebook: app invite " + appLinkUrl + " preview " + previewImageUrl);
				if (callback != null) callback(new Result("{\"didComplete\":true}"));
			}
		}
	}
}
