using UnityEngine;
using UnityEngine.UI;

namespace OBTAVEL
{
	/// <summary> Base of components that act on a click of the Button on their object. </summary>
	[RequireComponent(typeof(Button))]
	public abstract class ButtonClickHandler : MonoBehaviour
	{
		protected virtual void Awake()
		{
			GetComponent<Button>().onClick.AddListener(OnButtonClick);
		}

		protected abstract void OnButtonClick();
	}
}
