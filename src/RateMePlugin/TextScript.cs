/*
 * Sets the attached Text to the rate-me text for the current language on every enable.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RateMePlugin
{
	[RequireComponent(typeof(Text))]
	public class TextScript : MonoBehaviour
	{
		private Text txt;

		public void Awake()
		{
			txt = GetComponent<Text>();
		}

		public void OnEnable()
		{
			txt.text = RateMeModule.GetLocalisedText();
		}
	}
}
