using System;
using Selrolor.Belvinia.Entities;
using Selrolor.WelnoNex.BelviniaServices;

namespace Selrolor.WelnoNex
{
    /// <summary>
    /// Wraps the loaded profile in the game's profile data and relays its updates.
    /// </summary>
    public class WelnoNexProfileManager : ProfileManager
    {
        public Action<WelnoNexProfileData> UserProfileUpdated;

        public WelnoNexProfileData UserProfile { get; private set; }

        /// <summary>
        /// Each load (the first login, or a reload after linking an account) builds a new profile
        /// data object.
        /// </summary>
        protected override void LoadProfileData(Profile profile)
        {
            UserProfile = new WelnoNexProfileData(profile, this);
            UserProfile.ProfileUpdated += OnUserProfileUpdated;

            base.LoadProfileData(profile);
        }

        /// <summary>
        /// Runs once resources are loaded, since the level needs the levels config.
        /// </summary>
        public void InitializeProfileValues()
        {
            string locale = LocaleHelper.GetLocale();
            if (UserProfile.CountryLocale != locale)
            {
                UserProfile.CountryLocale = locale;
            }

            UserProfile.UpdateLevel();
        }

        private void OnUserProfileUpdated(WelnoNexProfileData profileData)
        {
            if (UserProfileUpdated != null)
            {
                UserProfileUpdated(profileData);
            }
        }
    }
}
