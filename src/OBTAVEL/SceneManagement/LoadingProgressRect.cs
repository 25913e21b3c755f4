/*
 * Draws loading progress as a bar by moving the RectTransform's right anchor to the progress
 * fraction, reset to 0 on each enable.
 */
using UnityEngine;
using UnityEngine.UI;

namespace OBTAVEL.SceneManagement
{
	[RequireComponent (typeof(RectTransform))]
	public class LoadingProgressRect : MonoBehaviour
	{
		
		RectTransform transform;

		void Awake ()
		{
			transform = GetComponent<RectTransform> ();
		}

		void OnEnable ()
		{
			OnLoadProgressChange(0);
			SceneLoaderBase.OnLoadProgressChange += OnLoadProgressChange;
		}

		void OnDisable ()
		{
			SceneLoaderBase.OnLoadProgressChange -= OnLoadProgressChange;
		}

		void OnLoadProgressChange (float percent)
		{
			// Progress is a 0 to 1 fraction; at 0.25 the right anchor sits a quarter of the way
			// across the parent.
			transform.anchorMax = new Vector2 (percent, 1);
		}
	}
}
