/*
 * Registers itself with ExternalLinksManager while enabled and removes itself when disabled.
 * Show(true) and Show(false) each invoke one of two inspector-assigned UnityEvents, so scene
 * objects can react when external links are shown or hidden.
 */
using UnityEngine;
using UnityEngine.Events;

namespace OBTAVEL
{
	[AddComponentMenu ("Event/External Link Component")]
	public class ExternalLinkComponent : MonoBehaviour,IExternalLink, IExternalLinkView, IExternalLinkBuilder
	{
		public bool is_static;
		public UnityEvent OnExternalLinkHide;
		public UnityEvent OnExternalLinkShow;

		private void OnEnable()
		{
			CreateLink();
		}

		private void OnDisable()
		{
			DestroyLink();
		}

		public bool IsStatic
		{
			get {
				return is_static;
			}
		}

		public void CreateLink()
		{
			ExternalLinksManager.AddLink(this);
		}

		public void DestroyLink()
		{
			ExternalLinksManager.DeleteLink(this);
		}

		public void Show(bool param)
		{
			if (param) {
				if (OnExternalLinkShow != null)
					OnExternalLinkShow.Invoke ();
			} else {
				if (OnExternalLinkHide != null)
					OnExternalLinkHide.Invoke ();
			}
		}
	}
}
