using UnityEngine;

namespace OBTAVEL
{
	/// <summary> Pause stops game time and the sounds that do not ignore pause. </summary>
	public static class PauseManager
	{
		public static void SetPause(bool pause)
		{
			Time.timeScale = pause ? 0f : 1f;
			AudioListener.pause = pause;
		}

		public static void TogglePause()
		{
			SetPause(Time.timeScale != 0f);
		}
	}
}
