/*
 * Keeps static registries of achievements and leaderboards, keyed by id, that buffer progress and
 * scores before they go to the Unity Social API. Init builds both registries and starts sign-in
 * through AuthManager; it must run before any report, because every lookup uses the dictionaries
 * it creates. ReportScore saves a score into its Leaderboard and, when the player is signed in,
 * sends the saved value with Social.ReportScore and raises OnScoreReported from the result
 * callback. ReportProgress updates an Achievement's stored progress and, when signed in, moves it
 * into that achievement's reported share and sends it with Social.ReportProgress.
 */
using OBTAVEL.GameServices.Common;
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;

namespace OBTAVEL.GameServices
{
    public class AchievementsManager
    {
        private static bool debug_mode = false;
        private const string authenticate_on_start_param = "AUTHENTICATE_GPGS_AUTOMATICALLY";

        /// <summary>
        /// Created by Init; until then they are null, and any lookup throws NullReferenceException.
        /// </summary>
        static Dictionary<string, Achievement> achievements;
        static Dictionary<string, Leaderboard> leaderboards;
        static Dictionary<string, IAchievement> achievementDict = new Dictionary<string, IAchievement>();

        #region callbacks
        /// <summary>
        /// Raised with the report result and the leaderboard id from the Social.ReportScore
        /// callback.
        /// </summary>
        public static event Action<bool, string> OnScoreReported;
        /// <summary>
        /// Raised from ProgressReported with the result and achievement id, even when that id was
        /// not registered.
        /// </summary>
        public static event Action<bool, string> OnProgressReported;
        #endregion
        #region Init
        /// <summary>
        /// This function only registeres achievements or score lists and logs users in (it will not show login dialog).
        /// </summary>
        public static void Init(AchievementProperty[] achievements_prop, LeaderboardProperty[] leaderboard_prop)
        {
            LogMessage("Init");

            SetAchievements(achievements_prop);
            SetLeaderboards(leaderboard_prop);

            // Subscribes before Activate, so a sign-in started by Activate reaches Authenticated.
            AuthManager.OnAuthenticated += Authenticated;
            AuthManager.Activate();
        }
        /// <summary>
        /// load all achievements
        /// </summary>        
        static void SetAchievements(AchievementProperty[] achievements_prop)
        {            
            // A fresh dictionary replaces any earlier one, so re-running Init discards in-memory
            // progress. Duplicate ids make Add throw ArgumentException, which stops Init before
            // leaderboards are built or sign-in starts.
            achievements = new Dictionary<string, Achievement>();
            if (achievements_prop != null && achievements_prop.Length > 0)
            {
                for (int i = 0; i < achievements_prop.Length; i++)                
                {
                    AchievementProperty ap = achievements_prop[i];
                    achievements.Add(ap.id, new Achievement(ap.id, ap.is_incremental));
                }
            }
            else
            {
                LogMessage("Init is called without achievements");
            }            
        }
        /// <summary>
        /// load all leader boards
        /// </summary>    
        static void SetLeaderboards(LeaderboardProperty[] leaderboard_prop)
        {                   
            // Same rules as SetAchievements; more_is_better is passed to each Leaderboard.
            leaderboards = new Dictionary<string, Leaderboard>();
            if (leaderboard_prop != null && leaderboard_prop.Length > 0)
            {
                for (int i = 0; i < leaderboard_prop.Length; i++)                
                {
                    LeaderboardProperty aplb = leaderboard_prop[i];
                    leaderboards.Add(aplb.id, new Leaderboard(aplb.id, aplb.more_is_better));
                }
            }
            else
            {
                LogMessage("Init is called without leader boards");
            }            
        }

        #endregion
        #region Show leader boards and achievements

        public static void ShowAchievementsUI()
        {
            LogMessage("ShowAchievementsUI");
            Social.ShowAchievementsUI();
        }

        public static void ShowLeaderboardUI()
        {
            LogMessage("ShowLeaderboardUI");
            Social.ShowLeaderboardUI();
        }
        #endregion
        #region [ local store cache ]
        /// <summary>
        /// Errors always reach the Unity console; other messages only when debug_mode is true.
        /// </summary>
        static void LogMessage(string message, bool error = false)
        {
            message = "GameServices.AchievementsManager :: " + message;
            if (error)
            {
                Debug.LogError(message);
            }
            else if (debug_mode)
            {
                Debug.Log(message);
            }
        }

        /// <summary>
        /// get scores by leaderboard id
        /// </summary>
        static Leaderboard GetSavedScores(string leaderboard_id)
        {
            // Returns null for unknown ids, so callers can log and stop instead of throwing.
            Leaderboard res;
            if (!leaderboards.TryGetValue(leaderboard_id, out res))
            {
                res = null;
                LogMessage("GetSavedScores: no scores available [" + leaderboard_id + "]");
            }
            return res;
        }

        /// <summary>
        /// get saved progress by achievement id
        /// </summary>            
        static Achievement GetSavedProgress(string achievement_id)
        {
            Achievement res;
            if (!achievements.TryGetValue(achievement_id, out res))
            {
                res = null;
                LogMessage("GetSavedProgress: no progress available [" + achievement_id + "]");
            }
            return res;
        }

        /// <summary>
        /// Throws KeyNotFoundException when the id is not in achievementDict; it is an instance
        /// member even though the dictionary is static.
        /// </summary>
        public IAchievement GetAchievement(string id)
        {
            return achievementDict[id];
        }
        #endregion         

        /// <summary>
        /// Saves score locally and reports it if user is authenticated.
        /// </summary>    
        /// <param name="score">score value</param>
        /// <param name="leaderboard_id">leaderboard id</param>
        public static void ReportScore(long score, string leaderboard_id)
        {            
            // The score is saved through the Leaderboard first, and the value sent is whatever
            // TryGetValue then returns, which need not equal score.
            Leaderboard old_data = GetSavedScores(leaderboard_id);
            if (old_data != null)
            {
                old_data.SaveScore(score);
                long best;
                if (old_data.TryGetValue(out best))
                {
                    if (AuthManager.IsAuthenticated())
                    {
                        // The lambda captures leaderboard_id so ScoreReported can name the board.
                        // When not signed in, nothing is sent and only the saved copy remains.
                        Social.ReportScore(best, leaderboard_id, (result) => ScoreReported(result, leaderboard_id));
                    }
                    else
                    {
                        LogMessage("ReportScore: not authenticated, score stored locally");
                    }
                }
                else
                {
                    LogMessage("ReportScore failed, SaveScore didn't work as it should [" + leaderboard_id + "]", true);
                }
            }
            else
            {
                LogMessage("ReportScore failed, leader board was not initialized [" + leaderboard_id + "]", true);
            }            
        }        
        /// <summary>
        /// set progress using achievement id
        /// </summary>
        /// <param name="achievement_id"></param>
        /// <param name="steps"></param>
        public void ReportProgress(string achievement_id, int steps)
        {                                 
            // Unknown ids return here with only the log line from GetSavedProgress.
            Achievement old_achievement = GetSavedProgress(achievement_id);
            if (old_achievement == null)
                return;
                              
            // Incremental achievements add steps, others overwrite. Example: incremental with 3
            // saved and steps 2 gives 5; if signed in, ProgressReported(5) then leaves progress 0
            // and cached_progress 5 until the service answers.
            old_achievement.SaveProgress(steps);

            int progress = old_achievement.GetProgress();
            // Zero or negative progress is neither marked reported nor logged.
            if (progress > 0)
            {                
                if (AuthManager.IsAuthenticated())
                {
                    old_achievement.ProgressReported(progress);
                    Social.ReportProgress(achievement_id, progress, (result) => ProgressReported(result, achievement_id, progress));
                }
                else
                {
                    LogMessage("ReportProgress: not authenticated, progress stored locally");
                }
            }
        }

        #region callbacks
        static void Authenticated(bool result)
        {
            
        }
        static void ScoreReported(bool result, string leaderboard_id)
        {
            if (OnScoreReported != null)
                OnScoreReported(result, leaderboard_id);
        }
        /// <summary>
        /// Through ResetProgress, a false result puts the value back into unreported progress;
        /// either way it is removed from the reported share.
        /// </summary>
        static void ProgressReported(bool result, string achievement_id, int value)
        {
            Achievement old_data = GetSavedProgress(achievement_id);
            if (old_data != null)
            {
                old_data.ResetProgress(value, result);
            }
            else
            {
                LogMessage("ProgressReported: Something went wrong, no achievement found [" + achievement_id + "]", true);
            }

            if (OnProgressReported != null)
                OnProgressReported(result, achievement_id);        
        }
        #endregion
    }
}
