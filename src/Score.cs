/*
 * Keeps the current score on a label and, on the detector's Hit event, shows the final score,
 * updates the lifetime and today's bests, and reports to the leaderboard. Each Fit event adds one
 * point, capped at maxScore. The lifetime best is kept in PlayerPrefs under one key per play mode,
 * while today's bests live in a static dictionary per play mode, so they outlast scene loads but
 * not an app restart.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using System;

public class Score : MonoBehaviour
{
    [SerializeField]
    private Text finalScoreLabel;
    
    [SerializeField]
    private Text bestScorelabel;

    private Text scoreLabel;
    private int score;
    private int bestScore;
    private const int maxScore = 999999999;

    
    
    // TODAY BEST SCORE
    
    private static Dictionary<PlayMode, int> todayBestScores = new Dictionary<PlayMode, int>
    {
        { PlayMode.Casual, 0 },
        { PlayMode.Double, 0 },
        { PlayMode.Rotate, 0 },
        { PlayMode.Switch, 0 },
    };

    private static Action<bool> vi;

    public static int TodayBestScore
    {
        get
        {
            return todayBestScores[ArcadeSelect.PlayMode];
        }

        private set
        {
            todayBestScores[ArcadeSelect.PlayMode] = value;
        }
    }    
    
    // BEST SCORE

    private string BestScoreKey
    {
        get
        {
            // A play mode named Casual, for example, gives the key "CasualBestScore".
            return ArcadeSelect.PlayMode + "BestScore";
        }
    }

    private int BestScore
    {
        set
        {
            bestScore = score;
            PlayerPrefs.SetInt(BestScoreKey, bestScore);
        }
    }
    
    public event Action<int> NewBestScore;

    
    private void Start()
    {
        scoreLabel = GetComponent<Text>();
        scoreLabel.text = score.ToString();

        bestScore = PlayerPrefs.GetInt(BestScoreKey);

        var collisionDetector = CollisionDetector.Instance;

        collisionDetector.Fit += () =>
        {
            score = Mathf.Clamp(score + 1, 0, maxScore);
            scoreLabel.text = score.ToString();
        };

        collisionDetector.Hit += () =>
        {
            finalScoreLabel.text = score.ToString();

            // The lifetime best is stored before NewBestScore fires, so handlers receive the new
            // value.
            if (score > bestScore)
            {
                BestScore = score;
                OnNewBestScore(bestScore);
            }

            if (score > TodayBestScore)
            {
                TodayBestScore = score;
            }

            bestScorelabel.text = bestScore.ToString();
            
            AddScoreToLeaderboard();
        };
    }

    private void OnNewBestScore(int value)
    {
        NewBestScore?.Invoke(value);
    }

    private void AddScoreToLeaderboard()
    {
        if (!Social.localUser.authenticated)
            return;

        // Only today's best for the current play mode is reported, not the score just finished,
        // and only when the user is signed in.
        Social.ReportScore(TodayBestScore, PlayGamesController.LeaderboardID,
           success =>
           {

           });
    }
}
