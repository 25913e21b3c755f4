using UnityEngine;

namespace OBTAVEL
{
	/// <summary>
	/// The one hidden object that gives the static helpers frames: coroutines, delayed calls, key polling,
	/// deferred prefs saving, audio sources and scene transitions. Created on first use, kept across scenes.
	/// </summary>
	internal class ServiceRunner : MonoBehaviour
	{
		static ServiceRunner instance;

		internal bool save_prefs;

		internal static ServiceRunner Instance
		{
			get
			{
				if (instance == null)
				{
					var go = new GameObject("OBTAVEL.ServiceRunner");
					DontDestroyOnLoad(go);
					instance = go.AddComponent<ServiceRunner>();
				}
				return instance;
			}
		}

		void Update()
		{
			KeyListener.Poll();
		}
	}
}
