namespace OBTAVEL
{
    /// <summary>
    /// Editor save/load data; the player keeps none.
    /// </summary>
    public class EditorOBTAVELSettingsData
    {
    }
}
