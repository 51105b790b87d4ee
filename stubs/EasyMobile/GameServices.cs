// Stand-in for EasyMobile's GameServices (sign-in and leaderboards). There is no game service here: a local
// user named by the GAME_USER environment variable signs in when the device is online, the leaderboards
// live in memory for the run, and their answers come back on the next frame, after the call has returned.
using System;
using System.Collections;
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

        /// <summary>
        /// Runs the service's answers a frame later, on a hidden object that lives across scenes.
        /// </summary>
        class Answers : MonoBehaviour
        {
            static Answers instance;

            public static void Later(Action _answer)
            {
                if (instance == null)
                {
                    GameObject runner = new GameObject(nameof(GameServices));
                    DontDestroyOnLoad(runner);
                    instance = runner.AddComponent<Answers>();
                }
                instance.StartCoroutine(AnswerCO(_answer));
            }

            static IEnumerator AnswerCO(Action _answer)
            {
                yield return null;
                _answer();
            }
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
        /// Keeps the best score of the leaderboard and calls back true, a frame later.
        /// </summary>
        public static void ReportScore(long _score, string _leaderboardName, Action<bool> _callback)
        {
            if (!bestScores.TryGetValue(_leaderboardName, out Score best) || best.value < _score)
                bestScores[_leaderboardName] = new Score { value = _score, userID = LocalUser?.userName };
            Answers.Later(() => _callback?.Invoke(true));
        }

        /// <summary>
        /// Calls back a frame later with the user's stored score of the leaderboard, or null if there is none.
        /// </summary>
        public static void LoadLocalUserScore(string _leaderboardName, Action<string, IScore> _callback) =>
            Answers.Later(() => _callback?.Invoke(_leaderboardName, bestScores.GetValueOrDefault(_leaderboardName)));

        public static void ShowLeaderboardUI(string _leaderboardName)
        {
            bestScores.TryGetValue(_leaderboardName, out Score best);
            Engine.Print($"[leaderboard] {_leaderboardName}: {(best == null ? "no scores" : $"{best.userID} {best.value}")}");
        }
    }
}
