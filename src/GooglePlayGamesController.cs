using UnityEngine;
using GooglePlayGames;

/// <summary>
/// Signs the player in to Play Games, shows the achievements, and reports a round's score and the
/// achievements it earns.
/// </summary>
public class GooglePlayGamesController : MonoBehaviour
{
    public static GooglePlayGamesController instance;
    private PlayGamesPlatform platform;
    private string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";
    // The achievement at each index is earned by a score of at least the number at that index.
    private string[] ACHIEVEMENT_IDS = { "YOUR_ACHIEVEMENT_ID_1", "YOUR_ACHIEVEMENT_ID_2", "YOUR_ACHIEVEMENT_ID_3" };
    private int[] ACHIEVEMENT_SCORES = { 1, 10, 25 };

    void Awake()
    {
        instance = this;
        platform = new PlayGamesPlatform();
    }

    public PlayGamesPlatform GetPlatform()
    {
        return platform;
    }

    public void SignIn()
    {
        platform.Authenticate((bool iSuccess) => Debug.Log("Play Games sign-in: " + iSuccess));
    }

    /// <summary>
    /// Signs in first when the player isn't signed in.
    /// </summary>
    public void ShowAchievements()
    {
        if (platform.IsAuthenticated())
        {
            platform.ShowAchievementsUI();
            return;
        }
        platform.Authenticate((bool iSuccess) =>
        {
            if (iSuccess)
            {
                platform.ShowAchievementsUI();
            }
        });
    }

    public void ReportScoresAndAchievements(int iScore)
    {
        if (!platform.IsAuthenticated())
        {
            return;
        }
        platform.ReportScore(iScore, LEADERBOARD_ID);
        for (int i = 0; i < ACHIEVEMENT_SCORES.Length; i++)
        {
            if (iScore >= ACHIEVEMENT_SCORES[i])
            {
                platform.UnlockAchievement(ACHIEVEMENT_IDS[i]);
            }
        }
    }
}
