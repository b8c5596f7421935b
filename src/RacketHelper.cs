/*
 * Loads a racket's icon sprite from Resources under RacketRewardsIcons/ by its label and reports
 * whether one was found; on false, iconSprite is null.
 */
using Selrolor.WelnoNex.UI;
using UnityEngine;

namespace Selrolor.WelnoNex
{
    public static class RacketHelper
    {
        private static readonly string RacketsIconsPath = "RacketRewardsIcons/";

        public static bool GetRacketIcon(string racketLabel, out Sprite iconSprite)
        {
            iconSprite = Resources.Load<Sprite>(RacketsIconsPath + racketLabel);
            return iconSprite != null;
        }
    }
}
