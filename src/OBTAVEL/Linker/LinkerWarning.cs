namespace OBTAVEL.Linker
{
    /// <summary>
    /// Marks a Linker component in the inspector; it holds nothing.
    /// </summary>
    [System.Serializable]
    public class LinkerWarning
    {
    }
}
