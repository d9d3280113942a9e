// Stand-in for the Google Play Games plugin for Unity: PlayGamesPlatform over the in-memory Social
// stand-in (UnityEngine.SocialPlatforms.cs), plus the types the game's declarations name, declared only.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
        public EventsClient Events { get; } = new EventsClient();

        /// <summary>Makes Play Games the Social platform, so the local player can sign in.</summary>
        public static PlayGamesPlatform Activate()
        {
            Social.active = true;
            return Instance;
        }

        /// <summary>For tests: signs out and forgets scores, achievements and events.</summary>
        public static void Reset()
        {
            Social.active = false;
            Social.user.authenticated = false;
            Social.boards.Clear();
            Social.achievements.Clear();
            Instance.Events.counts.Clear();
        }

        /// <summary>
        /// Logs the board's scores, best first, where the plugin opens its leaderboard screen.
        /// </summary>
        public void ShowLeaderboardUI(string leaderboardId)
        {
            var scores = Social.Board(leaderboardId);
            Debug.Log("Leaderboard " + leaderboardId + ": " + (scores.Length == 0 ? "no scores yet"
                : string.Join(", ", scores.Select((s, i) => (i + 1) + ". " + s.formattedValue))));
        }
    }

    public class EventsClient
    {
        internal readonly Dictionary<string, uint> counts = new Dictionary<string, uint>();

        public void IncrementEvent(string eventId, uint stepsToIncrement)
        {
            counts.TryGetValue(eventId, out var n);
            counts[eventId] = n + stepsToIncrement;
            Debug.Log("Play Games event " + eventId + " = " + counts[eventId]);
        }
    }

    public class PlayGamesUserProfile
    {
        /// <summary>
        /// The arguments are dropped here, while the plugin's profile keeps the name, id and avatar
        /// URL.
        /// </summary>
        protected PlayGamesUserProfile(string displayName, string playerId, string avatarUrl) { }
    }

    public interface TokenClient { }
}

namespace GooglePlayGames.BasicApi
{
    public enum ResponseStatus
    {
        Success = 1,
        SuccessWithStale = 2,
        LicenseCheckFailed = -1,
        InternalError = -2,
        NotAuthorized = -3,
        VersionUpdateRequired = -4,
        Timeout = -5,
    }

    /// <summary>
    /// Only four of the plugin's status codes are declared, with its numbers.
    /// </summary>
    public enum CommonStatusCodes { SuccessCached = -1, Success = 0, SignInRequired = 4, InternalError = 8 }
    public class PlayerStats { }
    public struct PlayGamesClientConfiguration { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation { }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration { }
}
