namespace OBTAVEL
{
    using UnityEngine;

    /// <summary>
    /// Holds the settings panel, which stays hidden until opened.
    /// </summary>
    public class SettingsPanel : MonoBehaviour
    {
        public GameObject panel;

        public void OpenSettingsPannel()
        {
            panel.SetActive(true);
        }
    }
}
