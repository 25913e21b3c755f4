using System;
using System.Collections.Generic;
using UnityEngine;

namespace OBTAVEL
{
	/// <summary> Raises OnKeyPressed when a registered key goes down. </summary>
	public static class KeyListener
	{
		public static event Action<KeyCode> OnKeyPressed;

		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		/// <summary> Registers the key and subscribes the handler to OnKeyPressed. </summary>
		public static void AddKey(KeyCode key, Action<KeyCode> handler)
		{
			keys.Add(key);
			OnKeyPressed += handler;
			_ = ServiceRunner.Instance; // the runner polls the keys
		}

		internal static void Poll()
		{
			foreach (KeyCode key in keys)
			{
				if (Input.GetKeyDown(key) && OnKeyPressed != null)
					OnKeyPressed(key);
			}
		}
	}
}
