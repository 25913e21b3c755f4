/*
 * Opens a PurchaseDialogueUI on click, using the first one found in the scene at Awake if none is
 * assigned; with none, clicks do nothing.
 */
using UnityEngine;

namespace OBTAVEL.PurchaseDialogue
{
	


	/// <summary>
	/// Show "purchase dialog" window
	/// </summary>
	public class ShowPurchaseDialogue : ButtonClickHandler
	{
		public PurchaseDialogueUI dialogue;

		protected override void Awake()
		{
			base.Awake();
			if (dialogue == null)
			{
				dialogue = FindObjectOfType<PurchaseDialogueUI>();
			}
		}

		protected override void OnButtonClick()
		{
			if (dialogue != null)
			{
				dialogue.OpenDialogue();
			}

		}

	}
}
