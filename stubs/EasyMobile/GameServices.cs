// Stand-in for EasyMobile's GameServices (sign-in and leaderboards). There is no game service here: a local
// user named by the GAME_USER environment variable signs in when the device is online, and the leaderboards
// live in memory for the run.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace EasyMobile
{
    public static class GameServices
    {
        class LocalUserData : ILocalUser
        {
            public string userName { get; set; }
        }

        class Score : IScore
        {
            public long value { get; set; }
            public string userID { get; set; }
        }

        static readonly Dictionary<string, Score> bestScores = new Dictionary<string, Score>();

        public static ILocalUser LocalUser { get; private set; }

        static GameServices()
        {
            Application.quitting += () => { LocalUser = null; bestScores.Clear(); };
        }

        /// <summary>
        /// Signs in the user named by GAME_USER; with none set, or offline, the user stays signed out.
        /// </summary>
        public static void Init()
        {
            string name = Environment.GetEnvironmentVariable("GAME_USER");
            if (string.IsNullOrEmpty(name) || Application.internetReachability == NetworkReachability.NotReachable)
            {
                Engine.Print("[services] sign-in failed");
                return;
            }
            LocalUser = new LocalUserData { userName = name };
            Engine.Print($"[services] signed in as {name}");
        }

        public static bool IsInitialized() => LocalUser != null;

        /// <summary>
        /// Keeps the best score of the leaderboard and calls back true.
        /// </summary>
        public static void ReportScore(long _score, string _leaderboardName, Action<bool> _callback)
        {
            if (!bestScores.TryGetValue(_leaderboardName, out Score best) || best.value < _score)
                bestScores[_leaderboardName] = new Score { value = _score, userID = LocalUser?.userName };
            _callback?.Invoke(true);
        }

        /// <summary>
        /// Calls back with the user's stored score of the leaderboard, if there is one.
        /// </summary>
        public static void LoadLocalUserScore(string _leaderboardName, Action<string, IScore> _callback)
        {
            if (bestScores.TryGetValue(_leaderboardName, out Score best))
                _callback?.Invoke(_leaderboardName, best);
        }

        public static void ShowLeaderboardUI(string _leaderboardName)
        {
            bestScores.TryGetValue(_leaderboardName, out Score best);
            Engine.Print($"[leaderboard] {_leaderboardName}: {(best == null ? "no scores" : $"{best.userID} {best.value}")}");
        }
    }
}
