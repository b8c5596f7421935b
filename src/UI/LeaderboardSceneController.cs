/*
 * Drives the leaderboard scene's four tabs, each backed by its own tab controller. Start checks
 * that the enum matches the configured tabs, slides the UI in, opens the Global tab and registers
 * the back action. TabbedWindow reports tab changes through SwitchedTab. That hides the controller
 * shown before and shows the new one in the tab's color, tracking it in currentLeaderboardTab. The
 * back action slides the group out and then returns to the previous scene.
 */
using System.CodeDom.Compiler;
using Facebook.Unity;
using UnityEngine;

namespace Selrolor.WelnoNex.UI
{
    public class LeaderboardSceneController : TabbedWindow
    {
        [SerializeField] private LeaderboardGlobalController globalController;
        [SerializeField] private LeaderboardNationalController nationalController;
        [SerializeField] private LeaderboardFriendsController friendsController;
        [SerializeField] private LeaderboardLeagueController leagueController;
        [SerializeField] private GroupSlider groupSlider;

        private LeaderboardTabController currentLeaderboardTab;

        /// <summary>
        /// Member order must match the order of the tabs array, because tab indices are cast
        /// straight to this enum.
        /// </summary>
        private enum LeaderboardSceneTabs
        {
            League,
            Friends,
            National,
            Global
        }

        void Start()
        {
            // If the counts differ, setup stops here: nothing slides in, no tab opens and no back
            // action is registered.
            if (System.Enum.GetNames(typeof(LeaderboardSceneTabs)).Length != tabs.Length)
            {
                Debug.LogError("Tabs not setup properly");
                return;
            }

            groupSlider.SlideIn();
            InitTabbedWindow(typeof(LeaderboardSceneTabs), (int) LeaderboardSceneTabs.Global);
            BackButtonManager.Instance.SetBaseBackAction(GoBack);
        }

        protected override void SwitchedTab(int number, Color tabColor)
        {
            SwitchTab((LeaderboardSceneTabs) number, tabColor);
        }

        void SwitchTab(LeaderboardSceneTabs tab, Color tabColor)
        {
            // currentLeaderboardTab is null only before the first switch, so there is nothing to
            // hide yet.
            if (currentLeaderboardTab != null)
            {
                currentLeaderboardTab.Hide();
            }
            
            switch (tab)
            {
                case LeaderboardSceneTabs.League:
                    leagueController.Show(tabColor);
                    currentLeaderboardTab = leagueController;
                    break;
                case LeaderboardSceneTabs.Friends:
                    friendsController.Show(tabColor);
                    currentLeaderboardTab = friendsController;
                    break;
                case LeaderboardSceneTabs.National:
                    nationalController.Show(tabColor);
                    currentLeaderboardTab = nationalController;
                    break;
                case LeaderboardSceneTabs.Global:
                    globalController.Show(tabColor);
                    currentLeaderboardTab = globalController;
                    break;
            }
        }

        void GoBack()
        {
            // Loading the previous scene is deferred until the slide-out finishes.
            groupSlider.SlideOut(WelnoNexSceneManager.LoadPreviousScene);
        }
    }
}
