using UnityEngine;

namespace OBTAVEL
{
	/// <summary> The screen edges in world units, seen by Camera.main. </summary>
	public static class GetScreen
	{
		public static float left { get { return Camera.main.ScreenToWorldPoint(Vector3.zero).x; } }

		public static float right { get { return Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0f)).x; } }

		public static float top { get { return Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0f)).y; } }

		public static float bottom { get { return Camera.main.ScreenToWorldPoint(Vector3.zero).y; } }
	}
}
