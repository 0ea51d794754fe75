// Stand-in for Unity's Social API: a local user who signs in; reported progress and scores are recorded.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        public static readonly List<string> Reported = new List<string>();
        static LocalUser _LocalUser = new LocalUser();

        public static LocalUser localUser
        {
            get { return _LocalUser; }
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Reported.Add("progress " + achievementID + " " + progress);
            Debug.Log("Social progress " + achievementID + " " + progress);
            callback?.Invoke(_LocalUser.authenticated);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Reported.Add("score " + board + " " + score);
            Debug.Log("Social score " + board + " " + score);
            callback?.Invoke(_LocalUser.authenticated);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public class LocalUser
    {
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback?.Invoke(true);
        }
    }
}
