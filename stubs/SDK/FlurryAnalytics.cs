// Stand-in for Flurry analytics (Prime31 plug-in): prints each event with its parameters.
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class FlurryAnalytics
	{
		public static void setLogEnabled(bool enabled)
		{
		}

		public static void startSession(string apiKey, bool enableCrashReporting)
		{
			PlayerLoop.Print("Flurry: session started");
		}

		public static void logEvent(string eventName)
		{
			logEvent(eventName, new Dictionary<string, string>());
		}

		/// <summary>
		/// This stub prints the event and its parameters, where the real plug-in sends them to
		/// Flurry.
		/// </summary>
		public static void logEvent(string eventName, Dictionary<string, string> parameters)
		{
			List<string> pairs = new List<string>();
			foreach (KeyValuePair<string, string> p in parameters)
				pairs.Add(p.Key + "=" + p.Value);
			PlayerLoop.Print("Flurry: " + eventName + (pairs.Count > 0 ? " {" + string.Join(", ", pairs) + "}" : ""));
		}
	}
}
