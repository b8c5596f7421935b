/*
 * Wraps one leaderboard entry for the score list. It copies rank and score, keeps the list index
 * that GetNumber returns, and picks the profile object the row will show.
 */
using Selrolor.UI;

namespace Selrolor.WelnoNex
{
    public class LeaderboardScoreData : IGetNumber
    {
        private int Number;

        public LeaderboardScoreData(Selrolor.Belvinia.Entities.Score score, int number)
        {
            Number = number;
            // A missing rank or value becomes 0 through GetValueOrDefault.
            Rank = score.Rank.GetValueOrDefault();
            Score = score.Value.GetValueOrDefault();
            
            // For the local user's own entry, the existing UserProfile instance is reused rather
            // than wrapping score.Profile in a new WelnoNexProfileData.
            if (score.ProfileId == UserDataManager.Instance.ProfileManager.UserProfile.Id)
            {
                Profile = UserDataManager.Instance.ProfileManager.UserProfile;
            }
            else
            {
                Profile = new WelnoNexProfileData(score.Profile);
            }
        }

        public int Rank { get; private set; }
        public long Score { get; private set; }
        public WelnoNexProfileData Profile { get; private set; }

        public int GetNumber()
        {
            return Number;
        }
    }
}
