/*
 * Shows a countdown to the global leaderboard's expiry. Start fetches the leaderboard once, and if
 * it has an expiry date, the ready flag lets Update rewrite the text each frame as that date minus
 * the user data manager's current time. If the fetch fails or no expiry is set, the text is never
 * written.
 */
using UnityEngine;
using TMPro;
using System;
using System.Collections;
using I2.Loc;
using Selrolor.WelnoNex.BelviniaServices;

namespace Selrolor.WelnoNex
{
    public class LeaderboardsExpirationChecker : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI timeLeft;
        private DateTime expirationDate;
        /// <summary>
        /// Set only after a successful fetch that includes an expiry; cleared when time runs out so
        /// Update stops.
        /// </summary>
        private bool ready = false;

        private void Start()
        {
            StartCoroutine(CheckLeaderboardExpirationDate());
        }

        private IEnumerator CheckLeaderboardExpirationDate()
        {
            LeaderboardManager.GetScheduledLeaderboardByNameFlow leaderboardFlow = new LeaderboardManager.GetScheduledLeaderboardByNameFlow();
            yield return leaderboardFlow.GetScheduledLeaderboardByName(LeaderboardManager.GLOBAL_LEADERBOARD_NAME);
            if(leaderboardFlow.Error == null)
            {
                if(leaderboardFlow.Leaderboard.Expires.HasValue)
                {
                    expirationDate = leaderboardFlow.Leaderboard.Expires.Value;
                    ready = true;
                }
            }
        }

        private void Update()
        {
            if(ready)
            {
                TimeSpan secondsLeft = expirationDate - UserDataManager.Instance.GetCurrentTime();
                // Once the expiry passes, the last written text stays on screen and the expiry is
                // logged once.
                if (secondsLeft.TotalSeconds < 0.0f)
                {
                    Debug.Log("Leaderboard expired");
                    ready = false;
                }
                else
                {
                    // Fills the localized format with TimeSpan components: 1 day 2:03:04 left
                    // gives 1, 2, 3, 4. Hours, Minutes and Seconds stay within their day, hour and
                    // minute ranges.
                    timeLeft.text = string.Format(ScriptLocalization.LEADERBOARDS_TIME_LEFT, secondsLeft.Days, secondsLeft.Hours, secondsLeft.Minutes, secondsLeft.Seconds);
                }
            }
        }
    }
}
