// Stands in for the engine's Social API: there is no platform to sign in to, so authentication and reports answer false.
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
        class StandInUser : ILocalUser
        {
            /// <summary>
            /// This is always false here, whereas Unity reports whether the platform sign-in
            /// succeeded.
            /// </summary>
            public bool authenticated { get { return false; } }
            public void Authenticate(Action<bool> callback)
            {
                Debug.Log("[Social] sign-in: no social platform in the stand-in engine");
                if (callback != null) callback(false);
            }
        }

        public static ILocalUser localUser { get; } = new StandInUser();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Debug.Log("[Social] progress " + achievementID + " = " + progress + " not reported: not signed in");
            if (callback != null) callback(false);
        }

        public static void ShowAchievementsUI() { Debug.Log("[Social] achievements UI: not signed in"); }
    }
}
