// Stand-in for the sign-in SDK. There is no sign-in server here: one local user (its id and first name
// are settings below) signs in for the program's run, and a small graph in memory answers the calls the
// friends page makes, in the graph's JSON shape.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Facebook
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate(FBResult result);

	public enum HttpMethod { GET, POST, DELETE }

	/// <summary>An answer; an error has no text.</summary>
	public class FBResult
	{
		public readonly string Text;
		public FBResult(string text) { Text = text; }
	}

	public static class FbDebug
	{
		public static void Log(string msg) { Debug.Log(msg); }
	}

	public static class FB
	{
		public static string userId = "1001";
		public static string userFirstName = "Sam";

		static bool signedIn;
		static readonly Dictionary<string, int> scores = new Dictionary<string, int>();

		public static bool IsLoggedIn { get { return signedIn; } }
		public static string UserId { get { return signedIn ? userId : ""; } }

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
		{
			onInitComplete();
		}

		public static void Login(string scope, FacebookDelegate callback)
		{
			signedIn = true;
			callback(Auth());
		}

		/// <summary>Answers only while a sign-in is valid.</summary>
		public static void GetAuthResponse(FacebookDelegate callback)
		{
			if(signedIn) callback(Auth());
		}

		static FBResult Auth()
		{
			return new FBResult(JsonSerializer.Serialize(new Dictionary<string, object> { { "is_logged_in", true }, { "user_id", userId } }));
		}

		/// <summary>POST /me/scores, GET /me and GET /app/scores; anything else, or nobody signed in, is an error.</summary>
		public static void API(string query, HttpMethod method, FacebookDelegate callback, Dictionary<string, string> formData = null)
		{
			string path = query.Split('?')[0];
			string text = null;
			if(signedIn && method == HttpMethod.POST && path == "/me/scores")
			{
				scores[userId] = int.Parse(formData["score"]);
				text = "true";
			}
			else if(signedIn && method == HttpMethod.GET && path == "/me")
			{
				text = JsonSerializer.Serialize(new Dictionary<string, object> { { "id", userId }, { "first_name", userFirstName }, { "friends", new { data = new object[0] } } });
			}
			else if(signedIn && method == HttpMethod.GET && path == "/app/scores")
			{
				var rows = scores.OrderByDescending(s => s.Value).Take(9).Select(s => new { score = s.Value, user = new { id = s.Key, name = userFirstName } });
				text = JsonSerializer.Serialize(new { data = rows });
			}
			if(callback != null) callback(new FBResult(text));
		}
	}
}
