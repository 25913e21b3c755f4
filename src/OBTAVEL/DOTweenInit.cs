using UnityEngine;
using DG.Tweening;

namespace OBTAVEL
{
	/// <summary>
	/// A top instance initializer realize any custom InitDefault DOTween settings.
	/// </summary>
	public static class DOTweenInit
	{
		[AwakeStatic(false)]
		public static void InitDefault ()
		{
			AwakeStatic.Done(typeof(DOTweenInit));
			DOTween.Init (false, null, LogBehaviour.Verbose)
				.SetCapacity (200, 10);
		}
	}
}
