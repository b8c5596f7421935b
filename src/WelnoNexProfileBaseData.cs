/*
 * Defines an abstract player profile with a name, picture, locale, level progress, an equipped
 * racket and gendered customization item ids, all stored by concrete subclasses. Listeners
 * subscribe through one callback property, and derived classes raise it with the protected
 * notifier.
 */
using System;
using UnityEngine;

namespace Selrolor.WelnoNex
{
    public abstract class WelnoNexProfileBaseData
    {
        public abstract String Name { get; set; }
        public abstract Sprite FacebookPicture { get; set; }
        public abstract String CountryLocale { get; set; }
        public abstract Int32 ExpToNextLevel { get; }
        public abstract Int32 CurrentLevelProgress { get; }

        public abstract Int32 GetCurrentLevel();

        public abstract String EquippedRacket { get; set; }
        public abstract String CustomizationSkin { get; set; }
        public abstract String CustomizationShirtMale { get; set; }
        public abstract String CustomizationShirtFemale { get; set; }
        public abstract String CustomizationTrousersMale { get; set; }
        public abstract String CustomizationTrousersFemale { get; set; }
        public abstract String CustomizationShoesMale { get; set; }
        public abstract String CustomizationShoesFemale { get; set; }
        public abstract String CustomizationWristbandsMale { get; set; }
        public abstract String CustomizationWristbandsFemale { get; set; }
        public abstract String CustomizationHatMale { get; set; }
        public abstract String CustomizationHatFemale { get; set; }
        public abstract String CustomizationHairMale { get; set; }
        public abstract String CustomizationHairFemale { get; set; }

        protected WelnoNexProfileBaseData()
        {
        }

        /// <summary>
        /// Holds one delegate, so assigning replaces any earlier listener while += combines them.
        /// </summary>
        public Action<WelnoNexProfileBaseData> BaseProfileUpdated { get; set; }

        protected void NotifyBaseProfileUpdated()
        {
            // The null check skips the call when nobody has subscribed, which avoids a
            // NullReferenceException.
            if (BaseProfileUpdated != null)
            {
                BaseProfileUpdated(this);
            }
        }

        /// <summary>
        /// A null or empty skin counts as male; otherwise the skin id's prefix decides, so "Male2"
        /// gives true and "Female2" gives false.
        /// </summary>
        public Boolean isMale { get { return String.IsNullOrEmpty(CustomizationSkin) ? true : CustomizationSkin.StartsWith("Male"); } }
    }
}
