/*
 * Raises the static OnClose event on each pointer click on this object, when it has subscribers.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace RateMePlugin
{
	public class CloseButton : MonoBehaviour, IPointerClickHandler
	{
		public delegate void Callback();
		public static event Callback OnClose;

		public void OnPointerClick(PointerEventData eventData)
		{
			if (OnClose != null)
				OnClose();
		}
	}
}
