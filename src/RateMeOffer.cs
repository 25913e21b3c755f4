using OBTAVEL;
using OBTAVEL.SceneManagement;
using RateMePlugin;

/// <summary>
/// The rate-me offer on the way back from the encyclopedia: the dialog shows as the plugin's prefab,
/// and the switch to the game goes on when it closes.
/// </summary>
public class RateMeOffer : RataMeBaseOffer
{
	public override bool CanBeShown(string current_scene)
	{
		return current_scene == Scenes.Encyclopedia.ToString() && base.CanBeShown(current_scene);
	}

	public override OfferReply OnShow(string current_scene)
	{
		OfferReply reply = base.OnShow(current_scene);
		RateMeModule.ShowDialogue(true, true, false);
		return reply;
	}
}
