using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Events;
using UnityEngine;
using GooglePlayGames.Native;

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Values start at 1 and are fixed, so they can be passed to the native layer.
    /// </summary>
    public enum LeaderboardStart
    {
        /// <summary>
        /// Start with the highest scores in the leaderboard.
        /// </summary>
        TopScores = 1,

        /// <summary>
        /// Start with the player's score in the leaderboard.
        /// </summary>
        PlayerCentered = 2,
    }

    public enum LeaderboardTimeSpan
    {
        /// <summary>
        /// Leaderboard scoped to current day.
        /// </summary>
        Daily = 1,

        /// <summary>
        /// Leaderboard scoped to current week.
        /// </summary>
        Weekly = 2,

        /// <summary>
        /// Leaderboard has no time scope.
        /// </summary>
        AllTime = 3,
    }

    public enum LeaderboardCollection
    {
        /// <summary>
        /// Leaderboard for all players.
        /// </summary>
        Public = 1,

        /// <summary>
        /// Leaderboard for social.
        /// </summary>
        Social = 2,
    }

    /// <summary>
    /// Controls whether cached data is allowed.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// If connected to the internet, read from network if the disk-backed cache is older
        /// than a platform-determined period.
        /// Always read from disk-backed cache if no network connection is available.
        /// </summary>
        ReadCacheOrNetwork = 0,

        /// <summary>
        /// Read data from the network only. The disk-backed cache is not used in this case.
        /// Will return an error if a network connection is not available.
        /// </summary>
        ReadNetworkOnly = 1,
    }

    /// <summary>
    /// Invoked when a multiplayer invitation arrives, with a flag saying whether to accept it
    /// automatically.
    /// </summary>
    public delegate void InvitationReceivedDelegate(
        GooglePlayGames.BasicApi.Multiplayer.Invitation invitation, bool shouldAutoAccept);
}
