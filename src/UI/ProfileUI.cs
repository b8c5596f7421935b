/*
 * Fills a profile panel's name, level, avatar, country flag and experience bar from a profile. The
 * name, level, slider and progress text are optional, while the avatar and flag images must be
 * assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Selrolor.WelnoNex.UI
{
	public class ProfileUI : MonoBehaviour
	{
		[SerializeField]
		private Text name;
		[SerializeField]
		private Image flag;
		[SerializeField]
		private Image facebookPicture;
		[SerializeField]
		private TextMeshProUGUI level;
		[SerializeField]
		private Sprite defaultAvatar;
        [SerializeField]
        private Slider experienceSlider;
        [SerializeField]
        private TextMeshProUGUI experienceProgress;

        private void Start()
		{
		}

        public void UpdateProfileData(WelnoNexProfileBaseData profile)
        {
            // Unity's object check treats unassigned references as false, so panels without a name
            // or level field skip them.
            if (name)
            {
                name.text = profile.Name;
            }

            if (level)
            {
                level.text = profile.GetCurrentLevel().ToString();
            }

            if (profile.FacebookPicture == null)
            {
                facebookPicture.sprite = defaultAvatar;
            }
            else
            {
                facebookPicture.sprite = profile.FacebookPicture;
            }

            // Flags load from Resources by country locale; a missing sprite makes the image fully
            // transparent instead of a plain white rectangle.
            flag.sprite = Resources.Load<Sprite>("CountryFlags/flag_" + profile.CountryLocale);

            if (flag.sprite != null)
            {
                flag.color = Color.white;
            }
            else
            {
                flag.color = Color.clear;
            }

            if (experienceSlider != null)
            {
                // Max is set before value because Slider clamps value to its range; e.g. progress
                // 250 of 1000 shows 250/1000.
                experienceSlider.maxValue = profile.ExpToNextLevel;
                experienceSlider.value = profile.CurrentLevelProgress;

                if (experienceProgress != null)
                {
                    experienceProgress.text = string.Format("{0}/{1}", experienceSlider.value, experienceSlider.maxValue);
                }
            }
        }
    }
}
