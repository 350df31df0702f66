// Stand-in for the Flurry Analytics Android plugin (FlurryAndroid): prints each call and keeps the logged events so a test can read what was sent.
using System;
using System.Collections.Generic;

public static class FlurryAndroid
{
	public class LoggedEvent
	{
		public string name;
		public List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();
		public bool timed;
		public bool ended;

		public override string ToString()
		{
			string text = name;
			foreach (KeyValuePair<string, string> parameter in parameters)
			{
				text += " " + parameter.Key + "=" + parameter.Value;
			}
			return text;
		}
	}

	/// <summary>
	/// Every logEvent and endTimedEvent, in order.
	/// </summary>
	public static List<LoggedEvent> loggedEvents = new List<LoggedEvent>();

	public static void onStartSession(string apiKey, bool sessionOption1, bool sessionOption2)
	{
		UnityEngine.Engine.Print("[Flurry] onStartSession apiKey=" + apiKey + " " + sessionOption1 + " " + sessionOption2);
	}

	public static void setLogEnabled(bool enable)
	{
		UnityEngine.Engine.Print("[Flurry] setLogEnabled " + enable);
	}

	public static void setUserID(string userId)
	{
		UnityEngine.Engine.Print("[Flurry] setUserID " + userId);
	}

	public static void logEvent(string eventName)
	{
		Log("logEvent", eventName, null, false, false);
	}

	public static void logEvent(string eventName, Dictionary<string, string> parameters)
	{
		Log("logEvent", eventName, parameters, false, false);
	}

	public static void logEvent(string eventName, bool isTimed)
	{
		Log("logEvent", eventName, null, isTimed, false);
	}

	public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
	{
		Log("logEvent", eventName, parameters, isTimed, false);
	}

	public static void endTimedEvent(string eventName)
	{
		Log("endTimedEvent", eventName, null, true, true);
	}

	public static void endTimedEvent(string eventName, Dictionary<string, string> parameters)
	{
		Log("endTimedEvent", eventName, parameters, true, true);
	}

	/// <summary>
	/// Events reach no analytics service here, unlike the real plugin, which hands them to Flurry's
	/// Android SDK; each call is only recorded in loggedEvents and printed.
	/// </summary>
	private static void Log(string call, string eventName, Dictionary<string, string> parameters, bool timed, bool ended)
	{
		LoggedEvent logged = new LoggedEvent();
		logged.name = eventName;
		logged.timed = timed;
		logged.ended = ended;
		if (parameters != null)
		{
			foreach (KeyValuePair<string, string> parameter in parameters)
			{
				logged.parameters.Add(parameter);
			}
		}
		loggedEvents.Add(logged);
		UnityEngine.Engine.Print("[Flurry] " + call + (timed && !ended ? " (timed) " : " ") + logged);
	}
}
