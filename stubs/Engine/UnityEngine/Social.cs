// Stand-in for UnityEngine.Social, the game service (Google Play Games or Game Center): a local
// user who signs in on the next frame, the leaderboard and achievement screens, scores and
// achievement progress, all recorded.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        sealed class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }

            public void Authenticate(Action<bool> callback)
            {
                EngineLoop.Later(() =>
                {
                    authenticated = true;
                    EngineLoop.Record("game service: signed in");
                    callback(true);
                });
            }
        }

        static readonly LocalUser user = new LocalUser();

        public static ILocalUser localUser
        {
            get { return user; }
        }

        public static void ShowLeaderboardUI()
        {
            EngineLoop.Record("game service: leaderboards shown");
        }

        public static void ShowAchievementsUI()
        {
            EngineLoop.Record("game service: achievements shown");
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (user.authenticated)
                EngineLoop.Record("game service: score " + score + " on " + board);
            EngineLoop.Later(() => callback(user.authenticated));
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (user.authenticated)
                EngineLoop.Record("game service: achievement " + achievementID + " at " + progress + "%");
            EngineLoop.Later(() => callback(user.authenticated));
        }
    }
}
