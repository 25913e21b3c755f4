namespace OBTAVEL.GameServices
{
    /// <summary>
    /// An achievement to register with AchievementsManager.Init.
    /// </summary>
    [System.Serializable]
    public class AchievementProperty
    {
        public string id;
        public bool is_incremental;
    }
}
