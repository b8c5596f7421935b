// Stand-in for the Facebook SDK (Facebook.Unity): a local user signs in; graph calls answer from that user's data as JSON.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        GET,
        POST,
        DELETE
    }

    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IGraphResult : IResult
    {
        IList<object> ResultList { get; }
        Texture2D Texture { get; }
    }

    public interface IAppRequestResult : IResult
    {
        string RequestID { get; }
        IEnumerable<string> To { get; }
    }

    public interface IShareResult : IResult
    {
        string PostId { get; }
    }

    public class AccessToken
    {
        public AccessToken(string tokenString, string userId)
        {
            TokenString = tokenString;
            UserId = userId;
        }

        public static AccessToken CurrentAccessToken { get; internal set; }

        public string TokenString { get; private set; }

        public string UserId { get; private set; }
    }

    public class FacebookUser
    {
        public string Id;
        public string Name;
        public List<FacebookUser> Friends = new List<FacebookUser>();

        public FacebookUser(string id, string name)
        {
            Id = id;
            Name = name;
        }
    }

    internal class Result : ILoginResult, IGraphResult, IAppRequestResult, IShareResult
    {
        public string Error { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; }
        public string RawResult { get; set; }
        public bool Cancelled { get; set; }
        public AccessToken AccessToken { get; set; }
        public IList<object> ResultList { get; set; }
        public Texture2D Texture { get; set; }
        public string RequestID { get; set; }
        public IEnumerable<string> To { get; set; }
        public string PostId { get; set; }

        public Result(object data)
        {
            if (data != null)
            {
                RawResult = JsonConvert.SerializeObject(data);
                ResultDictionary = Prime31.Json.decode<IDictionary<string, object>>(RawResult);
            }
        }
    }

    public static class FB
    {
        private const string SessionKey = "FacebookStandIn.UserId";

        public static FacebookUser LocalUser = new FacebookUser("100001", "Local Player")
        {
            Friends = { new FacebookUser("100002", "Friend One"), new FacebookUser("100003", "Friend Two") }
        };

        public static bool NextLoginCancelled;
        public static readonly List<string> AppEvents = new List<string>();
        public static readonly List<string> Requests = new List<string>();

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        /// <summary>
        /// Init finishes at once and calls back synchronously, restoring a login saved in
        /// PlayerPrefs, unlike the real SDK, which initializes asynchronously.
        /// </summary>
        public static void Init(InitDelegate onInitComplete = null)
        {
            IsInitialized = true;
            if (PlayerPrefs.GetString(SessionKey, "") == LocalUser.Id)
            {
                AccessToken.CurrentAccessToken = NewToken();
            }
            onInitComplete?.Invoke();
        }

        /// <summary>
        /// Empty in this stub, so no app activation is logged, unlike the real SDK.
        /// </summary>
        public static void ActivateApp()
        {
        }

        /// <summary>
        /// No login dialog is shown, permissions are ignored and the callback runs synchronously,
        /// unlike the real SDK.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            var result = new Result(null);
            if (NextLoginCancelled)
            {
                NextLoginCancelled = false;
                result.Cancelled = true;
                result.RawResult = "{\"cancelled\":true}";
            }
            else
            {
                AccessToken.CurrentAccessToken = NewToken();
                PlayerPrefs.SetString(SessionKey, LocalUser.Id);
                PlayerPrefs.Save();
                result = new Result(new Dictionary<string, object> { { "user_id", LocalUser.Id }, { "access_token", AccessToken.CurrentAccessToken.TokenString } });
                result.AccessToken = AccessToken.CurrentAccessToken;
            }
            callback?.Invoke(result);
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
            PlayerPrefs.DeleteKey(SessionKey);
            PlayerPrefs.Save();
        }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            AppEvents.Add(logEvent + (valueToSum.HasValue ? ":" + valueToSum.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) : ""));
        }

        /// <summary>
        /// The answer is built locally from LocalUser and its friends, and the callback runs
        /// synchronously. The method and formData are ignored, and a picture request gives a 1x1
        /// blank texture. The real SDK sends an asynchronous Graph API request instead.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            string[] path = query.Split('?')[0].Trim('/').Split('/');
            string id = path[0] == "me" ? LocalUser.Id : path[0];
            FacebookUser user = new[] { LocalUser }.Concat(LocalUser.Friends).FirstOrDefault(u => u.Id == id);
            string edge = path.Length > 1 ? path[1] : "";
            Result result;
            if (!IsLoggedIn)
            {
                result = new Result(null) { Error = "Not logged in" };
            }
            else if (edge == "picture")
            {
                result = new Result(Picture(id)) { Texture = new Texture2D(1, 1) };
            }
            else if (user == null)
            {
                result = new Result(null) { Error = "Unknown object " + path[0] };
            }
            else if (edge == "")
            {
                result = new Result(new { id = user.Id, name = user.Name });
            }
            else if (edge == "friends" || edge == "invitable_friends")
            {
                var friends = user.Friends.Select(f => new { id = f.Id, name = f.Name, picture = Picture(f.Id) }).ToList();
                result = new Result(new { data = friends, summary = new { total_count = friends.Count } });
            }
            else
            {
                result = new Result(null) { Error = "Unsupported request " + query };
            }
            if (result.ResultDictionary != null && result.ResultDictionary.ContainsKey("data") && result.ResultDictionary["data"] is IList<object> list)
            {
                result.ResultList = list;
            }
            callback?.Invoke(result);
        }

        /// <summary>
        /// No request dialog is shown, and filters, excludeIds, maxRecipients, data and title are
        /// ignored, unlike the real SDK.
        /// </summary>
        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            List<string> recipients = to == null ? new List<string>() : to.ToList();
            Result result;
            if (!IsLoggedIn)
            {
                result = new Result(null) { Error = "Not logged in" };
            }
            else
            {
                Requests.Add(message + " -> " + string.Join(",", recipients));
                Debug.Log("Facebook app request: " + Requests[Requests.Count - 1]);
                string requestId = "request" + Requests.Count;
                result = new Result(new { request = requestId, to = recipients }) { RequestID = requestId, To = recipients };
            }
            callback?.Invoke(result);
        }

        /// <summary>
        /// No share dialog is shown, and, unlike AppRequest here, no login is required.
        /// </summary>
        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            Requests.Add("share " + contentURL);
            string postId = LocalUser.Id + "_" + Requests.Count;
            callback?.Invoke(new Result(new { postId = postId }) { PostId = postId });
        }

        private static AccessToken NewToken()
        {
            return new AccessToken("local-token-" + LocalUser.Id, LocalUser.Id);
        }

        private static object Picture(string id)
        {
            return new { data = new { url = "local://picture/" + id, is_silhouette = false } };
        }
    }
}
