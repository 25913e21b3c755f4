namespace OBTAVEL
{
    using OBTAVEL.ADS;
    using UnityEngine;

    /// <summary>
    /// Fade receiver that alters the native banner between transitions.
    /// </summary>
    public class NativeBannerLifecycle : MonoBehaviour
    {
        /// <summary>
        /// Moves or resizes the banner when pos or size is given, then shows or hides it when visible has a value.
        /// </summary>
        public void OverrideSettings(bool? visible, AdPosition pos, AdSize size)
        {
            if (pos != AdPosition.Default || size != null)
                ManagerGoogle.RefreshNativeBanner(pos, size);
            if (visible == true)
                ManagerGoogle.ShowNativeBanner();
            else if (visible == false)
                ManagerGoogle.HideNativeBanner();
        }
    }
}
