// Stand-in for FBUtil, the helper that came with the sign-in SDK's sample: it parses the graph's JSON with
// the framework's System.Text.Json into the Dictionary and List shapes the friends page casts to, and
// loads profile pictures through WWW (no network here: a blank texture).
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public static class FBUtil
{
	public delegate void TextureCallback(Texture texture);

	public static List<object> DeserializeScores(string response)
	{
		Dictionary<string, object> answer = (Dictionary<string, object>)Parse(response);
		return (List<object>)answer["data"];
	}

	public static Dictionary<string, string> DeserializeJSONProfile(string response)
	{
		Dictionary<string, string> profile = new Dictionary<string, string>();
		foreach(KeyValuePair<string, object> field in (Dictionary<string, object>)Parse(response))
		{
			if(field.Value is string || field.Value is long || field.Value is double) profile[field.Key] = field.Value.ToString();
		}
		return profile;
	}

	public static List<object> DeserializeJSONFriends(string response)
	{
		Dictionary<string, object> answer = (Dictionary<string, object>)Parse(response);
		object friends;
		if(!answer.TryGetValue("friends", out friends)) return new List<object>();
		return (List<object>)((Dictionary<string, object>)friends)["data"];
	}

	public static string GetPictureURL(string facebookID, int? width = null, int? height = null, string type = null)
	{
		string url = "https://graph.facebook.com/" + facebookID + "/picture";
		List<string> args = new List<string>();
		if(width != null) args.Add("width=" + width);
		if(height != null) args.Add("height=" + height);
		if(type != null) args.Add("type=" + type);
		return args.Count == 0 ? url : url + "?" + string.Join("&", args);
	}

	public static IEnumerator GetPictureTexture(string facebookID, int? width, int? height, string type, bool square, TextureCallback callback)
	{
		WWW www = new WWW(GetPictureURL(facebookID, width, height, type));
		yield return www;
		callback(www.texture);
	}

	static object Parse(string json)
	{
		using(JsonDocument doc = JsonDocument.Parse(json))
		{
			return Convert(doc.RootElement);
		}
	}

	static object Convert(JsonElement e)
	{
		switch(e.ValueKind)
		{
		case JsonValueKind.Object:
			Dictionary<string, object> dict = new Dictionary<string, object>();
			foreach(JsonProperty p in e.EnumerateObject()) dict[p.Name] = Convert(p.Value);
			return dict;
		case JsonValueKind.Array:
			List<object> list = new List<object>();
			foreach(JsonElement item in e.EnumerateArray()) list.Add(Convert(item));
			return list;
		case JsonValueKind.String:
			return e.GetString();
		case JsonValueKind.Number:
			long l;
			return e.TryGetInt64(out l) ? (object)l : e.GetDouble();
		case JsonValueKind.True:
			return true;
		case JsonValueKind.False:
			return false;
		default:
			return null;
		}
	}
}
