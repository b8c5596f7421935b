/*
 * Implements the saga map event callbacks by only writing a log line for each; no popup, purchase
 * or level start happens.
 */
using Selrolor.WelnoNex.SagaMap.DataStructures;
using UnityEngine;

namespace Selrolor.WelnoNex.SagaMap
{
    public class SagaMapDebugEventHandler : MonoBehaviour, ISagaMapEventHandler
    {
        /// <summary>
        /// levelInfo must not be null, since its LevelIndex is read for the message.
        /// </summary>
        public void OpenLevelPopup(LevelInfo levelInfo)
        {
            Debug.LogFormat("LevelPoint {0} clicked, should open the level popup now", levelInfo.LevelIndex);
        }

        public void PlayLevel(LevelInfo levelInfo)
        {
            Debug.LogFormat("Play level {0}", levelInfo.LevelIndex);
        }

        public void OpenHeartsPopup()
        {
            Debug.Log("HeartsPanel clicked");
        }

        public void BuyRefill()
        {
            Debug.Log("Buy refill clicked");
        }

        public void DisplayInfiniteEnergyIAP()
        {
            Debug.Log("Infinite energy clicked");
        }
    }
}
