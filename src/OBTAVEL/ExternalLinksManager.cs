using System.Collections.Generic;

namespace OBTAVEL
{
	public interface IExternalLink
	{
		/// <summary> A static link stays shown when another link opens. </summary>
		bool IsStatic { get; }
	}

	public interface IExternalLinkView : IExternalLink
	{
		void Show(bool param);
	}

	public interface IExternalLinkBuilder
	{
	}

	/// <summary>
	/// Keeps one link view on top: an added view is shown and hides the non-static ones under it;
	/// when the top one is deleted, the one under it is shown again.
	/// </summary>
	public static class ExternalLinksManager
	{
		static readonly List<IExternalLinkView> links = new List<IExternalLinkView>();

		public static void AddLink(IExternalLinkView link)
		{
			foreach (IExternalLinkView other in links)
			{
				if (!other.IsStatic)
					other.Show(false);
			}
			links.Add(link);
			link.Show(true);
		}

		public static void DeleteLink(IExternalLinkView link)
		{
			if (links.Remove(link) && links.Count > 0)
				links[links.Count - 1].Show(true);
		}
	}
}
