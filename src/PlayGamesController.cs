/*
 * Sets up the Play Games platform once per process and exposes UI entry points that sign the user
 * in if needed before acting. SignInAndExecute puts each action behind authentication and a click
 * lock. ShowLeaderboard reports today's best score to the board for the current
 * ArcadeSelect.PlayMode, then opens it.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;

public class PlayGamesController : MonoBehaviour
{
    /// <summary>
    /// Static, so the setup in Start runs only once even when several instances or scene reloads
    /// call Start.
    /// </summary>
    private static bool isInitialized = false;

    /// <summary>
    /// Cleared while sign-in is pending so repeated taps don't start overlapping authentications;
    /// every path restores it.
    /// </summary>
    private bool canClick = true;

    void Start()
    {
        if (isInitialized)
        {
            return;
        }

        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();
        isInitialized = true;
    }

    private void SignInAndExecute(System.Action action)
    {
        if (!canClick)
        {
            return;
        }
        canClick = false;

        // When signed out, the action runs only after successful authentication; on failure it is
        // dropped, but the lock is still released.
        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate(success =>
            {
                if (success)
                {
                    action?.Invoke();
                }
                canClick = true;
            });
        }
        else
        {
            action?.Invoke();
            canClick = true;
        }
    }

    public void ShowLeaderboard()
    {
        SignInAndExecute(delegate
        {
            // The report result is ignored; the leaderboard UI opens right after the report is
            // issued.
            Social.ReportScore(Score.TodayBestScore, LeaderboardID,
                delegate (bool _)
                {
                });
            PlayGamesPlatform.Instance.ShowLeaderboardUI(LeaderboardID);
        });
    }

    public void ShowAllLeaderboards()
    {
        SignInAndExecute(delegate
        {
            Social.ShowLeaderboardUI();
        });
    }

    public static string LeaderboardID
    {
        get
        {
            string leaderboardId = string.Empty;
            // Looked up on each call, so the id follows whichever mode is selected at that moment.
            switch (ArcadeSelect.PlayMode)
            {
                case PlayMode.Casual:
                    leaderboardId = "LEADERBOARD_ID_CASUAL";
                    break;
                case PlayMode.Double:
                    leaderboardId = "LEADERBOARD_ID_DOUBLE";
                    break;
                case PlayMode.Rotate:
                    leaderboardId = "LEADERBOARD_ID_ROTATE";
                    break;
                case PlayMode.Switch:
                    leaderboardId = "LEADERBOARD_ID_SWITCH";
                    break;
                default:
                    break;
            }
            return leaderboardId;
        }
    }

}
