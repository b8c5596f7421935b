/*
 * Actions the saga map UI hands back to the game: level popups, playing, hearts refills and
 * infinite energy purchase.
 */
using Selrolor.WelnoNex.SagaMap.DataStructures;

namespace Selrolor.WelnoNex.SagaMap
{
    public interface ISagaMapEventHandler
    {
        void OpenLevelPopup(LevelInfo levelInfo);
        void PlayLevel(LevelInfo levelInfo);
        void OpenHeartsPopup();
        void BuyRefill();
        void DisplayInfiniteEnergyIAP();
    }
}
