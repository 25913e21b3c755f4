/*
 * Shows scene-loading progress as a percentage in a Text, cleared on each enable and updated from
 * SceneLoaderBase.
 */
using UnityEngine;
using UnityEngine.UI;

namespace OBTAVEL.SceneManagement
{
	[RequireComponent (typeof(Text))]
	public class LoadingPercent : MonoBehaviour
	{
		Text percent_field;

		void Awake ()
		{
			percent_field = GetComponent<Text> ();
		}

		void OnEnable ()
		{
			percent_field.text = string.Empty;
			SceneLoaderBase.OnLoadProgressChange += UpdatePercent;
		}

		void OnDisable ()
		{
			SceneLoaderBase.OnLoadProgressChange -= UpdatePercent;
		}

		void UpdatePercent (float percent)
		{
			// "P1" multiplies by 100 and keeps one decimal, so 0.456 shows as 45.6 with the
			// culture's percent sign.
			percent_field.text = percent.ToString ("P1");
		}
	}
}
