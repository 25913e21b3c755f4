namespace OBTAVEL.Linker
{
    /// <summary>
    /// File for storage global settings.
    /// </summary>
    public class ProjectSettingsContainer : OBTAVELSettingsData
    {
    }
}
