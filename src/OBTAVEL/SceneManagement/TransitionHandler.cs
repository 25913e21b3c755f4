using System;
using System.Collections;
using UnityEngine;

namespace OBTAVEL.SceneManagement
{
	public enum TransitionMethod
	{
		Fade
	}

	/// <summary>
	/// A running transition: the screen fades out, the obscured work runs (e.g. the scene loads), the screen
	/// fades in, then the after action is called and the component removes itself.
	/// </summary>
	public class TransitionHandler : MonoBehaviour
	{
		public const float default_duration = 0.5f;

		public float duration;

		internal void Run(float transition_duration, IEnumerator on_obscured, Action after)
		{
			duration = transition_duration < 0f ? default_duration : transition_duration;
			StartCoroutine(Transition(on_obscured, after));
		}

		IEnumerator Transition(IEnumerator on_obscured, Action after)
		{
			yield return Wait(duration / 2f);
			yield return on_obscured;
			yield return Wait(duration / 2f);
			if (after != null)
				after();
			Destroy(this);
		}

		static IEnumerator Wait(float time)
		{
			for (float t = 0f; t < time; t += Time.unscaledDeltaTime)
				yield return null;
		}
	}
}
