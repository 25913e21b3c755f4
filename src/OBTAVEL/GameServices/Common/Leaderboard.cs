/*
 * Keeps one leaderboard's best score in PlayerPrefs under OBTAVEL_Leaderboards_ plus the
 * identifier: the highest when more is better, else the lowest.
 */
using UnityEngine;

namespace OBTAVEL.GameServices.Common
{
    public class Leaderboard
    {
        private const string param_prefix = "OBTAVEL_Leaderboards_";

        string identifier;
        bool more_is_better;

        public Leaderboard(string identifier, bool more_is_better)
        {
            this.identifier = identifier;
            this.more_is_better = more_is_better;
        }

        /// <summary>
        /// Stores score if there is none yet or it beats the stored one.
        /// </summary>
        public void SaveScore(long score)
        {
            long best;
            if (!TryGetValue(out best) || (more_is_better ? score > best : score < best))
                PlayerPrefs.SetString(GetParamName(), score.ToString());
        }

        /// <summary>
        /// False when no score is stored.
        /// </summary>
        public bool TryGetValue(out long score)
        {
            return long.TryParse(PlayerPrefs.GetString(GetParamName(), string.Empty), out score);
        }

        string GetParamName() { return param_prefix + identifier; }
    }
}
