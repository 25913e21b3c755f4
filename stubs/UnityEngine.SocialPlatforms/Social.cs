// Stand-in for UnityEngine.Social (Unity's game services API): signed out unless Social.signedIn is set; reports are printed.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IAchievement { }
}

namespace UnityEngine
{
    public static class Social
    {
        public static bool signedIn;

        class LocalUser : ILocalUser
        {
            public bool authenticated { get { return signedIn; } }

            public void Authenticate(Action<bool> callback)
            {
                Console.WriteLine(signedIn ? "[social] signed in" : "[social] sign-in refused");
                callback(signedIn);
            }
        }

        public static ILocalUser localUser { get; } = new LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine("[social] score " + score + " to " + board);
            // The callback gets signedIn whatever the score or board, whereas Unity passes the
            // active social platform's own result for the report.
            callback(signedIn);
        }

        public static void ReportProgress(string achievement, double progress, Action<bool> callback)
        {
            Console.WriteLine("[social] progress " + progress + " to " + achievement);
            callback(signedIn);
        }

        public static void ShowAchievementsUI() { Console.WriteLine("[social] achievements"); }

        public static void ShowLeaderboardUI() { Console.WriteLine("[social] leaderboards"); }
    }
}
