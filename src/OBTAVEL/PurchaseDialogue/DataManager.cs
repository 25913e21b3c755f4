using UnityEngine;

namespace OBTAVEL.PurchaseDialogue
{
	/// <summary>
	/// Gives the purchase dialogue its voice phrase, in the current language.
	/// </summary>
	public class DataManager : MonoBehaviour
	{
		public string phrase;

		public AudioClip GetPhrase()
		{
			return LocalizationManager.GetSound(phrase);
		}
	}
}
