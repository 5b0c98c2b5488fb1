// Stand-in for Google Play Games (GooglePlayGames), written for this project from its callers: no
// service is reached. Each Activate starts a new session; signing in always succeeds; each
// leaderboard keeps its best score. The empty declarations only let the SDK files in src/ compile.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        readonly Dictionary<string, long> best = new Dictionary<string, long>();
        bool signedIn;

        public static PlayGamesPlatform Instance { get; private set; } = new PlayGamesPlatform();

        public static PlayGamesPlatform Activate()
        {
            Instance = new PlayGamesPlatform();
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser => this;

        public void Authenticate(Action<bool> callback)
        {
            signedIn = true;
            Debug.Log("Play Games: local player signed in");
            callback(true);
        }

        public bool IsAuthenticated() => signedIn;

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (signedIn)
            {
                best[board] = Math.Max(score, best.TryGetValue(board, out long old) ? old : score);
                Debug.Log("Play Games: score " + score + " reported to " + board);
            }
            callback(signedIn);
        }

        public void ShowLeaderboardUI(string board)
        {
            Debug.Log("Play Games: leaderboard " + board + ", best score " + (best.TryGetValue(board, out long score) ? score.ToString() : "none"));
        }
    }

    public class PlatformConfiguration
    {
    }
}

namespace GooglePlayGames.OurUtils
{
    public class Logger
    {
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum ResponseStatus
    {
    }
}

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEvent
    {
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation
    {
    }
}
