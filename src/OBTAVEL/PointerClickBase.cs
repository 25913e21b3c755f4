using UnityEngine;
using UnityEngine.EventSystems;

namespace OBTAVEL
{
	/// <summary> Base of components that act on a pointer click on their object. </summary>
	public abstract class PointerClickBase : MonoBehaviour, IPointerClickHandler
	{
		protected void Awake()
		{
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			Click(eventData);
		}

		public abstract void Click(PointerEventData eventData = null);
	}
}
