/*
 * Supplies invitable-friend rows to a scroller from a parsed friends response.
 * ProcessInvitableFriends stores the list found under "data", and GetSomeElements later builds a
 * page of InvitableFriendData from it. ProcessInvitableFriends must run first, because
 * CreateElements reads the stored list.
 */
using Selrolor.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Selrolor.WelnoNex.UI
{
    public class InvitableFriendServiceProvider : IServiceListDataProvider
    {
        List<object> invitableFriends;

        public void GetSomeElements(int count, int first, OnReceivedListCallback listResultCallback)
        {
            CreateElements(count, first, listResultCallback);
        }

        /// <summary>
        /// Returns the friend count, or 0 when there is no "data" key; in that case the stored list
        /// is left as it was. The value is cast directly to List&lt;object&gt;, so any other type
        /// throws InvalidCastException.
        /// </summary>
        public int ProcessInvitableFriends(IDictionary<string, object> friendsData)
        {
            int numberOfFriends = 0;

            if (friendsData.ContainsKey("data"))
            {
                object friendsList = friendsData["data"];
                invitableFriends = (List<object>)friendsList;

                numberOfFriends = invitableFriends.Count;
            }


            return numberOfFriends;
        }

        public void GetElementCount(Action<int> _onElementCountReceived)
        {
            _onElementCountReceived(0);
        }

        void CreateElements(int count, int first, OnReceivedListCallback listResultCallback)
        {
            List<IGetNumber> elements = new List<IGetNumber>();
            // The page end is clamped to the list size. For example, with 25 friends, first 20 and
            // count 10, rows 20 to 24 are built. A first at or past the end yields an empty list.
            int maxNumber = first + count;
            if (maxNumber > invitableFriends.Count)
                maxNumber = invitableFriends.Count;

            IList invitedFriends = UserDataManager.Instance.ProfileManager.UserProfile.GetInvitedFacebookFriends();

            for (int i = first; i < maxNumber; i++)
            {
                InvitableFriendData invitableFriend = new InvitableFriendData();

                // Number keeps the absolute index in the full list, not the position within this
                // page.
                invitableFriend.Number = i;

                Dictionary<string, object> data = invitableFriends[i] as Dictionary<string, object>;
                if (data.ContainsKey("name"))
                {
                    invitableFriend.Name = data["name"].ToString();
                }

                if (data.ContainsKey("id"))
                {
                    invitableFriend.FacebookId = data["id"].ToString();

                    // Invited status is matched by the friend's name against the profile's invited
                    // list, and it is checked only when an id is present.
                    if (invitedFriends.Contains(invitableFriend.Name))
                        invitableFriend.alreadyInvited = true;
                }

                if (data.ContainsKey("picture"))
                {
                    Dictionary<string, object> pic = data["picture"] as Dictionary<string, object>;
                    if (pic.ContainsKey("data"))
                    {
                        Dictionary<string, object> dt = pic["data"] as Dictionary<string, object>;
                        if (dt.ContainsKey("url"))
                        {
                            invitableFriend.AvatarURL = dt["url"].ToString();
                        }
                    }
                }

                elements.Add(invitableFriend);
            }


            // The callback runs synchronously, before this method returns.
            listResultCallback(elements);
        }
    }

}
