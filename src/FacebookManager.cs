using System;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

namespace Selrolor.WelnoNex
{
    /// <summary>
    /// The game's calls to the Facebook SDK: the player's name, picture and friends, other
    /// players' pictures, invites and logout.
    /// </summary>
    public static class FacebookManager
    {
        /// <summary>Raised when the player has linked the account to Facebook.</summary>
        public static Action OnLoggedIn;

        public static bool IsLoggedIn()
        {
            return FB.IsLoggedIn;
        }

        public static void LoggedIn()
        {
            OnLoggedIn?.Invoke();
        }

        public static void LogOut()
        {
            FB.LogOut();
        }

        public static void GetName(Action<string> success, Action<string> error)
        {
            FB.API("/me?fields=name", HttpMethod.GET, result =>
            {
                if (!string.IsNullOrEmpty(result.Error))
                {
                    error(result.Error);
                }
                else
                {
                    success(result.ResultDictionary["name"] as string);
                }
            });
        }

        public static void GetPicture(Action<Sprite> success, Action<string> error)
        {
            GetAnyUserPicture("me", success, error);
        }

        public static void GetAnyUserPicture(string facebookId, Action<Sprite> success, Action<string> error)
        {
            FB.API("/" + facebookId + "/picture?type=square&height=128&width=128", HttpMethod.GET, result =>
            {
                if (!string.IsNullOrEmpty(result.Error) || result.Texture == null)
                {
                    error?.Invoke(result.Error ?? "No picture");
                }
                else
                {
                    Texture2D texture = result.Texture;
                    success(Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f)));
                }
            });
        }

        /// <summary>Answers the Facebook ids of the player's friends who also play.</summary>
        public static void GetFriends(Action<List<string>> success, Action<string> error)
        {
            FB.API("/me/friends?fields=id", HttpMethod.GET, result =>
            {
                if (!string.IsNullOrEmpty(result.Error))
                {
                    error(result.Error);
                    return;
                }
                var ids = new List<string>();
                foreach (object friend in (List<object>)result.ResultDictionary["data"])
                {
                    ids.Add(((Dictionary<string, object>)friend)["id"] as string);
                }
                success(ids);
            });
        }

        public static void GetInvitableFriends(FacebookDelegate<IGraphResult> callback)
        {
            FB.API("/me/invitable_friends?fields=id,name,picture", HttpMethod.GET, callback);
        }

        public static void InviteFriend(string message, List<string> to, FacebookDelegate<IAppRequestResult> callback)
        {
            FB.AppRequest(message, to, null, null, null, null, null, callback);
        }
    }
}
