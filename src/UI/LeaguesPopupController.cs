/*
 * Popup that shows the league tiers on its Info tab and the rules on its Rules tab. Show turns on
 * the fader, registers a back action and slides the popup in. Until the tiers are built, Show also
 * clears the tier grid and initializes the tabs, starting on Info. Info builds tier rows once from
 * LeaderboardManager.Leagues. Every league except the last becomes a prefab row with an icon
 * chosen by its position, and the last fills the separate top-tier item. The league matching
 * CurrentLeagueName glows.
 */
using Selrolor.Belvinia.Entities;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.UI
{
    public class LeaguesPopupController : TabbedWindow
    {
        private enum LeaguesPopupTabs
        {
            Info,
            Rules
        }

        [SerializeField] private GameObject fader;
        [SerializeField] private Button closeButton;
        [SerializeField] private MenuSlider slider;
        [SerializeField] private Transform tierGrid;
        [SerializeField] private Transform leagueTierPrefab;
        [SerializeField] private TierItem topTier;
        [SerializeField] private GameObject tiersContent;
        [SerializeField] private GameObject rulesContent;
        [SerializeField] private Sprite lowTierIcon;
        [SerializeField] private Sprite mediumTierIcon;
        [SerializeField] private Sprite highTierIcon;
        [SerializeField] private Sprite topTierIcon;

        /// <summary>
        /// Set by LoadInfo after the first attempt to build tiers, even when there were no leagues,
        /// so later shows skip the rebuild.
        /// </summary>
        private bool initializedTiers = false;

        /// <summary>
        /// Index thresholds for tier icons, by zero-based index i: 0–3 get the low icon, 4–6
        /// medium, and 7 or above high.
        /// </summary>
        private static readonly int MEDIUM_TIER_NUMBER = 4;
        private static readonly int HIGH_TIER_NUMBER = 7;

        /// <summary>
        /// Must be set before the Info tab first builds the tiers. It is compared to League.Name
        /// only at that time.
        /// </summary>
        public string CurrentLeagueName { get; set; }

        void Start()
        {
            if (closeButton)
            {
                closeButton.onClick.AddListener(ClosePopup);
            }
        }

        public void Show()
        {
            fader.SetActive(true);

            // Lets the back action run HidePopup while the popup is open.
            BackButtonManager.Instance.AddSubBackAction(HidePopup, false);

            if (initializedTiers)
            {
                slider.Show(null);
            }
            else
            {
                // The slider is snapped to its hidden state before Show, so the first slide-in
                // starts from hidden.
                slider.HideInstantly();
                slider.Show(null);
                // Removes any children already in the grid before CreateTiers adds rows.
                DestroyTiers();
                InitTabbedWindow(typeof(LeaguesPopupTabs), (int) LeaguesPopupTabs.Info);
            }
        }

        /// <summary>
        /// Snaps the popup shut and hides both contents. Unlike HidePopup, it leaves the fader and
        /// the back action untouched.
        /// </summary>
        public void Hide()
        {
            slider.HideInstantly();
            tiersContent.SetActive(false);
            rulesContent.SetActive(false);
        }
        
        protected override void SwitchedTab(int number, Color tabColor)
        {
            SwitchTab((LeaguesPopupTabs) number);
        }

        private void SwitchTab(LeaguesPopupTabs tab)
        {
            switch (tab)
            {
                case LeaguesPopupTabs.Info:
                    LoadInfo();
                    break;
                case LeaguesPopupTabs.Rules:
                    LoadRules();
                    break;
            }
        }

        private void LoadInfo()
        {
            rulesContent.SetActive(false);

            if (!initializedTiers)
            {
                var leagues = UserDataManager.Instance.LeaderboardManager.Leagues;
                // With no leagues nothing is built, which also keeps CreateTiers from indexing
                // into an empty list.
                if (leagues.Count > 0)
                {
                    CreateTiers(leagues);
                }

                initializedTiers = true;
            }

            tiersContent.SetActive(true);
        }

        private void LoadRules()
        {
            rulesContent.SetActive(true);
            tiersContent.SetActive(false);
        }

        private void CreateTiers(System.Collections.Generic.IList<League> tiers)
        {
            // The loop stops before the last league, which is the top tier. With 9 leagues,
            // indices 0–7 become grid rows (0–3 low, 4–6 medium, 7 high), and index 8 fills
            // topTier.
            for (int i = 0; i < tiers.Count - 1; i++)
            {
                var go = Instantiate(leagueTierPrefab);
                go.SetParent(tierGrid, false);

                var tierItem = go.GetComponent<TierItem>();
                tierItem.Init(tiers[i]);

                if (tiers[i].Name == CurrentLeagueName)
                {
                    tierItem.EnableGlow();
                }

                if (i >= HIGH_TIER_NUMBER)
                {
                    tierItem.SetTierIcon(highTierIcon);
                }
                else if (i >= MEDIUM_TIER_NUMBER)
                {
                    tierItem.SetTierIcon(mediumTierIcon);
                }
                else
                {
                    tierItem.SetTierIcon(lowTierIcon);
                }
            }

            var lastTierItem = topTier.GetComponent<TierItem>();
            lastTierItem.Init(tiers[tiers.Count - 1]);
            lastTierItem.SetTierIcon(topTierIcon);
            
            if (tiers[tiers.Count - 1].Name == CurrentLeagueName)
            {
                lastTierItem.EnableGlow();
            }
            
            topTier.gameObject.SetActive(true);
        }
        
        private void DestroyTiers()
        {
            // Destroy takes effect at the end of the frame, so the children are still there to
            // enumerate during this loop.
            foreach (Transform tier in tierGrid)
            {
                Destroy(tier.gameObject);
            }
        }

        void ClosePopup()
        {
            MasterAudioHelper.PlayButtonSound();
            // Drops the most recently registered back action, which is expected to be the
            // HidePopup one from Show, before hiding.
            BackButtonManager.Instance.RemoveLastAction();
            HidePopup();
        }

        void HidePopup()
        {
            fader.SetActive(false);
            slider.Hide(null);
        }
    }
}
