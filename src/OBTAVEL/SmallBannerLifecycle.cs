namespace OBTAVEL
{
    using OBTAVEL.ADS;
    using UnityEngine;

    /// <summary>
    /// Fade receiver that alters the small banner between transitions.
    /// </summary>
    public class SmallBannerLifecycle : MonoBehaviour
    {
        /// <summary>
        /// The scene's banner: shown or hidden when the scene starts.
        /// </summary>
        public bool visible;

        private void Start()
        {
            OverrideSettings(visible, AdPosition.Default, null);
        }

        /// <summary>
        /// Moves or resizes the banner when pos or size is given, then shows or hides it when visible has a value.
        /// </summary>
        public void OverrideSettings(bool? visible, AdPosition pos, AdSize size)
        {
            if (pos != AdPosition.Default || size != null)
                ManagerGoogle.RefreshSmallBanner(pos, size);
            if (visible == true)
                ManagerGoogle.ShowSmallBanner();
            else if (visible == false)
                ManagerGoogle.HideSmallBanner();
        }
    }
}
