/*
 * Static controller for a rate-me dialog. The static constructor loads localized texts and voice
 * clips from Resources, reads three counters from PlayerPrefs and subscribes to star, rate and
 * close events. ShowDialogue checks platform, connection, cooldown and counters, then either just
 * records a scene-based display or toggles a persistent prefab instance. A positive star schedules
 * a rate after one second. A rate click bumps the positive or negative counter, opens the store
 * for positive, hides the dialog and raises OnCloseDialogue. Closing without a positive star bumps
 * the closed counter.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System.Text.RegularExpressions;

using OBTAVEL;
using OBTAVEL.Audio;

namespace RateMePlugin
{
	public static class RateMeModule
	{
		private const string closed_var 	= "RateMeModule:closed";
		private const string negative_var 	= "RateMeModule:negative";
		private const string positive_var 	= "RateMeModule:positive";

		/// <summary>
		/// IsValidEvaluation stops the dialog after 1 positive rating, 2 negative ones or 3 closes.
		/// </summary>
		private const int negative_limit = 2;
		private const int closed_limit = 3;

		private static int closed_val;
		private static int negative_val;
		private static int positive_val;

		/// <summary>
		/// Cooldown length in seconds; last_time is the Time.time after which showing is allowed
		/// again.
		/// </summary>
		private static float time_interval = 60;
		private static float last_time;

		/// <summary>
		/// Records which route showed the dialog, so hiding uses the same route.
		/// </summary>
		public enum DialogState
		{
			Hided=0,
			ShowOnScene=1,
			ShowPrefab=2
		}
		private static DialogState is_shown;

		public static event System.Action<bool> OnCloseDialogue;

		/// <summary>
		/// Set by star presses, or by the rate button when it ignores stars; cleared on each show.
		/// </summary>
		public static bool positive = false;

        private static PlayingSound playing_sound;

		private const string clip_prefix = "rateme";

        public struct LocalisedData
        {
            public AudioClip audio;
            public string txt;

            public LocalisedData(AudioClip a, string t)
            {
                audio = a;
                txt = t;
            }

            public override string ToString()
            {
                return "[audio = " + (audio != null ? audio.name : "null") + "], [txt = " + txt + "]";
            }
        }

		static Dictionary<Languages.Language, LocalisedData> localised_data;

		/// <summary>
		/// Runs on first use of the class; texts load before sounds so a clip can join an existing
		/// text entry.
		/// </summary>
		static RateMeModule()
		{
			InitializeAudio();
			LoadResources();
			GetVariables();
			Subscribe();
		}

		private static void InitializeAudio()
		{
		}

		private static void LoadResources()
		{
			localised_data = new Dictionary<Languages.Language, LocalisedData>();
			LoadTexts();
			LoadSounds();
		}

		private static void LoadSounds()
		{
			// Clips named "rateme_<Language>", for example "rateme_English", map to that language;
			// other names are skipped, and a second part that is not a language name makes
			// Enum.Parse throw.
			AudioClip[] clips = Resources.LoadAll<AudioClip>("RateMeModuleRes/");
			if (clips != null)
			{
				for (int i = 0; i < clips.Length; ++i)
				{
					var clip = clips[i];
					var words = clip.name.Split('_');
					if (words.Length > 1)
					{
						if (words[0].Equals(clip_prefix))
						{
							var lang = (Languages.Language)System.Enum.Parse(typeof(Languages.Language), words[1]);
							// Enum.Parse also accepts numeric strings, so IsDefined filters out
							// numbers with no enum member.
							if (System.Enum.IsDefined(typeof(Languages.Language), lang))
							{
								if (localised_data.ContainsKey(lang))
								{
									// The dictionary holds struct copies, so the entry is copied
									// out, changed and written back.
									LocalisedData d = localised_data[lang];
									d.audio = clip;
									localised_data[lang] = d;
								}
								else
								{
									localised_data.Add(lang, new LocalisedData(clip, string.Empty));
								}
							}
						}
					}
				}
			}
		}

		private static void LoadTexts()
		{
			var textAsset = (TextAsset)Resources.Load("RateMeModuleRes/RateMeText", typeof(TextAsset));
			if (textAsset != null)
			{
				// Each line reads "Language:text", for example "English:Rate us" gives English and
				// "Rate us"; the split is at the first colon, so the text may contain colons, and
				// lines with no colon or a leading colon are skipped.
				var lines = Regex.Split(textAsset.text, "\r\n|\r|\n");
				for(int i = 0; i < lines.Length; ++i )
				{
					int colonIndex = lines[i].IndexOf(":");
					if (colonIndex > 0)
					{
						string langStr = lines[i].Substring(0, colonIndex);
						string txt = lines[i].Substring(colonIndex+1);
						var lang = (Languages.Language)System.Enum.Parse(typeof(Languages.Language), langStr);
						if (System.Enum.IsDefined(typeof(Languages.Language), lang))
						{
							if (localised_data.ContainsKey(lang))
							{
								LocalisedData d = localised_data[lang];
								d.txt = txt;
								localised_data[lang] = d;
							}
							else
							{
								localised_data.Add(lang, new LocalisedData(null, txt));
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Single instance created on first prefab display and kept across scene loads.
		/// </summary>
		public static GameObject rate_me_panel;
		private static void LoadPrefab()
		{
			if (rate_me_panel == null)
			{
                var go = Resources.Load<GameObject> ("RateMeModuleRes/RateMeCanvas");
				if (!go)
				{
					Debug.LogError("RateMeModuleRes contains no RateMeCanvas prefab");
					return;
				}
				// Deactivating the source first makes the clone start inactive, so its OnEnable
				// waits for ActivatePanel.
				go.SetActive (false);
				rate_me_panel = GameObject.Instantiate (go);
                GameObject.DontDestroyOnLoad (rate_me_panel);
			}
		}

		private static bool IsLangAvailable(Languages.Language lang)
		{
			return localised_data != null && localised_data.ContainsKey(lang);
		}

		/// <summary>
		/// Falls back from Portuguese or Brazilian to Spanish, then to English; for example,
		/// Brazilian with only Spanish and English loaded gives Spanish.
		/// </summary>
		private static Languages.Language GetLang()
		{
			var lang = Languages.GetLanguage();
			if (!IsLangAvailable(lang))
			{
				switch (lang)
				{
				case Languages.Language.Portuguese:
				case Languages.Language.Brazilian:
					lang = Languages.Language.Spanish;
					break;
				}
			}
			if (!IsLangAvailable(lang))
			{
				lang = Languages.Language.English;
			}
			return lang;
		}

        public static string GetLocalisedText()
        {
            // Throws KeyNotFoundException if even English has no entry.
            return localised_data[GetLang()].txt;
        }

        public static AudioClip GetLocalisedAudio()
        {
            // A language with text but no clip uses the English clip.
            AudioClip clip = localised_data[GetLang()].audio;
            if (!clip)
            {
                clip = localised_data[Languages.Language.English].audio;
            }
			return clip;
        }

		private static void GetVariables()
		{
			closed_val = GetVal(closed_var);
			negative_val = GetVal(negative_var);
			positive_val = GetVal(positive_var);
		}

		private static int GetVal(string var)
		{
			return PlayerPrefs.GetInt(var, 0);
		}

		private static void SetVal(string var, int val)
		{
			PlayerPrefs.SetInt(var, val);
			NextFrameCall.SavePrefs();
		}

		private static void Unsubscribe()
		{
			RateButtonScript.OnRateClicked -= OnRateClicked;
			CloseButton.OnClose -= OnClosed;
			StarScript.OnStarClicked -= OnStarClicked;
		}

		private static void Subscribe()
		{
			RateButtonScript.OnRateClicked += OnRateClicked;
			CloseButton.OnClose += OnClosed;
			StarScript.OnStarClicked += OnStarClicked;
		}

		private static Coroutine d_rate;
		/// <summary>
		/// Gives the user one second after a positive star before taking the rate path.
		/// </summary>
		private static IEnumerator DelayedRateClicked()
		{
			yield return new WaitForSeconds(1);
			OnRateClicked();
		}

		private static void OnStarClicked(bool _positive, float x)
		{
			positive = _positive;
			if (positive)
			{
				// Restarts the delay on each positive star, so only the last press fires; a
				// negative star just records the choice.
				CoroutineHandler.Stop(d_rate);
				d_rate = CoroutineHandler.Start(DelayedRateClicked());
			}
		}

		private static void OnClosed()
		{
			// Closing after a positive star counts as rating: it opens the store, and
			// OnRateClicked raises the close event itself.
			if (positive)
            {
                OnRateClicked();
                return;
            }
			else
			{
				++closed_val;
				SetVal(closed_var, closed_val);
				ShowDialogue(false, false, true);
			}
			if (OnCloseDialogue != null)
				OnCloseDialogue(positive);
		}

		private static void OnRateClicked()
		{
			// Cancels any pending delayed rate, so a manual click and the timer do not both count.
			CoroutineHandler.Stop(d_rate);
			if (positive)
			{
				positive_val++;
				SetVal(positive_var, positive_val);
				RateApplication();
			}
			else
			{
				negative_val++;
				SetVal(negative_var, negative_val);
			}
			ShowDialogue(false, false, true);
			if (OnCloseDialogue != null)
				OnCloseDialogue(positive);
		}

		[System.Obsolete("Deprecated! For set Offer show interval use override Interval() in offer. Or SetIntervalNotScene() for not offer logic.")]
		public static void SetInterval(float delay)
		{
			time_interval = delay;
		}

		public static void SetIntervalNotScene(float delay)
		{
			time_interval = delay;
		}

		/// <summary>
		/// show=false hides and always passes the gate; forse skips CanShow; load_scene picks the
		/// scene route over the prefab. Outside the editor and Android it does nothing and returns
		/// false.
		/// </summary>
		public static bool ShowDialogue(bool show = true, bool forse = false, bool load_scene = true)
		{
			if (!Application.isEditor && Application.platform != RuntimePlatform.Android)
			{
                    return false;
			}

            bool displayed = false;
            if (forse || !show || CanShow(Time.time))
            {
                if (show)
                {
                    positive = false;
                }

                // Checked before the state changes, so the cooldown starts when the dialog is
                // hidden: hiding at t=130 with a 60-second interval sets last_time to 190.
                if (IsVisible())
                {
                    last_time = Time.time + time_interval;
                }

                if(show)
                {
                    is_shown = load_scene ? DialogState.ShowOnScene : DialogState.ShowPrefab;
                }
                else
                {
                    // Hiding reuses the route recorded at show time, overriding the load_scene
                    // argument.
                    if (is_shown == DialogState.ShowOnScene)
                        load_scene = true;
                    else if (is_shown == DialogState.ShowPrefab)
                        load_scene = false;
                    is_shown = DialogState.Hided;
                }

				// The scene route only reports success; the prefab route toggles the panel
				// instance.
				if(load_scene)
				{
                    displayed = true;
				}
				else
				{
					ActivatePanel(show);
					displayed = true;
				}

				// Hiding stops the voice clip that PanelScript starts on enable.
				if (!show)
				{
					PlaySound(false);
				}
			}

            return displayed;
		}

		public static void PlaySound(bool play)
		{
			if (play)
			{
				// Plays the localized clip in the VOICE group and keeps the handle for stopping.
				playing_sound = AudioControllerBase.Play(GetLocalisedAudio()).Group(StreamGroup.VOICE).Start();
			}
			else
			{
				if (playing_sound != null)
				{
                    playing_sound.Stop();
                    playing_sound = null;
				}
			}
		}

		private static void ActivatePanel(bool show)
		{
			LoadPrefab();
			rate_me_panel.SetActive(show);
		}

		private static bool CanShow(float t)
		{
			// Needs a connection, an expired cooldown and counters still under their limits.
			return IsOnline() && last_time < t && IsValidEvaluation();
		}

		public static bool IsValidEvaluation()
		{
			return positive_val < 1 && negative_val < negative_limit && closed_val < closed_limit;
		}

		private static bool IsOnline()
		{
			return Application.internetReachability != NetworkReachability.NotReachable;
		}

		public static bool IsVisible()
		{
			return (is_shown!=DialogState.Hided);
		}

		public static void RateApplication()
		{
			string app_url = ConstSettings.GetApplicationMarketURL ();
			// A URL of one character or less is treated as missing and only logged.
			if (app_url.Length > 1)
			{
				Debug.Log ("RateMeDialogue: open URL=" + app_url);
				Application.OpenURL(app_url);
			}
			else 
				Debug.LogError ("RateMeDialogue: package_name is empty");
		}
	}
}
