using UnityEngine;

namespace OBTAVEL.PurchaseDialogue
{
	/// <summary>
	/// Shows the "purchase dialog" window; any PurchaseMeCloseButton hides it again.
	/// </summary>
	public class PurchaseDialogueUI : MonoBehaviour
	{
		public GameObject dialogue;

		private void OnEnable()
		{
			PurchaseMeCloseButton.OnPurchaseClosed += CloseDialogue;
		}

		private void OnDisable()
		{
			PurchaseMeCloseButton.OnPurchaseClosed -= CloseDialogue;
		}

		public void OpenDialogue()
		{
			dialogue.SetActive(true);
		}

		private void CloseDialogue()
		{
			dialogue.SetActive(false);
		}
	}
}
