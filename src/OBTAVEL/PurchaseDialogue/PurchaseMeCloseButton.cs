/*
 * Button whose click, or a direct Close call, raises the static OnPurchaseClosed event if anyone
 * is subscribed.
 */
using System;
using UnityEngine;

namespace OBTAVEL.PurchaseDialogue
{


	public class PurchaseMeCloseButton : ButtonClickHandler
	{
		public static event Action OnPurchaseClosed;

		protected override void OnButtonClick()
		{
			Close ();
		}

		public void Close ()
		{
			if (OnPurchaseClosed != null) OnPurchaseClosed ();
		}
	}
}
