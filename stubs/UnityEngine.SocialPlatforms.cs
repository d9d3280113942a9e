// Stand-in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms) with Google Play Games
// as the active platform: once PlayGamesPlatform.Activate() has run, Authenticate signs in one local
// player; scores, achievement progress and events are kept in memory for this run (PlayGamesPlatform.Reset
// clears them). A board keeps each player's best score and lists them best first; the game posts race
// times, so lower is better.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }

    public interface IScore
    {
        long value { get; }
        string formattedValue { get; }
    }

    internal class LocalUser : ILocalUser
    {
        public string id { get { return authenticated ? "local-player" : "0"; } }
        public bool authenticated { get; internal set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = Social.active;
            callback(authenticated);
        }
    }

    internal class Score : IScore
    {
        public long value { get; set; }
        public string formattedValue { get { return value.ToString(); } }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        internal static bool active;
        internal static readonly LocalUser user = new LocalUser();
        internal static readonly Dictionary<string, Dictionary<string, Score>> boards = new Dictionary<string, Dictionary<string, Score>>();
        internal static readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

        public static ILocalUser localUser { get { return user; } }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (user.authenticated)
            {
                if (!boards.TryGetValue(board, out var best)) boards[board] = best = new Dictionary<string, Score>();
                if (!best.TryGetValue(user.id, out var old) || score < old.value) best[user.id] = new Score { value = score };
            }
            callback?.Invoke(user.authenticated);
        }

        /// <summary>Progress only rises, as on Play Games: 0 reveals, 100 unlocks.</summary>
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (user.authenticated)
            {
                achievements.TryGetValue(achievementID, out var old);
                achievements[achievementID] = Math.Max(old, progress);
            }
            callback?.Invoke(user.authenticated);
        }

        public static void LoadScores(string leaderboardID, Action<IScore[]> callback)
        {
            callback(user.authenticated ? Board(leaderboardID) : new IScore[0]);
        }

        internal static IScore[] Board(string id)
        {
            return boards.TryGetValue(id, out var list) ? list.Values.OrderBy(s => s.value).ToArray<IScore>() : new IScore[0];
        }

        public static void ShowAchievementsUI()
        {
            Debug.Log("Achievements: " + (achievements.Count == 0 ? "none yet"
                : string.Join(", ", achievements.Select(a => a.Key + (a.Value >= 100 ? " unlocked" : " revealed")))));
        }
    }
}
