/*
 * Profile for a computer opponent. The constructor picks a random skin from the item manager's
 * "Skin" customization items. The level and progress members return fixed values, and the name,
 * picture, locale, racket and other customization slots are plain settable storage with no
 * persistence. UserDataManager.Instance must be ready before an instance is built.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Selrolor.WelnoNex
{
    public class WelnoNexAIProfileData : WelnoNexProfileBaseData
    {
        public WelnoNexAIProfileData()
        {
            // Reads the shared item manager at construction, so an empty "Skin" category only logs
            // an error and leaves CustomizationSkin null.
            List<CustomizationItemData> customizationSkinItems = UserDataManager.Instance.ItemManager.GetCustomizationItemsFromCategory("Skin");

            if (customizationSkinItems.Count > 0)
            {
                // Random.Range with int arguments excludes the upper bound, so every skin in the
                // list can be chosen and the index stays in range.
                this.CustomizationSkin = customizationSkinItems[UnityEngine.Random.Range(0, customizationSkinItems.Count)].Item.Label;
            }
            else
            {
                Debug.LogError("No skin customization items");
            }
        }

        /// <summary>
        /// Always level 1, regardless of any experience.
        /// </summary>
        public override int GetCurrentLevel()
        {
            return 1;
        }

        /// <summary>
        /// Defaults to "PlayerAI" until a caller sets a name.
        /// </summary>
        private string name = "PlayerAI";
        public override string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        /// <summary>
        /// The picture and the locale start null until set.
        /// </summary>
        private Sprite facebookPicture = null;
        public override Sprite FacebookPicture
        {
            get
            {
                return facebookPicture;
            }
            set
            {
                facebookPicture = value;
            }
        }
        private string countryLocale = null;
        public override string CountryLocale
        {
            get
            {
                return countryLocale;
            }
            set
            {
                countryLocale = value;
            }
        }

        /// <summary>
        /// Fixed at 1, like CurrentLevelProgress below; neither reflects any stored experience.
        /// </summary>
        public override int ExpToNextLevel
        {
            get
            {
                return 1;
            }
        }

        public override int CurrentLevelProgress
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Every equipment and customization slot except the skin starts null and changes only when
        /// a caller assigns it.
        /// </summary>
        public override string EquippedRacket
        {
            get;
            set;
        }

        public override string CustomizationSkin
        {
            get;
            set;
        }

        public override string CustomizationShirtMale
        {
            get;
            set;
        }

        public override string CustomizationShirtFemale
        {
            get;
            set;
        }

        public override string CustomizationTrousersMale
        {
            get;
            set;
        }

        public override string CustomizationTrousersFemale
        {
            get;
            set;
        }

        public override string CustomizationShoesMale
        {
            get;
            set;
        }

        public override string CustomizationShoesFemale
        {
            get;
            set;
        }

        public override string CustomizationWristbandsMale
        {
            get;
            set;
        }

        public override string CustomizationWristbandsFemale
        {
            get;
            set;
        }

        public override string CustomizationHatMale
        {
            get;
            set;
        }

        public override string CustomizationHatFemale
        {
            get;
            set;
        }

        public override string CustomizationHairMale
        {
            get;
            set;
        }

        public override string CustomizationHairFemale
        {
            get;
            set;
        }
    }
}
