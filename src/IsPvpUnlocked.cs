namespace Selrolor.WelnoNex
{
    /// <summary>
    /// Online matches open once the last tutorial part of the saga map is finished, or through the debug option.
    /// </summary>
    public static class IsPvpUnlocked
    {
        public static bool Check()
        {
            if (SROptions.Current.PvpUnlocked)
            {
                return true;
            }

            WelnoNexProfileData profile = UserDataManager.Instance.ProfileManager.UserProfile;
            return profile != null && profile.FinishedTutorialPartFour;
        }
    }
}
