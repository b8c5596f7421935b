/*
 * Shows an achievement's icon on the assigned Image. With no icon sprite or no Image assigned, the
 * current sprite is left as is.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.UI
{
    public class RecentAchievement : MonoBehaviour
    {
        [SerializeField] private Image icon;
        public void Init(WelnoNexAchievement achievement)
        {
            var iconSprite = achievement.GetAchievementIcon();
            if (iconSprite != null && icon)
            {
                icon.sprite = iconSprite;
            }
        }
    }
}
