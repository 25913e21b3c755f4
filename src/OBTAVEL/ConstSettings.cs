/*
 * Reads the settings asset (Resources/ProjectSettingsContainer.json) once and answers from it.
 */
namespace OBTAVEL
{
    using UnityEngine;

    public static class ConstSettings
    {
        private const string settings_path = "ProjectSettingsContainer";
        private static Linker.ProjectSettingsContainer settings;

        public static Linker.ProjectSettingsContainer GetSettings()
        {
            // Loaded on the first call and cached; while Resources.Load finds nothing, the field
            // stays null and each call loads again.
            if (settings == null)
                settings = Resources.Load<Linker.ProjectSettingsContainer>(settings_path);
            return settings;
        }

        public static string GetApplicationAlias()
        {
            return GetSettings().application_alias;
        }

        public static string GetApplicationMarketURL()
        {
            return "market://details?id=" + GetApplicationAlias();
        }
    }
}
