namespace Selrolor.WelnoNex.SagaMap
{
    public static class SagaMapRewardController
    {
        /// <summary>
        /// A level's reward counts as given once the level is complete, i.e. its index is inside the
        /// profile's saga progress.
        /// </summary>
        public static bool IsRewardGiven(int levelIndex)
        {
            WelnoNexProfileData profile = UserDataManager.Instance.ProfileManager.UserProfile;
            return profile != null && levelIndex >= 0 && levelIndex < profile.SagaMapLevelProgress.Count;
        }
    }
}
