// Stand-in for Unity's Social API (Game Center / Google Play Games sign-in, a sign-in service):
// the user is never signed in, the achievement and leaderboard windows are only logged.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface IAchievement
    {
        string id { get; }
        double percentCompleted { get; }
    }

    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}
namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated { get { return false; } }

            public void Authenticate(Action<bool> callback)
            {
                Debug.Log("[Social] sign-in not available: not signed in");
                callback(false);
            }
        }

        public static ILocalUser localUser { get; } = new LocalUser();

        public static void LoadAchievements(Action<IAchievement[]> callback) { callback(new IAchievement[0]); }

        public static void ShowAchievementsUI() { Debug.Log("[Social] ShowAchievementsUI"); }

        public static void ShowLeaderboardUI() { Debug.Log("[Social] ShowLeaderboardUI"); }
    }
}
