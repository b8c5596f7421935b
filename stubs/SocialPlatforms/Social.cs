// Stand-in for Unity's Social API (Game Center / Google Play achievements): no one is signed in; progress and scores are recorded.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface IAchievement
    {
        string id { get; }
        double percentCompleted { get; }
        bool completed { get; }
    }

    public interface IAchievementDescription
    {
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public static class GameCenterPlatform
    {
        public static void ShowDefaultAchievementCompletionBanner(bool enabled)
        {
        }
    }
}

namespace UnityEngine
{
    // Not static, so that a script namespace in which "Social" names another namespace can forward to it with a derived class.
    public class Social
    {
        protected Social()
        {
        }

        private class SignedOutUser : ILocalUser
        {
            public void Authenticate(Action<bool> callback)
            {
                callback?.Invoke(false);
            }
        }

        public static readonly List<string> Reports = new List<string>();

        public static ILocalUser localUser { get; } = new SignedOutUser();

        public static void LoadAchievements(Action<IAchievement[]> callback)
        {
            callback?.Invoke(new IAchievement[0]);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Reports.Add("progress:" + achievementID + ":" + progress.ToString(System.Globalization.CultureInfo.InvariantCulture));
            callback?.Invoke(false);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Reports.Add("score:" + board + ":" + score);
            callback?.Invoke(false);
        }

        public static void ShowAchievementsUI()
        {
        }
    }
}
