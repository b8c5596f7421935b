/*
 * Runs the reward center screen as a two-tab window. Start checks that the inspector tabs match
 * the RewardCenterTabs names, opens the window on the Rewards tab, registers the back action,
 * initialises both controllers and slides the group in. Tab changes from the base class arrive in
 * SwitchedTab, which shows one controller and hides the other.
 */
using Selrolor.WelnoNex.UI;
using UnityEngine;

namespace Selrolor.WelnoNex.UI
{
    public class RewardCenterSceneController : TabbedWindow
    {
        enum RewardCenterTabs
        {
            Rewards, InviteFriends
        }

        [SerializeField] RewardCenterRewardsController rewardsController;
        [SerializeField] RewardCenterInviteFriendsController friendsController;

        [SerializeField] GroupSlider groupSlider;

        void Start()
        {
            // Tab indices are cast to the enum, so the counts must match. On a mismatch Start
            // returns before any setup, leaving the back action and both controllers
            // uninitialised.
            if (System.Enum.GetNames(typeof(RewardCenterTabs)).Length != tabs.Length)
            {
                Debug.LogError("Tabs not setup properly");
                return;
            }

            InitTabbedWindow(typeof(RewardCenterTabs), (int)RewardCenterTabs.Rewards);
            
            BackButtonManager.Instance.SetBaseBackAction(GoBack);

            rewardsController.Init();
            friendsController.Init();

            groupSlider.SlideIn();
        }

		protected override void SwitchedTab(int number, Color tabColor)
		{
			SwitchTab((RewardCenterTabs)number);
		}

		void SwitchTab(RewardCenterTabs tab)
        {
            switch (tab)
            {
                case RewardCenterTabs.Rewards:
                    LoadRewardsTab();
                    break;
                case RewardCenterTabs.InviteFriends:
                    LoadInviteFriendsTab();
                    break;
            }
        }

        void LoadRewardsTab()
        {            
            rewardsController.Show();
            friendsController.Hide();
        }

        void LoadInviteFriendsTab()
        {
            rewardsController.Hide();
            friendsController.Show();
        }

        /// <summary>
        /// The previous scene loads as the slide-out's completion callback, after the animation.
        /// </summary>
        void GoBack()
        {
            groupSlider.SlideOut(WelnoNexSceneManager.LoadPreviousScene);
        }
    }
}
