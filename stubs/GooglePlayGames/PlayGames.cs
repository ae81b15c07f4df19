// Stand-in for the Play Games plugin: the platform hands each call to the client that
// PlayGamesClientFactory makes; the Android client signs in as a local player at once and prints
// what it would send to the service.
using System;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        private IPlayGamesClient client = PlayGamesClientFactory.GetPlatformPlayGamesClient();

        public void Authenticate(Action<bool> iCallback)
        {
            client.Authenticate(iCallback);
        }

        public bool IsAuthenticated()
        {
            return client.IsAuthenticated();
        }

        public void ReportScore(long iScore, string iLeaderboardId)
        {
            client.SubmitScore(iLeaderboardId, iScore);
        }

        public void UnlockAchievement(string iAchievementId)
        {
            client.UnlockAchievement(iAchievementId);
        }

        public void ShowAchievementsUI()
        {
            client.ShowAchievementsUI();
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public interface IPlayGamesClient
    {
        void Authenticate(Action<bool> iCallback);
        bool IsAuthenticated();
        void SubmitScore(string iLeaderboardId, long iScore);
        void UnlockAchievement(string iAchievementId);
        void ShowAchievementsUI();
    }
}

namespace GooglePlayGames.Android
{
    public class AndroidClient : IPlayGamesClient
    {
        private bool authenticated;

        public void Authenticate(Action<bool> iCallback)
        {
            // Sign-in here always succeeds, shows no prompt and calls back before returning; the
            // plugin's sign-in can fail or be cancelled and calls back later.
            authenticated = true;
            Console.WriteLine("Play Games: signed in as the local player");
            iCallback(true);
        }

        public bool IsAuthenticated()
        {
            return authenticated;
        }

        public void SubmitScore(string iLeaderboardId, long iScore)
        {
            Console.WriteLine("Play Games: score " + iScore + " sent to " + iLeaderboardId);
        }

        public void UnlockAchievement(string iAchievementId)
        {
            Console.WriteLine("Play Games: achievement " + iAchievementId + " unlocked");
        }

        public void ShowAchievementsUI()
        {
            Console.WriteLine("Play Games: achievements shown");
        }
    }
}
