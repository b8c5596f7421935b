/*
 * Finds the player's reward messages in their inbox and shows a collect popup for each one, one
 * message at a time. CheckLeaderboardRewards fetches the profile's messages and keeps those whose
 * body mentions "reward". ProcessLeaderboardRewards then handles the head of that list, branching
 * on its properties to a popup, a leaderboard lookup or a deletion. A handled message is either
 * deleted or skipped, and both paths remove the head and call ProcessLeaderboardRewards again, so
 * the list drains as a queue. When it is empty the loading popup is hidden and
 * CheckedLeaderboardRewards is raised; a clan bag reward instead ends the run by opening the bag
 * scene.
 */
using Selrolor.Belvinia.Entities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Selrolor.WelnoNex.UI;
using Selrolor.WelnoNex.BelviniaServices;
using I2.Loc;

namespace Selrolor.WelnoNex
{
    public class LeaderboardRewardsChecker : MonoBehaviour
    {
        /// <summary>
        /// Raised once the filtered list has been fully drained, right after the loading popup is
        /// hidden; a run that ends by opening a clan bag does not raise it.
        /// </summary>
        public Action CheckedLeaderboardRewards;
        /// <summary>
        /// Queue of reward messages; index 0 is the message being handled, and ProcessNextMessage
        /// removes index 0 to advance.
        /// </summary>
        private List<Message> leaderboardMessages; 
        /// <summary>
        /// Head of the list captured by ProcessLeaderboardRewards; the claim and delete callbacks
        /// read this field instead of taking a parameter, so it must not change while a popup or
        /// request for it is pending.
        /// </summary>
        private Message currentMessage;
        /// <summary>
        /// Deferred step that runs after the current message is deleted, in place of moving on to
        /// the next message; only clan bag rewards set it.
        /// </summary>
        private Action currentMessageAction;

        public void CheckLeaderboardRewards()
        {
            // The popup stays up across the whole chain of messages and is hidden only when the
            // list is empty.
            PopupManager.Instance.ShowLoadingPopup(PopupManager.PopupPriority.Low);
            StartCoroutine(GetMessages());
        }

        private IEnumerator GetMessages()
        {
            MessagingManager.GetProfileMessagesFlow messagesFlow = new MessagingManager.GetProfileMessagesFlow();
            // Waits for the request to finish before Error or Messages are read.
            yield return messagesFlow.GetProfileMessages(UserDataManager.Instance.ProfileManager.UserProfile.Id);
            if (messagesFlow.Error == null)
            {
                IList<Message> userMessages = messagesFlow.Messages;
                leaderboardMessages = new List<Message>();
                foreach(Message message in userMessages)
                {
                    // Case-insensitive match, so "Reward" or "REWARDS" also qualifies; all other
                    // messages are left untouched in the inbox.
                    if(message.Body.ToLower().Contains("reward"))
                    {
                        leaderboardMessages.Add(message);
                    }
                }
                ProcessLeaderboardRewards();
            }
            else
            {
                // On failure the whole check restarts, showing the loading popup again and issuing
                // a fresh request.
                CheckLeaderboardRewards();
            }
        }

        private void ProcessLeaderboardRewards()
        {
            if (leaderboardMessages.Count > 0)
            {
                // The head is read without removing it; ProcessNextMessage removes it once this
                // message is finished.
                currentMessage = leaderboardMessages[0];
                if(currentMessage.Properties != null)
                {
                    // A "type" property takes precedence over "leaderboard_id". An unknown type
                    // deletes the message, while a message with neither key is skipped without
                    // being deleted.
                    if (currentMessage.Properties.ContainsKey("type"))
                    {
                        string type = currentMessage.Properties["type"] as string;
                        if (type == "league_reward")
                        {
                            GetAttachmentsAndClaimReward(currentMessage, ScriptLocalization.LEADERBOARDS_LEAGUE_REWARD);
                        }
                        else if (type == "friends_leaderboard_reward")
                        {
                            GetAttachmentsAndClaimReward(currentMessage, ScriptLocalization.LEADERBOARDS_FRIENDS_REWARD);
                        }
                        else if (type == "cvc_reward")
                        {
                            GetAttachmentsAndClaimClansReward(currentMessage);
                        }
                        else
                        {
                            DeleteCurrentMessage();
                        }
                    }
                    else if (currentMessage.Properties.ContainsKey("leaderboard_id"))
                    {
                        // Scheduled leaderboard rewards need the leaderboard record to tell global
                        // from national, so this branch does a server lookup first.
                        StartCoroutine(ProcessRegularLeaderboard(currentMessage));
                    }
                    else
                    {
                        ProcessNextMessage();
                    }
                }
                else
                {
                    ProcessNextMessage();
                }
            }
            else
            {
                PopupManager.Instance.HideLoadingPopup();
                if (CheckedLeaderboardRewards != null)
                {
                    CheckedLeaderboardRewards();
                }
            }
        }

        /// <summary>
        /// Looks up the leaderboard named in the message and chooses the reward text from the
        /// leaderboard's name. The global name is tested first, so a name containing both the
        /// global name and the national prefix counts as global. A name matching neither deletes
        /// the message without showing a popup. On error, a retry popup reruns this coroutine for
        /// the same message.
        /// </summary>
        private IEnumerator ProcessRegularLeaderboard(Message message)
        {
            LeaderboardManager.GetScheduledLeaderboardFlow leaderboardFlow = new LeaderboardManager.GetScheduledLeaderboardFlow();
            yield return leaderboardFlow.GetScheduledLeaderboard(message.Properties["leaderboard_id"] as string);
            if(leaderboardFlow.Error == null)
            {
                if (leaderboardFlow.Leaderboard.Name.Contains(LeaderboardManager.GLOBAL_LEADERBOARD_NAME))
                {
                    GetItemsAndClaimReward(message, ScriptLocalization.LEADERBOARDS_GLOBAL_REWARD);
                }
                else if(leaderboardFlow.Leaderboard.Name.Contains(LeaderboardManager.NATIONAL_LEADERBOARD_PREFIX))
                {
                    GetItemsAndClaimReward(message, ScriptLocalization.LEADERBOARDS_NATIONAL_REWARD);
                }
                else
                {
                    DeleteCurrentMessage();
                }
            }
            else
            {
                PopupManager.Instance.ShowMessagePopup(ScriptLocalization.ERROR,leaderboardFlow.Error.Message,ScriptLocalization.RETRY, PopupManager.PopupPriority.High, () => 
                {
                    StartCoroutine(ProcessRegularLeaderboard(message));
                });
            }
        }

        /// <summary>
        /// Shows a popup for the first entry of the "attachments" dictionary only, converting its
        /// value to uint as the amount. Collecting from the popup claims the attachment on the
        /// server before the message is deleted. A message without attachments is logged and
        /// deleted.
        /// </summary>
        private void GetAttachmentsAndClaimReward(Message message, string rewardMessage)
        {
            if(message.Properties.ContainsKey("attachments"))
            {
                Dictionary<string, object> attachments = message.Properties["attachments"] as Dictionary<string, object>;
                // Example: attachments {"coins": 500} give the pair ("coins", 500); any further
                // entries are not shown.
                KeyValuePair<string, uint> reward = new KeyValuePair<string, uint>(attachments.First().Key, Convert.ToUInt32(attachments.First().Value));
                PopupManager.Instance.ShowCollectRewardPopup(reward, rewardMessage, CollectRewardType.Leaderboard, PopupManager.PopupPriority.High, ClaimCurrentReward);
            }
            else
            {
                Debug.LogError("Rewards not set up properly. " + message.Body);
                DeleteCurrentMessage();
            }
        }

        /// <summary>
        /// A clan reward must name an item the local ItemManager knows, and that item's "type"
        /// property must be "bag". Any other shape, such as a missing item or a non-bag type, goes
        /// to ClansRewardError, which deletes the message.
        /// </summary>
        private void GetAttachmentsAndClaimClansReward(Message message)
        {
            if (message.Properties.ContainsKey("attachments"))
            {
                Dictionary<string, object> attachments = message.Properties["attachments"] as Dictionary<string, object>;
                KeyValuePair<string, uint> reward = new KeyValuePair<string, uint>(attachments.First().Key, Convert.ToUInt32(attachments.First().Value));
                Item rewardItem = null;
                if (UserDataManager.Instance.ItemManager.TryGetItem(reward.Key, out rewardItem))
                {
                    object typeObj;
                    if (rewardItem.Properties != null && rewardItem.Properties.TryGetValue("type", out typeObj))
                    {
                        // A bag reward is claimed from its popup, then the bag opens and processing of
                        // the list stops there.
                        if ((typeObj as string) == "bag")
                        {
                            GachaBagData bag = new GachaBagData(rewardItem);
                            // Stored rather than run now: DeleteCurrentMessage runs it only after
                            // the claim and the deletion have both succeeded.
                            currentMessageAction = () => OpenClanBag(bag);
                            PopupManager.Instance.ShowCollectClanRewardPopup(bag, PopupManager.PopupPriority.High, ClaimCurrentReward);
                        }
                        else
                        {
                            ClansRewardError(message);
                        }
                    }
                    else
                    {
                        ClansRewardError(message);
                    }
                }
                else
                {
                    ClansRewardError(message);
                }
            }
            else
            {
                ClansRewardError(message);
            }
        }

        
        /// <summary>
        /// The static Bag field is set before the scene load so the bag is already in place when
        /// the scene loads.
        /// </summary>
        private void OpenClanBag(GachaBagData bag)
        {
            GachaBagSceneController.Bag = bag;
            WelnoNexSceneManager.LoadScene(RGScenes.OutGameGachaBagScene);
        }

        private void ClansRewardError(Message message)
        {
            Debug.LogError("Clan rewards not set up properly. " + message.Body);
            DeleteCurrentMessage();
        }

        /// <summary>
        /// Scheduled leaderboard rewards are read from the "items" key. Unlike attachment rewards,
        /// collecting them deletes the message directly, and this class sends no claim request.
        /// </summary>
        private void GetItemsAndClaimReward(Message message, string rewardMessage)
        {
            if (message.Properties.ContainsKey("items"))
            {
                Dictionary<string, object> attachments = message.Properties["items"] as Dictionary<string, object>;
                KeyValuePair<string, uint> reward = new KeyValuePair<string, uint>(attachments.First().Key, Convert.ToUInt32(attachments.First().Value));
                PopupManager.Instance.ShowCollectRewardPopup(reward, rewardMessage, CollectRewardType.Leaderboard, PopupManager.PopupPriority.High, DeleteCurrentMessage);
            }
            else
            {
                Debug.LogError("Rewards not set up properly. " + message.Body);
                DeleteCurrentMessage();
            }
        }

        /// <summary>
        /// Parameterless form used as a popup callback; it claims whatever currentMessage holds
        /// when the button is pressed.
        /// </summary>
        private void ClaimCurrentReward()
        {
            StartCoroutine(ClaimCurrentReward(currentMessage));
        }

        private IEnumerator ClaimCurrentReward(Message message)
        {
            MessagingManager.ClaimMessageAttachmentFlow claimFlow = new MessagingManager.ClaimMessageAttachmentFlow();
            yield return claimFlow.ClaimMessageAttachment(message.Id, UserDataManager.Instance.ProfileManager.UserProfile.Id);
            if (claimFlow.Error == null)
            {
                DeleteCurrentMessage();
            }
            else if (claimFlow.Error is Selrolor.Belvinia.InvalidOperationException)
            {
                DeleteCurrentMessage();
            }
            else
            {
                // Any other error offers a retry, which starts a new claim for currentMessage.
                PopupManager.Instance.ShowMessagePopup(ScriptLocalization.ERROR, claimFlow.Error.Message, ScriptLocalization.RETRY, PopupManager.PopupPriority.High, ClaimCurrentReward);
            }
        }

        /// <summary>
        /// Popup-callback form of the deletion; it reads currentMessage at the moment it is called.
        /// </summary>
        private void DeleteCurrentMessage()
        {
            StartCoroutine(DeleteCurrentMessage(currentMessage));
        }

        private IEnumerator DeleteCurrentMessage(Message message)
        {
            MessagingManager.DeleteMessageFlow deleteFlow = new MessagingManager.DeleteMessageFlow();
            yield return deleteFlow.DeleteMessage(message.Id);
            if (deleteFlow.Error == null)
            {
                // A pending action replaces advancing the queue, so the list is not shifted, the
                // loading popup is not hidden here and CheckedLeaderboardRewards is not raised.
                // The action is cleared so a later run does not repeat it.
                if(currentMessageAction != null)
                {
                    currentMessageAction();
                    currentMessageAction = null;
                    yield break;
                }
                ProcessNextMessage();
            }
            else
            {
                // The retry calls the parameterless overload, which deletes currentMessage again.
                PopupManager.Instance.ShowMessagePopup(ScriptLocalization.ERROR, deleteFlow.Error.Message, ScriptLocalization.RETRY, PopupManager.PopupPriority.High, DeleteCurrentMessage);
            }
        }

        /// <summary>
        /// Removing index 0 assumes the head is still the message just handled; the recursive call
        /// then handles the new head, or finishes if the list is empty.
        /// </summary>
        private void ProcessNextMessage()
        {
            leaderboardMessages.RemoveAt(0);
            ProcessLeaderboardRewards();
        }
    }
}
