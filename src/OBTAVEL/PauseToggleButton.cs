using UnityEngine;
using OBTAVEL;

namespace OBTAVEL
{
	/// <summary>
	/// Component that can be atached to any UI Button. 
	/// Realize simple toggle pause on button click.
	/// </summary>
	[AddComponentMenu ("UI/OBTAVEL/Pause Toggle Button")]
	[DisallowMultipleComponent ]
	public class PauseToggleButton : ButtonClickHandler
	{
		/// <summary>
		/// Calls TogglePause()
		/// </summary>
		protected override void OnButtonClick()
		{
			PauseManager.TogglePause ();
		}
	}
}
