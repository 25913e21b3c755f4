namespace OBTAVEL.GameServices
{
    /// <summary>
    /// A leaderboard to register with AchievementsManager.Init.
    /// </summary>
    [System.Serializable]
    public class LeaderboardProperty
    {
        public string id;
        public bool more_is_better;
    }
}
