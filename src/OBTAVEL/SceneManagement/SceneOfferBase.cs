namespace OBTAVEL.SceneManagement
{
	public enum OfferReply
	{
		/// <summary> The switch goes on at once. </summary>
		Continue,
		/// <summary> The switch waits; the offer resumes it with SwitchToScene(GetSuspendedSceneName()). </summary>
		Suspend
	}

	/// <summary>
	/// Something shown before a scene switch (e.g. the rate-me dialogue). Every non-abstract subclass is
	/// registered by SceneLoaderBase, and asked, highest priority first, before each switch.
	/// </summary>
	public abstract class SceneOfferBase
	{
		public virtual int priority
		{
			get { return 0; }
		}

		/// <summary> The scene the switch that asks is going to. </summary>
		public string target_scene { get; internal set; }

		public virtual bool IsEmpty()
		{
			return false;
		}

		public virtual bool CanBeShown(string current_scene)
		{
			return !IsEmpty();
		}

		public virtual OfferReply OnShow(string current_scene)
		{
			return OfferReply.Suspend;
		}
	}
}
