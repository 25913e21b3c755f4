/*
 * Checks that a new top creature type is logged to analytics once, and how achievement progress
 * and best scores are handled signed out and signed in. Signed out, they are kept in PlayerPrefs
 * under an "OBTAVEL_" prefix. Signed in, they go to the social service and raise the manager's
 * static events. Each check reads the captured `Output` text or the stored prefs. `Init` must run
 * before any report so the known achievement and leaderboard ids are registered.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using OBTAVEL.GameServices;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ServicesTests : GameOneTest
    {
        /// <summary>
        /// Counts the occurrences of the exact text in the captured output. `Regex.Escape` keeps
        /// "[" and "{" literal, so "[analytics]" is not read as a character class.
        /// </summary>
        int Lines(string line) => Regex.Matches(Output.ToString(), Regex.Escape(line)).Count;

        [Fact]
        public void ANewTopCreatureIsLoggedToAnalytics()
        {
            LoadGame();
            // Loading alone logs "bear1" once, for the starting type-0 creature, so the message is
            // the type plus one.
            Assert.Equal(1, Lines("[analytics] BearUnlock {message=bear1}"));
            Bear(2, 0, 0);
            // Type 1 is below the type-2 top already reached, so it logs nothing; the second type
            // 2 at the next line repeats the top and also logs nothing.
            Bear(1, 0, 0);
            Bear(2, 1, 0);
            Assert.Equal(1, Lines("[analytics] BearUnlock {message=bear3}"));
            Assert.Equal(0, Lines("{message=bear2}"));
        }

        /// <summary>
        /// "merges" adds up reports and "era" keeps the last one; "points" keeps the highest score
        /// and "time" the lowest.
        /// </summary>
        static void Init() => AchievementsManager.Init(
            new[] { new AchievementProperty { id = "merges", is_incremental = true }, new AchievementProperty { id = "era", is_incremental = false } },
            new[] { new LeaderboardProperty { id = "points", more_is_better = true }, new LeaderboardProperty { id = "time", more_is_better = false } });

        static string Saved(string key) => PlayerPrefs.GetString("OBTAVEL_" + key);

        [Fact]
        public void ProgressAndBestScoresAreKeptLocallyUntilSignedIn()
        {
            Init();
            var achievements = new AchievementsManager();
            achievements.ReportProgress("merges", 3);
            achievements.ReportProgress("merges", 2);
            achievements.ReportProgress("era", 2);
            achievements.ReportProgress("era", 1);
            achievements.ReportProgress("unknown", 1);
            // The incremental id sums 3 + 2 = 5, while "era" keeps only its last value, 1, even
            // though 2 came before it.
            Assert.Equal("5", Saved("Achievements_merges"));
            Assert.Equal("1", Saved("Achievements_era"));
            // The next start counts on from the stored progress.
            Init();
            // A fresh `Init` and manager carry on from the stored 5, so 5 + 1 gives "6".
            new AchievementsManager().ReportProgress("merges", 1);
            Assert.Equal("6", Saved("Achievements_merges"));
            foreach (var score in new long[] { 50, 70, 40 })
            {
                AchievementsManager.ReportScore(score, "points");
                AchievementsManager.ReportScore(score, "time");
            }
            // Of 50, 70 and 40, "points" keeps the maximum 70 and "time" keeps the minimum 40.
            Assert.Equal("70", Saved("Leaderboards_points"));
            Assert.Equal("40", Saved("Leaderboards_time"));
            // Nothing goes to the service while signed out.
            Assert.Equal(0, Lines("[social] score"));
            AchievementsManager.ReportScore(1, "unknown");
            // Unknown ids, here and the "unknown" progress above, store no key at all.
            Assert.False(PlayerPrefs.HasKey("OBTAVEL_Leaderboards_unknown") || PlayerPrefs.HasKey("OBTAVEL_Achievements_unknown"));
        }

        [Fact]
        public void SignedInScoresGoToTheServiceAndProgressIsReported()
        {
            // The `finally` block puts the sign-in flag back, so later tests start signed out.
            try
            {
                Init();
                Social.signedIn = true;
                var signedIn = new List<bool>();
                AuthManager.OnAuthenticated += signedIn.Add;
                AuthManager.Authenticate();
                // Handlers on these static events are removed right after use so they don't pile
                // up across tests.
                AuthManager.OnAuthenticated -= signedIn.Add;
                Assert.Equal(new[] { true }, signedIn);
                var reported = new List<string>();
                System.Action<bool, string> onReported = (ok, board) => reported.Add(ok + " " + board);
                AchievementsManager.OnScoreReported += onReported;
                AchievementsManager.ReportScore(90, "points");
                AchievementsManager.ReportScore(80, "points");
                AchievementsManager.OnScoreReported -= onReported;
                // Both reports send 90: the second report, 80, is below the kept best, so the best
                // is sent again, and each report raises the event with true.
                Assert.Equal(2, Lines("[social] score 90 to points"));
                Assert.Equal(new[] { "True points", "True points" }, reported);
                // Reported progress goes to the service and leaves the local count.
                var achievements = new AchievementsManager();
                var progressed = new List<string>();
                System.Action<bool, string> onProgressed = (ok, id) => progressed.Add(ok + " " + id);
                AchievementsManager.OnProgressReported += onProgressed;
                achievements.ReportProgress("merges", 3);
                achievements.ReportProgress("merges", 2);
                AchievementsManager.OnProgressReported -= onProgressed;
                // Signed in, each amount is sent as given rather than summed, and the stored value
                // ends at the last amount, "2", not 5.
                Assert.Equal((1, 1), (Lines("[social] progress 3 to merges"), Lines("[social] progress 2 to merges")));
                Assert.Equal(new[] { "True merges", "True merges" }, progressed);
                Assert.Equal("2", Saved("Achievements_merges"));
                // The next start signs in by itself.
                typeof(AuthManager).GetField("authenticate_on_start", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
                Init();
                Assert.Equal(2, Lines("[social] signed in"));
                AchievementsManager.ShowAchievementsUI();
                AchievementsManager.ShowLeaderboardUI();
                Assert.Contains("[social] achievements", Output.ToString());
                Assert.Contains("[social] leaderboards", Output.ToString());
            }
            finally
            {
                Social.signedIn = false;
            }
        }
    }
}
