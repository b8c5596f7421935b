/*
 * Shows a panel for inviting Facebook friends, with one of two content blocks active depending on
 * whether the player is logged in to Facebook. Init reads the invite reward from settings, writes
 * it into the localized text and into a static field on InvitableFriendData, then hides the panel.
 * Show picks the content and, when logged in, requests invitable friends only once. A successful
 * result goes to InvitableFriendServiceProvider, and the scroller is filled from it.
 */
using Facebook.Unity;
using I2.Loc;
using Selrolor.Belvinia.Entities;
using UnityEngine;

namespace Selrolor.WelnoNex.UI
{
    public class RewardCenterInviteFriendsController : MonoBehaviour
    {
        [Header("Logged In Content")] [SerializeField]
        private GameObject loggedInContent;

        [SerializeField] private InvitableFriendScrollerController invitableFriendScrollerController;

        [SerializeField] private LocalizationParamsManager inviteParam;

        [Header("Logged Out Content")] [SerializeField]
        private GameObject loggedOutContent;

        [SerializeField] private FacebookButton facebookButton;

        /// <summary>
        /// Set only after a successful fetch and never reset, so later Show calls skip the request.
        /// </summary>
        private bool gotFacebookFriends = false;
        private uint softCurrencyReward;

        private const string FACEBOOK_INVITE_REWARD_STRING = "FacebookInviteReward";


        private void OnEnable()
        {
            FacebookManager.OnLoggedIn += Show;
        }

        private void OnDisable()
        {
            FacebookManager.OnLoggedIn -= Show;
        }

        public void Init()
        {
            // Deactivating the object runs OnDisable, which drops the login subscription until
            // Show or other code enables it again.
            Hide();
            invitableFriendScrollerController.gameObject.SetActive(false);

            UserDataManager userDataManager = UserDataManager.Instance;
            Setting facebookInviteRewardSetting;
            if (userDataManager.SettingsManager.TryGetSettingWithLabel(FACEBOOK_INVITE_REWARD_STRING,
                out facebookInviteRewardSetting))
            {
                // For example, data "1500" becomes 1500 and N0 formats it with culture group
                // separators, such as "1,500".
                softCurrencyReward =
                    System.Convert.ToUInt32(facebookInviteRewardSetting.Content.Data);
                inviteParam.SetParameterValue("AMOUNT", softCurrencyReward.ToString("N0"), true);
                InvitableFriendData.inviteReward = softCurrencyReward;
            }
            else
            {
                Debug.LogError("FacebookInviteReward set incorrectly");
                return;
            }
        }

        public void Show()
        {
            gameObject.SetActive(true);
            // Exactly one of the two content blocks stays active.
            bool isLoggedIn = FacebookManager.IsLoggedIn();
            loggedInContent.SetActive(isLoggedIn);
            loggedOutContent.SetActive(!isLoggedIn);

            if (isLoggedIn)
            {
                LoadInvitableFriends();
            }
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        private void LoadInvitableFriends()
        {
            if (!gotFacebookFriends)
            {
                GetInvitableFriends();
            }
        }

        private void GetInvitableFriends()
        {
            // The loading popup is hidden first thing in the callback, on success and on error
            // alike.
            PopupManager.Instance.ShowLoadingPopup(PopupManager.PopupPriority.Low);
            FacebookManager.GetInvitableFriends(delegate(IGraphResult result)
            {
                PopupManager.Instance.HideLoadingPopup();
                if (result.Error == null)
                {
                    InvitableFriendServiceProvider invitableFriendServiceProvider =
                        new InvitableFriendServiceProvider();

                    // The flag is set before processing, so a result with zero friends still
                    // counts as loaded.
                    gotFacebookFriends = true;
                    int invitableFriends =
                        invitableFriendServiceProvider.ProcessInvitableFriends(result.ResultDictionary);

                    // With no friends the scroller stays inactive, as Init left it.
                    if (invitableFriends > 0)
                    {
                        invitableFriendScrollerController.Init(invitableFriendServiceProvider);
                    }
                }
                else
                {
                    // Retry passes this method itself, so a retry shows the loading popup again
                    // and repeats the request.
                    PopupManager.Instance.ShowMessagePopup(ScriptLocalization.ERROR, result.Error,
                        ScriptLocalization.RETRY, PopupManager.PopupPriority.Medium, GetInvitableFriends);
                }
            });
        }
    }
}
