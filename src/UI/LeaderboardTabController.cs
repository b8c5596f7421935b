/*
 * Drives one leaderboard tab, which starts with its canvas group at zero alpha and with its reward
 * rows cleared. Show stores the tab colour that LoadRewards later passes to each reward row it
 * instantiates. Subclasses call LoadExpirationDate to start a per-frame countdown in Update, which
 * rewrites the time-left text until the expiry passes.
 */
using System;
using System.Collections.Generic;
using I2.Loc;
using Selrolor.Belvinia.Entities;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.UI
{
    public class LeaderboardTabController : MonoBehaviour
    {
        [SerializeField]
        protected LeaderboardScoreItem playerScore;

        [SerializeField]
        protected Button playerButton;

        [SerializeField]
        protected CanvasGroup canvasGroup;

        [SerializeField]
        private Transform rewardPrefab;

        [SerializeField]
        private Transform rewardsContent;

        [SerializeField]
        private TextMeshProUGUI timeLeft;

        protected Color tabColor;
        protected int? playerRank = null;

        private DateTime expirationDate;
        /// <summary>
        /// Gates Update. LoadExpirationDate sets it, and Update clears it once the countdown goes
        /// negative, after which the text keeps its last value.
        /// </summary>
        private bool leaderboardReady = false;

        protected virtual void Awake()
        {
            canvasGroup.alpha = 0f;
            DestroyRewards();
        }

        public virtual void Show(Color color)
        {
            gameObject.SetActive(true);

            tabColor = color;
        }

        public virtual void Hide()
        {
            gameObject.SetActive(false);
        }

        protected void LoadExpirationDate(DateTime expiration)
        {
            expirationDate = expiration;

            leaderboardReady = true;
        }

        /// <summary>
        /// A null expiration leaves the countdown state unchanged.
        /// </summary>
        protected void LoadExpirationDate(DateTime? expiration)
        {
            if (expiration.HasValue)
            {
                LoadExpirationDate(expiration.Value);
            }
        }

        protected void LoadRewards(IList<RewardConfiguration> rewards)
        {
            for (int i = 0; i < rewards.Count; i++)
            {
                var item = Instantiate(rewardPrefab);
                // Passing false makes the new row take its layout from the parent instead of
                // keeping its world position.
                item.SetParent(rewardsContent, false);

                // Rows use the colour from the latest Show; before any Show, tabColor is the
                // default Color (0,0,0,0).
                item.GetComponent<LeaderboardRewardItem>().Init(rewards[i], tabColor);
            }
        }

        private void DestroyRewards()
        {
            foreach (Transform item in rewardsContent)
            {
                Destroy(item.gameObject);
            }
        }

        private void Update()
        {
            if (leaderboardReady)
            {
                // For example, 26h 3m 5s remaining shows as Days 1, Hours 2, Minutes 3, Seconds 5.
                var timeDifference = expirationDate - UserDataManager.Instance.GetCurrentTime();

                if (timeDifference.TotalSeconds < 0)
                {
                    Debug.Log("Leaderboard expired");

                    leaderboardReady = false;

                    return;
                }

                timeLeft.text = string.Format(ScriptLocalization.LEADERBOARDS_TIME_LEFT, timeDifference.Days,
                    timeDifference.Hours, timeDifference.Minutes, timeDifference.Seconds);
            }
        }
    }
}
