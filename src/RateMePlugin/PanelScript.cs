/*
 * Background image that fades its alpha up to 100/255 each time it is enabled. It stays registered
 * with ExternalLinksManager while enabled and starts the rate-me voice clip on enable. Hiding
 * through the IExternalLinkView interface only scales it to zero, so the object stays enabled and
 * registered.
 */
using UnityEngine;
using UnityEngine.UI;

using OBTAVEL;

namespace RateMePlugin
{
	/// <summary>
	/// Use only for background, don't use for child panels with their sorting layer.
	/// </summary>
	[RequireComponent(typeof(Image))]
	public class PanelScript : MonoBehaviour, IExternalLinkView
	{
		private bool animate;

		private Image img;

		private const float target_alpha = 0.39215687f; //100/255
		public bool IsStatic { get { return false; } }

		public void OnEnable()
		{
			ShowBackground();
			ExternalLinksManager.AddLink(this);
			RateMeModule.PlaySound(true);
		}

		public void OnDisable()
		{
			ExternalLinksManager.DeleteLink(this);
		}

		public void Awake()
		{
			img = GetComponent<Image>();
		}

		private void ShowBackground()
		{
			// A negative step makes MoveTowards move away from the target by the current alpha, so
			// an alpha at or below the target drops to 0 and Update fades in from transparent.
			SetAlpha(-img.color.a);
			animate = true;
		}

		void IExternalLinkView.Show(bool param)
		{
			ActivatePanel(param);
		}

		private void ActivatePanel(bool param)
		{
			// Scaling instead of deactivating keeps OnDisable from firing, so the link stays
			// registered.
			transform.localScale = param ? Vector3.one : Vector3.zero;
		}

		private void Update()
		{
			if (animate)
			{
				// The step uses unscaled time, so the fade ignores timeScale; going from 0 to
				// about 0.392 takes roughly 0.39 seconds.
				float a = SetAlpha(Time.unscaledDeltaTime);
				// Exact equality works because MoveTowards returns the target itself once it is
				// within the step.
				if (a == target_alpha)
					animate = false;
			}
		}

		private float SetAlpha(float step)
		{
			Color c = img.color;
			c.a = Mathf.MoveTowards(c.a, target_alpha, step);
			img.color = c;
			return c.a;
		}
	}
}
