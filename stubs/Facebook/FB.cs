// Stand-in for the Facebook SDK for Unity (FB, FBResult): prints each call; login succeeds locally unless FB.cancelLogin is set; nothing is sent anywhere.
using System;
using UnityEngine;

public delegate void InitDelegate();

public delegate void HideUnityDelegate(bool isGameShown);

public delegate void FacebookDelegate(FBResult result);

public enum HttpMethod
{
	GET,
	POST,
	DELETE
}

public class FBResult
{
	public string Error;
	public string Text;
	public Texture2D Texture;

	public FBResult(string text, string error)
	{
		Text = text;
		Error = error;
	}
}

public static class FB
{
	/// <summary>
	/// Set by a test or the player: the next logins are cancelled by the user.
	/// </summary>
	public static bool cancelLogin = false;

	private static bool isLoggedIn = false;

	public static bool IsLoggedIn
	{
		get
		{
			return isLoggedIn;
		}
	}

	public static void Init(InitDelegate onInit, HideUnityDelegate onHide, string authResponse)
	{
		UnityEngine.Engine.Print("[Facebook] Init authResponse=" + (authResponse == null ? "null" : authResponse));
		if (onInit != null)
		{
			onInit();
		}
	}

	public static void Login(string scope, FacebookDelegate callback)
	{
		FBResult result;
		if (cancelLogin)
		{
			UnityEngine.Engine.Print("[Facebook] Login scope=" + scope + ": cancelled");
			result = new FBResult(null, "cancelled");
		}
		else
		{
			isLoggedIn = true;
			UnityEngine.Engine.Print("[Facebook] Login scope=" + scope + ": logged in");
			result = new FBResult("logged in with scope " + scope, null);
		}
		if (callback != null)
		{
			callback(result);
		}
	}

	public static void Logout()
	{
		isLoggedIn = false;
		UnityEngine.Engine.Print("[Facebook] Logout");
	}

	public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture)
	{
		UnityEngine.Engine.Print("[Facebook] Feed toId=" + toId + " link=" + link + " linkName=" + linkName + " linkCaption=" + linkCaption + " linkDescription=" + linkDescription + " picture=" + picture);
	}

	/// <summary>
	/// Posts nothing: answers with what would have been posted, or an error when there is no form.
	/// </summary>
	public static void API(string query, HttpMethod method, FacebookDelegate callback, WWWForm form)
	{
		FBResult result;
		if (form == null)
		{
			UnityEngine.Engine.Print("[Facebook] API " + method + " " + query + ": no form");
			result = new FBResult(null, "no form to post to " + query);
		}
		else
		{
			byte[] data = form.data;
			int length = data == null ? 0 : data.Length;
			UnityEngine.Engine.Print("[Facebook] API " + method + " " + query + ": " + length + " form bytes");
			result = new FBResult(method + " " + query + ": " + length + " form bytes", null);
		}
		if (callback != null)
		{
			callback(result);
		}
	}
}
