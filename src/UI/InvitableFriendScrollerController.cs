/*
 * Defines the row data for invitable friends, and a controller that activates itself and hands a
 * data provider to its dynamic scroller.
 */
using Selrolor.UI;
using UnityEngine;

namespace Selrolor.WelnoNex.UI
{
    public class InvitableFriendData : IGetNumber
    {
        public int Number;
        public string Name;
        public string AvatarURL;
        public string FacebookId;
        public bool alreadyInvited;

        /// <summary>
        /// Static, so a single reward amount is shared by every row.
        /// </summary>
        public static uint inviteReward;

        /// <summary>
        /// Returns the absolute list index that the provider assigned when it built the row.
        /// </summary>
        public int GetNumber()
        {
            return Number;
        }
    }

    public class InvitableFriendScrollerController : MonoBehaviour
    {
        [SerializeField]
        DynamicScrollerController ElementScrollerList;

        public void Init(InvitableFriendServiceProvider invitableFriendServiceProvider)
        {
            gameObject.SetActive(true);

            ElementScrollerList.Init(invitableFriendServiceProvider, false);
        }
    }
}
