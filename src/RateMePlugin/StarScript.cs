/*
 * Rating star that dims to 100/255 on each enable. Pressing one broadcasts its positive flag and
 * world x position. Every enabled star then lights if it sits at or left of the pressed x.
 * RateMeModule and RateButtonScript listen to the same event.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace RateMePlugin
{
	[RequireComponent(typeof(Image))]
	public class StarScript : MonoBehaviour, IPointerDownHandler
	{
		public bool positive;
		private Image img;

		public delegate void Callback(bool positive, float x);
		public static event Callback OnStarClicked;

		public void Awake()
		{
			img = GetComponent<Image>();
		}

		public void OnDisable()
		{
			OnStarClicked -= CheckIfActive;
		}

		public void OnEnable()
		{
			SetActive(false);
			OnStarClicked += CheckIfActive;
		}

		private void CheckIfActive(bool positive, float x)
		{
			// With stars at x 1, 2 and 3, pressing the middle one lights the first two.
			SetActive(x >= transform.position.x);
		}

		private void SetActive(bool active)
		{
			Color c = img.color;
			c.a = active ? 1 : 0.39215687f; //100/255
			img.color = c;
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			if (OnStarClicked != null)
				OnStarClicked(positive, transform.position.x);
		}
	}
}
