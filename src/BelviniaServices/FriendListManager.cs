/*
 * Builds the player's friend list from their Facebook friends through a chain of callbacks and
 * coroutines. It fetches Facebook friend ids, then loads the user's existing friend list; if the
 * profile has none, it creates one and then loads it. AddFacebookFriendsFlow then works through
 * the pending ids one at a time. For each id it looks up the matching profile and adds it unless
 * it is already a friend. When no ids remain, it raises InitializedFriendListManager. Each failing
 * step shows a retry popup that repeats just that step.
 */
using Selrolor.Belvinia;
using Selrolor.Belvinia.Entities;
using Selrolor.Belvinia.Logging;
using Selrolor.Belvinia.Services;
using Selrolor.WelnoNex.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Selrolor.WelnoNex.BelviniaServices
{
    public class FriendListManager : MonoBehaviour
    {
        public Action InitializedFriendListManager;

        /// <summary>
        /// This and friendsToAdd are set to the same list object, so removing handled ids from
        /// friendsToAdd also shrinks this one.
        /// </summary>
        List<string> facebookFriendIds;
        /// <summary>
        /// Relations from the loaded friend list; CheckIsFriend compares their ElementId against
        /// profile ids.
        /// </summary>
        IList<Relation> friendList;
        /// <summary>
        /// Queue of Facebook ids still to process; the head at index 0 is removed once it is
        /// handled or skipped.
        /// </summary>
        List<string> friendsToAdd;

        public void InitializeFriendListManager()
        {
            GetFacebookFriends();
        }

        private void GetFacebookFriends()
        {
            FacebookManager.GetFriends(GetFacebookFriendsSuccess, GetFacebookFriendsError);
        }

        private void GetFacebookFriendsSuccess(List<string> friendIds)
        {
            facebookFriendIds = friendIds;
            friendsToAdd = friendIds;

            // Creating a list continues into GetFriendList from CreateFriendListOperation, so both
            // branches reach AddFacebookFriends with friendList loaded.
            if (UserDataManager.Instance.ProfileManager.UserProfile.HasFriendList())
            {
                GetFriendList();
            }
            else
            {
                CreateFriendList();
            }
        }

        private void GetFacebookFriendsError(string error)
        {
            Registry.Log.Log(BelviniaManager.LOG_CHANNEL, LogSeverity.Error, error);
            // Retry calls the Facebook request again from the start.
            PopupManager.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.ERROR, error, I2.Loc.ScriptLocalization.RETRY, PopupManager.PopupPriority.Medium, GetFacebookFriends);
        }

        private void GetFriendList()
        {
            StartCoroutine(GetFriendListOperation());
        }

        private void CreateFriendList()
        {
            StartCoroutine(CreateFriendListOperation());
        }

        private IEnumerator GetFriendListOperation()
        {
            GetFriendListFlow flow = new GetFriendListFlow();
            yield return flow.GetFriendList(UserDataManager.Instance.ProfileManager.UserProfile.FriendListId);

            // A null error marks success; GetFriendListFlow leaves FriendList unset on failure.
            if (flow.GetFriendListError == null)
            {
                friendList = flow.FriendList;
                Registry.Log.Log(BelviniaManager.LOG_CHANNEL, LogSeverity.Debug, "Got friend list");
                AddFacebookFriends();
            }
            else
            {
                Registry.Log.Log(BelviniaManager.LOG_CHANNEL, LogSeverity.Error, flow.GetFriendListError.Message);
                PopupManager.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.ERROR, flow.GetFriendListError.Message, I2.Loc.ScriptLocalization.RETRY, PopupManager.PopupPriority.Medium, GetFriendList);
            }
        }

        private IEnumerator CreateFriendListOperation()
        {
            CreateFriendListFlow flow = new CreateFriendListFlow();
            yield return flow.CreateFriendList(UserDataManager.Instance.ProfileManager.UserProfile.Id);

            if (flow.CreateFriendListError == null)
            {
                Registry.Log.Log(BelviniaManager.LOG_CHANNEL, LogSeverity.Debug, "Created friend list on belvinia");
                // Stores the new list's id on the profile, which GetFriendList reads next.
                UserDataManager.Instance.ProfileManager.UserProfile.FriendListId = flow.FriendListId.RelationId;
                GetFriendList();
            }
            else
            {
                Registry.Log.Log(BelviniaManager.LOG_CHANNEL, LogSeverity.Error, flow.CreateFriendListError.Message);
                PopupManager.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.ERROR, flow.CreateFriendListError.Message, I2.Loc.ScriptLocalization.RETRY, PopupManager.PopupPriority.Medium, CreateFriendList);
            }
        }

        private void AddFacebookFriends()
        {
            StartCoroutine(AddFacebookFriendsFlow());
        }

        /// <summary>
        /// Handles only the head of friendsToAdd per run, then starts a fresh coroutine for the
        /// rest, so each id costs one profile lookup and at most one add request. For example, with
        /// ids a and b where a is already a friend, a is dropped, b is added and dropped, and the
        /// third run finds the list empty and raises InitializedFriendListManager. An empty
        /// Facebook result raises the event on the first run.
        /// </summary>
        private IEnumerator AddFacebookFriendsFlow()
        {
            AddFriendFlow friendFlow = new AddFriendFlow();
            GetProfilesFlow profilesFlow = new GetProfilesFlow();
            ProfileCriteria criteria = new ProfileCriteria();
            if (friendsToAdd.Count > 0)
            {
                // Looks up game profiles whose FacebookId property equals the head id.
                criteria.SetPropertyFilter("FacebookId", friendsToAdd[0]);
                yield return profilesFlow.GetProfiles(criteria);

                if (profilesFlow.GetProfilesError == null)
                {
                    // Only a single match is used; zero or several matching profiles cause the id
                    // to be skipped below without adding anyone.
                    if(profilesFlow.Profiles.Count == 1)
                    {
                        Profile profile = profilesFlow.Profiles[0];
                        string profileId = profile.Id;
                        if (CheckIsFriend(profileId))
                        {
                            friendsToAdd.RemoveAt(0);
                            // Each recursive call starts a new coroutine; the current one ends
                            // after this branch.
                            AddFacebookFriends();
                        }
                        else
                        {
                            yield return friendFlow.AddFriend(UserDataManager.Instance.ProfileManager.UserProfile.FriendListId, profileId);
                            if (friendFlow.AddFriendError == null)
                            {
                                friendsToAdd.RemoveAt(0);
                                Registry.Log.Log(BelviniaManager.LOG_CHANNEL, LogSeverity.Debug, string.Format("Added {0} as friend", profile.Name));
                                AddFacebookFriends();
                            }
                            else
                            {
                                Registry.Log.Log(BelviniaManager.LOG_CHANNEL, LogSeverity.Debug, "Error adding a friend");
                                // The failed id stays at the head of friendsToAdd, so retry
                                // attempts the same friend again.
                                PopupManager.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.ERROR, friendFlow.AddFriendError.Message, I2.Loc.ScriptLocalization.RETRY, PopupManager.PopupPriority.Medium, AddFacebookFriends);
                            }
                        }
                    }
                    else
                    {
                        friendsToAdd.RemoveAt(0);
                        AddFacebookFriends();
                    }
                }
                else
                {
                    Registry.Log.Log(BelviniaManager.LOG_CHANNEL, LogSeverity.Debug, "Error getting profile");
                    // The head id is not removed here either, so retry repeats the same profile
                    // lookup.
                    PopupManager.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.ERROR, profilesFlow.GetProfilesError.Message, I2.Loc.ScriptLocalization.RETRY, PopupManager.PopupPriority.Medium, AddFacebookFriends);
                }
            }
            else
            {
                if(InitializedFriendListManager != null)
                {
                    InitializedFriendListManager();
                }
            }
        }
        /// <summary>
        /// Linear scan over friendList that returns on the first relation whose ElementId matches;
        /// an empty list gives false.
        /// </summary>
        private bool CheckIsFriend(string profileId)
        {
            bool isFriend = false;
            for(int i = 0; i < friendList.Count; i++)
            {
                if(friendList[i].ElementId == profileId)
                {
                    return true;
                }
            }
            return isFriend;
        }

        /// <summary>
        /// Each nested flow wraps one request: after its coroutine completes, either the error
        /// property or the result is set, and callers treat a null error as success.
        /// </summary>
        protected class CreateFriendListFlow
        {
            public Exception CreateFriendListError { get; private set; }
            public Relation FriendListId { get; private set; }

            public IEnumerator CreateFriendList(string profileId)
            {
                IRequest<Relation> request = Registry.FriendListRequestFactory.PrepareCreateFriendListRequest(profileId);

                yield return request.Send();

                if (request.IsSuccessful)
                {
                    FriendListId = request.Result;
                }
                else
                {
                    CreateFriendListError = request.Error;
                }
            }
        }
        protected class GetFriendListFlow
        {
            public Exception GetFriendListError { get; private set; }
            public IList<Relation> FriendList { get; private set; }

            public IEnumerator GetFriendList(string friendListId)
            {
                IRequest<IList<Relation>> request = Registry.FriendListRequestFactory.PrepareGetFriendListRequest(friendListId);

                yield return request.Send();

                if (request.IsSuccessful)
                {
                    FriendList = request.Result;
                }
                else
                {
                    GetFriendListError = request.Error;
                }
            }
        }
        protected class AddFriendFlow
        {
            public Exception AddFriendError { get; private set; }

            public IEnumerator AddFriend(string friendListId, string friendProfileId)
            {
                IRequest<Relation> request = Registry.FriendListRequestFactory.PrepareAddFriendRequest(friendListId, friendProfileId);

                yield return request.Send();

                // AddFriendFlow keeps no result, only AddFriendError on failure.
                if (request.IsSuccessful)
                {
                }
                else
                {
                    AddFriendError = request.Error;
                }
            }
        }
    }
}
