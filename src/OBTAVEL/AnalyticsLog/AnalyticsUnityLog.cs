/*
 * Forwards AnalyticsManager log events to Unity Analytics as custom events. Subscrbe runs through
 * AwakeStatic, reports itself done and hooks Log onto AnalyticsManager.OnLogEvent. Log maps each
 * incoming event name to an analytics event name and a parameter dictionary, then sends them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

namespace OBTAVEL.AnalyticsLog
{
	public static class AnalyticsUnityLog
	{
		[AwakeStatic(true)]
		public static void Subscrbe()
		{
			AwakeStatic.Done(typeof(AnalyticsUnityLog));
			AnalyticsManager.OnLogEvent += Log;
		}

		public static void Log(string _event, string _message)
		{
			Dictionary<string, object> evt = new Dictionary<string, object> ();
			string evt_name = null;
			switch (_event) {
			case "LogScreen":
				evt_name = _event;
				evt.Add ("screen", _message);
				break;
			// Both promo events are sent as "Promo", with the platform name built into the
			// parameter key, so each platform reports under its own key.
			case "OpenPub":
				evt_name = "Promo";
				evt.Add ("MoreGames " + Application.platform.ToString (), _message);
				break;
			case "OpenPromo":
				evt_name = "Promo";
				evt.Add ("OpenURL " + Application.platform.ToString (), _message);
				break;
			// Start and close events are sent with no parameters.
			case "StartApplication":
			case "CloseApplication":
				evt_name = _event;
				break;
			case "LevelComplete":
				{
					evt_name = _event;
					// The message is a list of name:value pairs separated by ';'. For example,
					// "score:120;mode:hard" gives score as int 120 and mode as the string "hard".
					// Whole numbers become int, other values float.TryParse accepts become float,
					// and anything else stays a string. Empty entries, entries without a colon,
					// and entries with nothing before or after the first colon are skipped.
					string[] keys = _message.Split (';');
					for (int kl = 0; kl < keys.Length; kl++) {
						string key = keys [kl];
						if (!string.IsNullOrEmpty (key)) {
							int pair_separate_index = key.IndexOf (':');
							if (pair_separate_index > 0 && pair_separate_index < key.Length - 1) {
								string arg = key.Substring(0, pair_separate_index);
								string val = key.Substring(pair_separate_index + 1);
								object value = null;
								float v_f = 0.0f;
								int v_i = 0;
								if (!int.TryParse (val, out v_i) && float.TryParse (val, out v_f)) {
									value = v_f;
									Debug.Log ("UnityAnalytics: " + evt_name + " param " + arg + " is float");
								} else if (int.TryParse (val, out v_i)) {
									value = v_i;
									Debug.Log ("UnityAnalytics: " + evt_name + " param " + arg + " is int");
								} else {
									value = val;
									Debug.Log ("UnityAnalytics: " + evt_name + " param " + arg + " is string");
								}
								if (value != null)
									evt.Add (arg, value);
							}
						}
					}
				}
				break;
			default:
				evt_name = _event;
				evt.Add ("message", _message);
				break;
			}
				
			// Every branch sets evt_name, so this skips sending only when the incoming event name
			// is null or empty.
			if (!string.IsNullOrEmpty (evt_name))
				UnityEngine.Analytics.Analytics.CustomEvent (evt_name, evt);
		}
	}
}
