/*
 * Rate button that stays non-interactive on each enable until any star is pressed, unless
 * ignoreStars is set. A star press makes it interactive and starts its optional animator. A click
 * raises OnRateClicked only while the button is interactable. With ignoreStars set, it first marks
 * the rating as positive.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace RateMePlugin
{
	[RequireComponent(typeof(Button))]
	public class RateButtonScript : MonoBehaviour, IPointerClickHandler
	{
		public bool ignoreStars;
		public Animator animator;
		Button btn;

		public static event System.Action OnRateClicked;

		public void Awake()
		{
			btn = GetComponent<Button>();
		}

		public void OnEnable()
		{
			if (!ignoreStars)
			{
				// Every enable locks the button again and pauses its animation until a new star
				// press.
				btn.interactable = false;
				StarScript.OnStarClicked += OnStarClicked;
				if (animator)
				{
					animator.enabled = false;
				}
			}
		}

		public void OnDisable()
		{
			if (!ignoreStars)
			{
				StarScript.OnStarClicked -= OnStarClicked;
			}
		}

		/// <summary>
		/// Any star unlocks the button, whether it is positive or not.
		/// </summary>
		private void OnStarClicked(bool _positive, float x)
		{
			btn.interactable = true;
			if (animator)
			{
				animator.enabled = true;
			}
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			if (ignoreStars)
			{
				RateMeModule.positive = true;
			}
			if (btn.interactable && OnRateClicked != null)
				OnRateClicked();
		}
	}
}
