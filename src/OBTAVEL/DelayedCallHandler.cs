using System;
using System.Collections;
using UnityEngine;

namespace OBTAVEL
{
	public static class DelayedCallHandler
	{
		/// <summary> Calls the action after delay seconds, of real time when ignoreTimeScale. </summary>
		public static void DelayedCall(Action action, float delay, bool ignoreTimeScale = false)
		{
			ServiceRunner.Instance.StartCoroutine(Call(action, delay, ignoreTimeScale));
		}

		/// <summary> Calls the action after delay seconds on the owner: nothing is called if it is destroyed first. </summary>
		public static void Invoke(MonoBehaviour owner, Action action, float delay)
		{
			owner.StartCoroutine(Call(action, delay, false));
		}

		static IEnumerator Call(Action action, float delay, bool ignoreTimeScale)
		{
			for (float time = 0f; time < delay; time += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime)
				yield return null;
			action();
		}
	}
}
