using System.Collections;
using UnityEngine;

namespace OBTAVEL
{
	/// <summary> Runs coroutines for code that has no MonoBehaviour of its own. </summary>
	public static class CoroutineHandler
	{
		public static Coroutine Start(IEnumerator routine)
		{
			return ServiceRunner.Instance.StartCoroutine(routine);
		}

		public static void Stop(Coroutine routine)
		{
			if (routine != null)
				ServiceRunner.Instance.StopCoroutine(routine);
		}
	}
}
