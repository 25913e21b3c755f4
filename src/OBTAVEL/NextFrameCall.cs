using System.Collections;
using UnityEngine;

namespace OBTAVEL
{
	public static class NextFrameCall
	{
		/// <summary> Saves PlayerPrefs on the next frame; several calls in one frame make one save. </summary>
		public static void SavePrefs()
		{
			ServiceRunner runner = ServiceRunner.Instance;
			if (!runner.save_prefs)
			{
				runner.save_prefs = true;
				runner.StartCoroutine(Save(runner));
			}
		}

		static IEnumerator Save(ServiceRunner runner)
		{
			yield return null;
			runner.save_prefs = false;
			PlayerPrefs.Save();
		}
	}
}
