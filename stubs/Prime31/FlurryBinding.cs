// Stand-in for Prime31's Flurry analytics binding: each call is logged with Debug.Log and dropped.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class FlurryBinding
{
	/// <summary>
	/// The API key is ignored and never logged.
	/// </summary>
	public static void startSession(string apiKey)
	{
		Debug.Log("Flurry: startSession");
	}

	public static void logEvent(string eventName)
	{
		logEvent(eventName, false);
	}

	public static void logEvent(string eventName, bool isTimed)
	{
		Debug.Log("Flurry: logEvent " + eventName + (isTimed ? " (timed)" : ""));
	}

	public static void logEventWithParameters(string eventName, Dictionary<string, string> parameters, bool isTimed)
	{
		StringBuilder sb = new StringBuilder("Flurry: logEvent " + eventName + (isTimed ? " (timed)" : ""));
		if (parameters != null)
		{
			foreach (KeyValuePair<string, string> p in parameters)
				sb.Append(" " + p.Key + "=" + p.Value);
		}
		Debug.Log(sb.ToString());
	}

	public static void endTimedEvent(string eventName)
	{
		Debug.Log("Flurry: endTimedEvent " + eventName);
	}
}
