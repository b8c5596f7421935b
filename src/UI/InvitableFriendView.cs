/*
 * Displays one invitable-friend row and handles its invite. SetData copies the row data into the
 * labels and starts an avatar download, and the invite button sends a Facebook app request to that
 * friend. A request that is neither cancelled nor failed, for a friend not yet invited, grants the
 * shared invite reward in soft currency. Once the inventory confirms the grant, the row hides its
 * reward elements and saves the name to the profile. A failed grant offers a retry popup.
 */
using Facebook.Unity;
using I2.Loc;
using Selrolor.Belvinia.Entities;
using Selrolor.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.UI
{
    public class InvitableFriendView : BScrollElementView
    {
        [SerializeField]
        private Text friendName;
        [SerializeField]
        private TMPro.TextMeshProUGUI rewardAmount;
        [SerializeField]
        private Image avatar;
        [SerializeField]
        private Button inviteButton;
        [SerializeField]
        private GameObject rewardElements;

        string facebookId;
        string facebookName;
        bool alreadyInvited;
        /// <summary>
        /// Sprite built from the downloaded avatar; this view owns it and its texture.
        /// </summary>
        Sprite createdSprite;

        void Start()
        {
            inviteButton.onClick.AddListener(InviteFriend);
        }

        void OnDestroy()
        {
            inviteButton.onClick.RemoveAllListeners();
            ReleaseAvatar();
        }

        /// <summary>
        /// Both the sprite and its texture are destroyed, because Sprite.Create does not take
        /// ownership of the texture it wraps.
        /// </summary>
        private void ReleaseAvatar()
        {
            if (createdSprite != null)
            {
                Destroy(createdSprite.texture);
                Destroy(createdSprite);
                createdSprite = null;
            }
        }

        /// <summary>
        /// Called when the scroller assigns row data to this view; the data is expected to be an
        /// InvitableFriendData.
        /// </summary>
        public override void SetData(IGetNumber _data)
        {
            InvitableFriendData invitableFriend = _data as InvitableFriendData;
            facebookId = invitableFriend.FacebookId;
            facebookName = invitableFriend.Name;
            alreadyInvited = invitableFriend.alreadyInvited;

            friendName.text = invitableFriend.Name;
            rewardAmount.text = InvitableFriendData.inviteReward.ToString("N0");
            
            StartCoroutine(GetFriendAvatar(invitableFriend.AvatarURL));
            
            // Friends who are already invited show no reward.
            if(invitableFriend.alreadyInvited)
            {
                rewardElements.SetActive(false);
            }
        }

        IEnumerator GetFriendAvatar(string url)
        {
            // Clearing the image and releasing the old sprite first keeps the previous friend's
            // avatar from showing while the new one downloads.
            avatar.sprite = null;
            ReleaseAvatar();
            using (WWW w = new WWW(url))
            {
                yield return w;
                Texture2D texture = w.texture;
                if (texture != null)
                {
                    // Released again after the wait, because another SetData may have started a
                    // second download and set a sprite in the meantime.
                    ReleaseAvatar();
                    createdSprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));                            
                    avatar.sprite = createdSprite;
                }
            }
        }

        void InviteFriend()
        {
            MasterAudioHelper.PlayButtonSound();

            // With no Facebook id, nothing is sent and no loading popup appears.
            if (!string.IsNullOrEmpty(facebookId))
            {
                PopupManager.Instance.ShowLoadingPopup(PopupManager.PopupPriority.Low);
                List<string> ToList = new List<string>();
                ToList.Add(facebookId);
                // Every result branch hides the loading popup except the reward branch, which
                // leaves it showing until ReceivedReward or FailedReceiveReward runs.
                FacebookManager.InviteFriend(ScriptLocalization.FACEBOOK_INVITE_TEXT, ToList, delegate (IAppRequestResult result)
                {
                    if (result.Cancelled)
                    {
                        PopupManager.Instance.HideLoadingPopup();
                    }
                    else if (result.Error != null)
                    {                        
                        PopupManager.Instance.HideLoadingPopup();
                        PopupManager.Instance.ShowMessagePopup(ScriptLocalization.ERROR, result.Error, ScriptLocalization.CONTINUE, PopupManager.PopupPriority.Medium, null);
                    }
                    else if (alreadyInvited)
                    {
                        PopupManager.Instance.HideLoadingPopup();
                    }
                    else
                    {
                        ReceiveReward();
                    }


                });
            }
        }

        void ReceiveReward()
        {
            ItemsCollection collection = new ItemsCollection();
            collection.Add(CurrencyHelper.SoftCurrency, InvitableFriendData.inviteReward);
            // The grant is asynchronous; exactly one of the two callbacks is expected to close the
            // loading popup.
            UserDataManager.Instance.InventoryManager.AddItems(collection, ReceivedReward, FailedReceiveReward);
        }

        void ReceivedReward()
        {
            PopupManager.Instance.HideLoadingPopup();

            // Setting the flag here means a later invite from this view does not grant the reward
            // again.
            alreadyInvited = true;
            SetInvitedState();
            UserDataManager.Instance.ProfileManager.UserProfile.AddInvitedFacebookFriend(facebookName);
        }

        void FailedReceiveReward(System.Exception exception)
        {
            PopupManager.Instance.HideLoadingPopup();
            // ReceiveReward is passed as the popup action, so the player can retry the same grant.
            PopupManager.Instance.ShowMessagePopup(ScriptLocalization.ERROR, exception.Message, ScriptLocalization.RETRY, PopupManager.PopupPriority.Medium, ReceiveReward);

        }

        void SetInvitedState()
        {
            rewardElements.SetActive(false);
        }
    }
}
