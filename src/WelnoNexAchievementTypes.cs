/*
 * The values are implicit, so PlayGames is 0 and each later member is one higher by position.
 * Inserting or reordering members changes what the stored numbers mean.
 */
namespace Selrolor.WelnoNex
{
    /// <summary>
    /// Stored as an integer in the achievement's "Type" property.
    /// </summary>
    public enum WelnoNexAchievementTypes
    {
        PlayGames,
        WinGames,
        WinGamesCourt1,
        WinGamesCourt2,
        WinGamesCourt3,
        WinGamesCourt4,
        WinGamesCourt5,
        MakeAce,
        MakeWinningLobs,
        MakeWinningShorts,
        CollectCash,
        CollectRackets,
        OpenStandardBag,
        OpenPremiumBag,
        OpenVIPBag,
        BuyStandardBagDiscount,
        BuyPremiumBagDiscount,
        BuyVIPBagDiscount,
        CompleteTutorialOne,
        CompleteTutorialTwo
    }
}
