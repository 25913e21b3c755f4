using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace OBTAVEL.SceneManagement
{
	/// <summary>
	/// Switches scenes by name through a transition, after asking the registered offers.
	/// </summary>
	public class SceneLoaderBase
	{
		/// <summary> Load progress of a switch, from 0 to 1. </summary>
		public static event Action<float> OnLoadProgressChange;

		const int load_frames = 4;

		static string target_scene = string.Empty;
		static string suspended_scene = string.Empty;
		static TransitionHandler transition;
		static List<SceneOfferBase> offers;

		public static string GetCurrentSceneName()
		{
			return SceneManager.GetActiveScene().name;
		}

		public static string GetTargetSceneName()
		{
			return target_scene;
		}

		public static void SetTargetScene(string scene)
		{
			target_scene = scene;
		}

		/// <summary> The target held back while an offer shows. </summary>
		public static string GetSuspendedSceneName()
		{
			return suspended_scene;
		}

		/// <summary>
		/// Switches to the scene; returns the running transition, or null while an offer holds the switch back.
		/// A switch asked for during a transition gets that transition.
		/// </summary>
		public static TransitionHandler SwitchToScene(string scene, TransitionMethod transition_type = TransitionMethod.Fade, float fade_duration = -1f, LoadSceneMode scene_load_mode = LoadSceneMode.Single)
		{
			if (transition != null)
				return transition;
			SetTargetScene(scene);
			if (scene == suspended_scene)
				suspended_scene = string.Empty;
			else if (ShowOffer(scene))
				return null;
			return Run(Load(scene, scene_load_mode), null, fade_duration);
		}

		/// <summary> A transition without a scene switch: nothing loads behind it, so on_obscured runs at once; after at its end. </summary>
		public static TransitionHandler SimulateTransition(Action on_obscured, Action after, float override_duration)
		{
			if (transition != null)
				return transition;
			on_obscured();
			return Run(Call(null), after, override_duration);
		}

		static TransitionHandler Run(IEnumerator on_obscured, Action after, float duration)
		{
			transition = ServiceRunner.Instance.gameObject.AddComponent<TransitionHandler>();
			transition.Run(duration, on_obscured, after);
			return transition;
		}

		static IEnumerator Load(string scene, LoadSceneMode mode)
		{
			for (int frame = 0; frame <= load_frames; frame++)
			{
				if (OnLoadProgressChange != null)
					OnLoadProgressChange((float)frame / load_frames);
				yield return null;
			}
			SceneManager.LoadScene(scene, mode);
		}

		static IEnumerator Call(Action action)
		{
			if (action != null)
				action();
			yield break;
		}

		static bool ShowOffer(string scene)
		{
			string current_scene = GetCurrentSceneName();
			foreach (SceneOfferBase offer in Offers)
			{
				offer.target_scene = scene;
				if (offer.CanBeShown(current_scene))
				{
					suspended_scene = scene;
					if (offer.OnShow(current_scene) == OfferReply.Suspend)
						return true;
					suspended_scene = string.Empty;
				}
			}
			return false;
		}

		static List<SceneOfferBase> Offers
		{
			get
			{
				if (offers == null)
				{
					offers = typeof(SceneOfferBase).Assembly.GetTypes()
						.Where(t => t.IsSubclassOf(typeof(SceneOfferBase)) && !t.IsAbstract)
						.Select(t => (SceneOfferBase)Activator.CreateInstance(t))
						.OrderByDescending(o => o.priority)
						.ToList();
				}
				return offers;
			}
		}
	}
}
