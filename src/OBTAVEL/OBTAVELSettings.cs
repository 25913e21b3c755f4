namespace OBTAVEL
{
    /// <summary>
    /// Runtime switches set from the hidden debug window.
    /// </summary>
    public static class OBTAVELSettings
    {
        public static bool isUnlockedProgress;
    }
}
