// Stand-in for the Selrolor.Belvinia SDK services: the Registry and its request factories, answered by the in-process server.
using System;
using System.Collections.Generic;
using Selrolor.Belvinia.Entities;
using Selrolor.Belvinia.Handlers;
using Selrolor.Belvinia.Logging;
using Selrolor.Belvinia.Protocol;
using Selrolor.Belvinia.Server;
using Selrolor.Services.Admin;

namespace Selrolor.Belvinia.Services
{
    public static class Registry
    {
        public static Uri PlatformURL = new Uri("https://belvinia.invalid");
        public static string ApplicationId = "application";
        public static IRequestHandlerFactory BelviniaRequestHandlerFactory;
        public static IRequestHandlerFactory ExternalRequestHandlerFactory;
        public static JSONProtocolSerializer ProtocolSerializer = new JSONProtocolSerializer();
        public static MultiChannelLogger Log = new MultiChannelLogger(null);
        public static float MinTimeSecondsBetweenAsyncPools;
        public static float MaxTimeSecondsBetweenAsyncPools;
        public static float MinTimeSecondsBetweenRetries;
        public static float MaxTimeSecondsBetweenRetries;
        public static int MaxAsyncPoolRequests;

        public static readonly SessionProvider SessionProvider = new SessionProvider();
        public static readonly AccountRequestFactory AccountRequestFactory = new AccountRequestFactory();
        public static readonly OAuthRequestFactory OAuthRequestFactory = new OAuthRequestFactory();
        public static readonly ProfileRequestFactory ProfileRequestFactory = new ProfileRequestFactory();
        public static readonly InventoryRequestFactory InventoryRequestFactory = new InventoryRequestFactory();
        public static readonly ExchangeRequestFactory ExchangeRequestFactory = new ExchangeRequestFactory();
        public static readonly GachaRequestFactory GachaRequestFactory = new GachaRequestFactory();
        public static readonly HourlyRewardRequestFactory HourlyRewardRequestFactory = new HourlyRewardRequestFactory();
        public static readonly UtilsRequestFactory UtilsRequestFactory = new UtilsRequestFactory();
        public static readonly ScoreRequestFactory ScoreRequestFactory = new ScoreRequestFactory();
        public static readonly ScheduledLeaderboardRequestFactory ScheduledLeaderboardRequestFactory = new ScheduledLeaderboardRequestFactory();
        public static readonly LeaguesRequestFactory LeaguesRequestFactory = new LeaguesRequestFactory();
        public static readonly FriendListRequestFactory FriendListRequestFactory = new FriendListRequestFactory();
        public static readonly MessageRequestFactory MessageRequestFactory = new MessageRequestFactory();
        public static readonly FileResourceRequestFactory FileResourceRequestFactory = new FileResourceRequestFactory();
        public static readonly ExternalDownloadRequestFactory ExternalDownloadRequestFactory = new ExternalDownloadRequestFactory();

        public static void Configure()
        {
        }
    }

    public class SessionProvider
    {
        public Session Session { get; internal set; }

        public IRequest<Session> PrepareLoginRequest(EmailPasswordLoginData credentials)
        {
            return new ServerRequest<Session>("Login", () => Session = ServerStandIn.Login(credentials));
        }

        public IRequest<Session> PrepareLoginRequest(MobileOAuthLoginData credentials)
        {
            return new ServerRequest<Session>("OAuthLogin", () => Session = ServerStandIn.Login(credentials));
        }

        public void Logout()
        {
            Session = null;
        }
    }

    public class AccountRequestFactory
    {
        public IRequest<string> PrepareCreateAccountRequest(string emailAddress, string password)
        {
            return new ServerRequest<string>("CreateAccount", () => ServerStandIn.CreateAccount(emailAddress, password));
        }

        public IRequest<EmailPasswordLoginData> PrepareCreateTemporaryAccountRequest()
        {
            return new ServerRequest<EmailPasswordLoginData>("CreateTemporaryAccount", ServerStandIn.CreateTemporaryAccount);
        }

        public IRequest<bool?> PrepareDeleteAccountRequest(string accountId)
        {
            return new ServerRequest<bool?>("DeleteAccount", () => ServerStandIn.DeleteAccount(accountId));
        }
    }

    public class OAuthRequestFactory
    {
        public IRequest<bool?> PrepareLinkAccountRequest(MobileOAuthLoginData credentials)
        {
            return new ServerRequest<bool?>("LinkAccount", () => ServerStandIn.Link(Registry.SessionProvider.Session, credentials));
        }

        public IRequest<bool?> PrepareUnlinkAccountRequest(OAuthProviders provider)
        {
            return new ServerRequest<bool?>("UnlinkAccount", () => ServerStandIn.Unlink(Registry.SessionProvider.Session, provider));
        }
    }

    public class ProfileRequestFactory
    {
        public IRequest<IList<Profile>> PrepareGetProfilesRequest(string accountId)
        {
            var criteria = new ProfileCriteria();
            criteria.SetFieldFilter(ProfileFields.AccountId, accountId);
            return PrepareGetProfilesRequest(criteria);
        }

        public IRequest<IList<Profile>> PrepareGetProfilesRequest(ProfileCriteria criteria)
        {
            return new ServerRequest<IList<Profile>>("GetProfiles", () => ServerStandIn.FindProfiles(criteria));
        }

        public IRequest<uint> PrepareCountProfilesRequest(ProfileCriteria criteria)
        {
            return new ServerRequest<uint>("CountProfiles", () => (uint)ServerStandIn.FindProfiles(criteria).Count);
        }

        public IRequest<Profile> PrepareCreateProfileRequest(Profile profile)
        {
            return new ServerRequest<Profile>("CreateProfile", () => ServerStandIn.CreateProfile(profile));
        }

        public IRequest<Profile> PrepareUpdateProfileRequest(string profileId, Profile profile)
        {
            return new ServerRequest<Profile>("UpdateProfile", () => ServerStandIn.UpdateProfile(profileId, profile));
        }
    }

    public class InventoryRequestFactory
    {
        public IRequest<Inventory> PrepareGetInventoryRequest(string profileId)
        {
            return new ServerRequest<Inventory>("GetInventory", () => ServerStandIn.GetInventory(profileId));
        }

        public IRequest<bool?> PrepareAddToInventoryRequest(string profileId, ItemsCollection items, string requestId)
        {
            return new ServerRequest<bool?>("AddToInventory", () => ServerStandIn.AddItems(profileId, items));
        }

        public IRequest<bool?> PrepareRemoveFromInventoryRequest(string profileId, ItemsCollection items, string requestId)
        {
            return new ServerRequest<bool?>("RemoveFromInventory", () => ServerStandIn.RemoveItems(profileId, items));
        }

        public IRequest<bool?> PrepareClaimRewardRequest(string messageId, string profileId)
        {
            return new ServerRequest<bool?>("ClaimReward", () => ServerStandIn.ClaimAttachments(messageId, profileId));
        }
    }

    public class ExchangeRequestFactory
    {
        public IRequest<BuyTransaction> PrepareBuyRequest(BuyOrder order, string requestId)
        {
            return new ServerRequest<BuyTransaction>("Buy", () => ServerStandIn.Buy(order, requestId));
        }
    }

    public class GachaRequestFactory
    {
        public IRequest<GachaRewardTransaction> PrepareDrawRequest(DrawParameters parameters)
        {
            return new ServerRequest<GachaRewardTransaction>("Draw", () => ServerStandIn.Draw(parameters));
        }
    }

    public class HourlyRewardRequestFactory
    {
        public IRequest<HourlyRewardClaim> PrepareClaimRewardRequest(string profileId)
        {
            return new ServerRequest<HourlyRewardClaim>("ClaimHourlyReward", () => ServerStandIn.ClaimHourlyReward(profileId));
        }

        public IRequest<HourlyRewardResetInfo> PrepareGetResetInfoRequest(string profileId)
        {
            return new ServerRequest<HourlyRewardResetInfo>("GetHourlyRewardResetInfo", () => ServerStandIn.GetHourlyRewardResetInfo(profileId));
        }
    }

    public class UtilsRequestFactory
    {
        public IRequest<DateTime> PrepareGetServerTimeRequest()
        {
            return new ServerRequest<DateTime>("GetServerTime", () => ServerStandIn.Now);
        }
    }

    public class ScoreRequestFactory
    {
        public IRequest<Score> PrepareGetScoreRequest(string leaderboardId, string profileId)
        {
            return new ServerRequest<Score>("GetScore", () => ServerStandIn.GetScore(leaderboardId, profileId));
        }

        public IRequest<IList<Score>> PrepareGetScoresRequest(ScoreFilteringParameters parameters)
        {
            return new ServerRequest<IList<Score>>("GetScores", () => ServerStandIn.GetScores(parameters));
        }

        public IRequest<Score> PrepareSubmitScoreRequest(string leaderboardId, string profileId, long score)
        {
            return new ServerRequest<Score>("SubmitScore", () => ServerStandIn.SubmitScore(leaderboardId, profileId, score));
        }
    }

    public class ScheduledLeaderboardRequestFactory
    {
        public IRequest<ScheduledLeaderboard> PrepareGetLeaderboardRequest(string id)
        {
            return new ServerRequest<ScheduledLeaderboard>("GetLeaderboard", () => ServerStandIn.GetLeaderboard(id, null));
        }

        public IRequest<ScheduledLeaderboard> PrepareGetLeaderboardByNameRequest(string name)
        {
            return new ServerRequest<ScheduledLeaderboard>("GetLeaderboardByName", () => ServerStandIn.GetLeaderboard(null, name));
        }
    }

    public class LeaguesRequestFactory
    {
        public IRequest<LeagueLeaderboard> PrepareGetLeagueLeaderboardRequest()
        {
            return new ServerRequest<LeagueLeaderboard>("GetLeagueLeaderboard", ServerStandIn.GetLeagueLeaderboard);
        }

        public IRequest<PlayerLeagueInfo> PrepareGetCurrentLeagueRequest(string profileId)
        {
            return new ServerRequest<PlayerLeagueInfo>("GetCurrentLeague", () => ServerStandIn.GetCurrentLeague(profileId));
        }

        public IRequest<IList<Score>> PrepareGetScoresRequest(string profileId, List<string> withProfileData)
        {
            return new ServerRequest<IList<Score>>("GetLeagueScores", () => ServerStandIn.GetLeagueScores(profileId, withProfileData));
        }

        public IRequest<PlayerLeagueInfo> PrepareSubmitScoreChangeRequest(string profileId, long change)
        {
            return new ServerRequest<PlayerLeagueInfo>("SubmitLeagueScoreChange", () => ServerStandIn.SubmitLeagueScoreChange(profileId, change));
        }
    }

    public class FriendListRequestFactory
    {
        public IRequest<Relation> PrepareCreateFriendListRequest(string profileId)
        {
            return new ServerRequest<Relation>("CreateFriendList", () => ServerStandIn.CreateFriendList(profileId));
        }

        public IRequest<IList<Relation>> PrepareGetFriendListRequest(string friendListId)
        {
            return new ServerRequest<IList<Relation>>("GetFriendList", () => ServerStandIn.GetFriendList(friendListId));
        }

        public IRequest<Relation> PrepareAddFriendRequest(string friendListId, string friendProfileId)
        {
            return new ServerRequest<Relation>("AddFriend", () => ServerStandIn.AddFriend(friendListId, friendProfileId));
        }
    }

    public class MessageRequestFactory
    {
        public IRequest<IList<Message>> PrepareGetIncomingMessagesRequest(Criteria criteria)
        {
            return new ServerRequest<IList<Message>>("GetIncomingMessages", () => ServerStandIn.GetMessages(criteria));
        }

        public IRequest<bool?> PrepareDeleteMessageRequest(string messageId)
        {
            return new ServerRequest<bool?>("DeleteMessage", () => ServerStandIn.DeleteMessage(messageId));
        }
    }

    public class FileResourceRequestFactory
    {
        // The whole start-up content (catalogue, settings, configs' file handles) in one answer.
        public IRequest<AcceleratedResources> PrepareGetAcceleratedResourcesRequest(int version)
        {
            return new ServerRequest<AcceleratedResources>("GetAcceleratedResources", ServerStandIn.GetAcceleratedResources);
        }

        public IRequest<FileHandler> PrepareGetResourceByLabelRequest(string label)
        {
            return new ServerRequest<FileHandler>("GetResourceByLabel", () => ServerStandIn.GetFile(label));
        }
    }

    public class ExternalDownloadRequestFactory
    {
        public IRequest<string> PrepareDownloadTextRequest(string path)
        {
            return new ServerRequest<string>("DownloadText", () => System.Text.Encoding.UTF8.GetString(ServerStandIn.ReadFile(path)));
        }

        public IRequest<byte[]> PrepareDownloadBinaryRequest(string path)
        {
            return new ServerRequest<byte[]>("DownloadBinary", () => ServerStandIn.ReadFile(path));
        }

        // The art is not here: a bundle the server lists comes back blank.
        public IRequest<UnityEngine.AssetBundle> PrepareDownloadAssetBundleRequest(string path, uint version)
        {
            return new ServerRequest<UnityEngine.AssetBundle>("DownloadAssetBundle", () => ServerStandIn.GetBundle(path));
        }
    }
}

namespace Selrolor.Belvinia.Services.Admin
{
    public static class AdminRegistry
    {
        public static readonly AdminFileResourceRequestFactory FileResourceRequestFactory = new AdminFileResourceRequestFactory();

        public static void Configure()
        {
        }
    }

    public class FileCreation
    {
        public FileCreation(string label, byte[] content, string mimetype)
        {
            Label = label;
            Content = content;
            Mimetype = mimetype;
        }

        public string Label { get; private set; }
        public byte[] Content { get; private set; }
        public string Mimetype { get; private set; }
        public IDictionary<string, object> Properties { get; set; }
    }
}

namespace Selrolor.Services.Admin
{
    using Selrolor.Belvinia;
    using Selrolor.Belvinia.Services.Admin;

    public class AdminFileResourceRequestFactory
    {
        public IRequest<FileHandler> PrepareFileCreationRequest(FileCreation file)
        {
            return new ServerRequest<FileHandler>("FileCreation", () => ServerStandIn.CreateFile(file));
        }

        public IRequest<FileHandler> PrepareGetResourceByLabelRequest(string label)
        {
            return new ServerRequest<FileHandler>("GetResourceByLabel", () => ServerStandIn.GetFile(label));
        }

        public IRequest<FileHandler> PrepareFileContentUploadRequest(string fileId, byte[] content)
        {
            return new ServerRequest<FileHandler>("FileContentUpload", () => ServerStandIn.UploadFile(fileId, content));
        }
    }
}
