using UnityEngine;
using static Languages;
using OBTAVEL.IAP;

namespace OBTAVEL.Localization
{
	/// <summary>
	/// An example of automatic library initialization.
	/// Just create new class in any namespace, with same name as in sample and path in any Resources or Scripts folder.
	/// </summary>
	public static class InitLocalization
	{
		[AwakeStatic(false)]
		public static void Init()
		{
			AwakeStatic.Done(typeof(InitLocalization));
			LocalizationStorage storage = new LocalizationResources();
			// Initialize LocalizationManager class instance and set current language to 'Russian'.
			LocalizationManager.Initialize(storage, Language.RU);
		}
	}
}
