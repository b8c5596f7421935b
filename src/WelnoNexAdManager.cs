namespace Selrolor.WelnoNex
{
    public static class WelnoNexAdManager
    {
        /// <summary>
        /// Shows an interstitial when one is loaded; premium players never see one.
        /// </summary>
        public static void ShowAdIfPossible()
        {
            WelnoNexProfileData profile = UserDataManager.Instance.ProfileManager.UserProfile;
            if (profile != null && profile.IsPremium)
            {
                return;
            }

            if (AdinCube.Interstitial.IsReady())
            {
                AdinCube.Interstitial.Show();
            }
        }
    }
}
