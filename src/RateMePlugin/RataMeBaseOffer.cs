/*
 * Scene offer that shows the rate-me dialogue and then resumes the suspended scene switch.
 * CanBeShown requires the base checks, the older overridable hooks and
 * RateMeModule.IsValidEvaluation. OnShow opens the dialogue, subscribes for its close and calls
 * the legacy OnShowDialog hook. On close, the handler switches to the scene that SceneLoaderBase
 * reports as suspended.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using OBTAVEL;
using OBTAVEL.SceneManagement;

namespace RateMePlugin
{
	public abstract class RataMeBaseOffer : SceneOfferBase
	{
		public override int priority
		{
			get { return 50; }
		}

		public override bool IsEmpty()
		{
			// Outside the editor, the offer counts as empty on every platform except Android.
			return (!Application.isEditor && Application.platform != RuntimePlatform.Android) || base.IsEmpty();
		}

		public override bool CanBeShown(string current_scene)
		{
			return base.CanBeShown (current_scene) 
				&& ExtraConditions(current_scene, target_scene) 
				&& IsCanBeShown(current_scene)
				&& RateMeModule.IsValidEvaluation();
		}

		public override OfferReply OnShow(string current_scene)
		{
			RateMeModule.OnCloseDialogue += OnCloseDialog;
			RateMeModule.ShowDialogue(true, true, true);
			OnShowDialog(current_scene, target_scene);
			return base.OnShow(current_scene);
		}

		private void OnCloseDialog(bool positive)
		{
			// Unsubscribing first means each OnShow handles exactly one close.
			RateMeModule.OnCloseDialogue -= OnCloseDialog;
			SceneLoaderBase.SwitchToScene(SceneLoaderBase.GetSuspendedSceneName());
		}

		[System.Obsolete("Deprecated! Use override CanBeShown() instead.")]
		protected virtual bool ExtraConditions(string current_scene, string target_scene)
		{
			return true;
		}

		[System.Obsolete("Deprecated! Use override OnShow() instead.")]
		protected virtual void OnShowDialog(string current_scene, string target_scene)
		{
		}

		[System.Obsolete("Deprecated! Use override CanBeShown() instead. Will be deleted in the future.")]
		public virtual bool IsCanBeShown(string current_scene)
		{
			return true;
		}
	}
}
