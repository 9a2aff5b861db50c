// Stand-ins for the services the game talks to, none of which can be had here: Unity's scene
// manager, Social's sign-in and leaderboard (answers success and keeps the reported scores),
// Unity Ads (an ad is ready and ends Finished unless a test sets otherwise) and Google Play
// Games' achievements (keeps each achievement's steps and answers success).
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Host.pendingScene = sceneName;

        public static Scene GetActiveScene() => new Scene { name = Host.activeScene };
    }
}

namespace UnityEngine.SocialPlatforms
{
    public sealed class LocalUser
    {
        public void Authenticate(Action<bool> callback) => callback(true);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        internal static readonly Dictionary<string, List<long>> boards = new Dictionary<string, List<long>>();

        public static SocialPlatforms.LocalUser localUser { get; } = new SocialPlatforms.LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!boards.ContainsKey(board))
            {
                boards[board] = new List<long>();
            }
            boards[board].Add(score);
            callback(true);
        }

        /// <summary>Prints each board with its scores, highest first.</summary>
        public static void ShowLeaderboardUI()
        {
            if (boards.Count == 0)
            {
                Debug.Log("Leaderboard: no scores reported");
            }
            foreach (var board in boards)
            {
                Debug.Log("Leaderboard " + board.Key + ": " + string.Join(", ", board.Value.OrderByDescending(s => s)));
            }
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished,
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        internal static bool ready = true;
        internal static ShowResult result = ShowResult.Finished;

        public static bool IsReady(string placementId) => ready;

        public static void Show(string placementId, ShowOptions options) => options.resultCallback?.Invoke(result);
    }
}

namespace GooglePlayGames
{
    public sealed class PlayGamesPlatform
    {
        internal static readonly Dictionary<string, int> steps = new Dictionary<string, int>();

        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public static PlayGamesPlatform Activate() => Instance;

        /// <summary>Keeps the steps and prints the new total, as a notification would show it.</summary>
        public void IncrementAchievement(string achievementID, int stepsToIncrement, Action<bool> callback)
        {
            steps[achievementID] = steps.GetValueOrDefault(achievementID) + stepsToIncrement;
            UnityEngine.Debug.Log("Achievement " + achievementID + ": " + steps[achievementID] + " steps");
            callback(true);
        }
    }
}
