// Stand-in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms) and Google Play Games
// (GooglePlayGames, GooglePlayGames.BasicApi): a local player signs in, reported scores are kept per
// leaderboard id, showing a leaderboard prints its scores.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active { get; set; } = new Local();

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }

        public static void ShowLeaderboardUI()
        {
            Active.ShowLeaderboardUI();
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowLeaderboardUI();
    }

    /// <summary>
    /// The platform in use until another is activated; its player signs in at once.
    /// </summary>
    public class Local : ISocialPlatform
    {
        private class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                // Sign-in always succeeds here, while a real platform can fail and pass false to
                // the callback.
                authenticated = true;
                Console.WriteLine("Signed in: Player");
                callback(true);
            }
        }

        /// <summary>
        /// The player's best reported score on each board.
        /// </summary>
        protected readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        public ILocalUser localUser { get; } = new LocalUser();

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (localUser.authenticated)
                scores[board] = Math.Max(score, scores.GetValueOrDefault(board));
            callback(localUser.authenticated);
        }

        public void ShowLeaderboardUI()
        {
            Console.WriteLine("Leaderboards: " + (scores.Count == 0 ? "no scores"
                : string.Join(", ", scores.Select(p => p.Key + ": Player " + p.Value))));
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : Local
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        /// <summary>
        /// Does nothing here, while the Google Play Games plugin keeps this configuration for the
        /// client it creates.
        /// </summary>
        public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration configuration)
        {
        }

        public static PlayGamesPlatform Activate()
        {
            UnityEngine.Social.Active = Instance;
            return Instance;
        }

        public void ShowLeaderboardUI(string board)
        {
            // Prints the score instead of opening Google Play's leaderboard screen for that board.
            Console.WriteLine("Leaderboard " + board + ": "
                + (scores.TryGetValue(board, out long score) ? "Player " + score : "no scores"));
        }
    }
}
