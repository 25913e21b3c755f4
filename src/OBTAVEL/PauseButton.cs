using UnityEngine;

namespace OBTAVEL
{
	
	/// <summary>
	/// Component that can be atached to any UI Button. 
	/// Realize simple set pause command on button click.
	/// </summary>
	[AddComponentMenu ("UI/OBTAVEL/Pause Button")]
	[DisallowMultipleComponent ]
	public class PauseButton : ButtonClickHandler
	{
		public bool pause;

		/// <summary>
		/// Calls SetPause with pause arg.
		/// </summary>
		protected override void OnButtonClick()
		{
			PauseManager.SetPause(pause);
		}
	}
}
