/*
 * Reports to Unity's Social API: achievement progress by AchievementCode, and the player's total
 * stars to the stars leaderboard. The callbacks ignore whether a report succeeded.
 */
using System.Collections.Generic;
using UnityEngine;

public class GoogleServiceManager : MonoBehaviour
{
    public static GoogleServiceManager Instance { get; set; }
    const string LeaderboardStars = "leaderboard_stars";
    static Dictionary<AchievementCode, string> AchievementIds = new Dictionary<AchievementCode, string>()
    {
        { AchievementCode.Resilience, "achievement_resilience" },
        { AchievementCode.Perfectionist, "achievement_perfectionist" }
    };

    void Awake()
    {
        Instance = this;
    }

    public void IncrementAchievement(AchievementCode code, int steps)
    {
        // steps is passed as the progress value for that achievement id.
        Social.ReportProgress(AchievementIds[code], steps, (bool success) => { });
    }

    public void SetStar()
    {
        Social.ReportScore(GameManager.Instance.StarCount, LeaderboardStars, (bool success) => { });
    }
}
