/*
 * Holds inspector references to a friend's avatar image, reward amount text and invite button, and
 * defines no behaviour.
 */
using Selrolor.UI;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Selrolor.WelnoNex.UI
{
    public class FacebookInvitableFriend : MonoBehaviour
    {
        [SerializeField]
        private Image avatar;
        [SerializeField]
        private TextMeshProUGUI rewardAmount;
        [SerializeField]
        private Button inviteButton;
    }
}
