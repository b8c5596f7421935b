// Stand-in for the game's backend server: an in-process server behind the Belvinia SDK, state kept in belvinia-server.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Selrolor.Belvinia.Common;
using Selrolor.Belvinia.Entities;
using Selrolor.Belvinia.Protocol;
using Selrolor.Belvinia.Services.Admin;

namespace Selrolor.Belvinia.Server
{
    // The shipped content: catalogue, templates and leaderboards (data/catalogue.json).
    public class Catalogue : AcceleratedResources
    {
        public Dictionary<string, ProfileTemplate> ProfileTemplates = new Dictionary<string, ProfileTemplate>();
        public List<ScheduledLeaderboard> Leaderboards = new List<ScheduledLeaderboard>();
        public List<ShippedPlayer> Players = new List<ShippedPlayer>();
    }

    // Another player already on the server: a profile, its scores by leaderboard id and its league rating.
    public class ShippedPlayer : Profile
    {
        public Dictionary<string, long> Scores = new Dictionary<string, long>();
        public long? LeagueRating;
    }

    public class ProfileTemplate
    {
        public Dictionary<string, object> Properties = new Dictionary<string, object>();
        public ItemsCollection Inventory = new ItemsCollection();
    }

    public class Account
    {
        public string Id;
        public string Email;
        public string Password;
        public string FacebookId;
    }

    public class ScoreRecord
    {
        public string LeaderboardId;
        public string ProfileId;
        public long Value;
    }

    public class State
    {
        public DateTime Clock = ServerClock.FirstDay;
        public int NextId = 1;
        public int Draws;
        public List<Account> Accounts = new List<Account>();
        public List<Profile> Profiles = new List<Profile>();
        public Dictionary<string, ItemsCollection> Inventories = new Dictionary<string, ItemsCollection>();
        public List<Relation> Relations = new List<Relation>();
        public List<Message> Messages = new List<Message>();
        public Dictionary<string, DateTime> HourlyClaims = new Dictionary<string, DateTime>();
        public List<ScheduledLeaderboard> Boards = new List<ScheduledLeaderboard>();
        public List<ScoreRecord> Scores = new List<ScoreRecord>();
        public Dictionary<string, long> LeagueRatings = new Dictionary<string, long>();
        public DateTime? LeagueSeasonEnd;
        public List<FileHandler> Files = new List<FileHandler>();
        public List<string> BuyRequests = new List<string>();
    }

    public static class ServerStandIn
    {
        public const string StateFileName = "belvinia-server.json";
        private const int Seed = 20200601;

        // Where data/ was copied next to the binaries; tests may point it elsewhere.
        public static string DataFolder = Path.Combine(AppContext.BaseDirectory, "Belvinia", "data");
        // The admin account, a setting of the stand-in: the only one its admin API accepts.
        public static string AdminEmail = Environment.GetEnvironmentVariable("BELVINIA_ADMIN_EMAIL") ?? "admin@server.local";
        public static string AdminPassword = Environment.GetEnvironmentVariable("BELVINIA_ADMIN_PASSWORD") ?? "admin-password";
        private const string AdminAccountId = "admin";
        // While set, every request fails with ServerUnreachableException.
        public static bool Unreachable;

        private static readonly JSONProtocolSerializer serializer = new JSONProtocolSerializer();
        private static readonly Dictionary<string, Queue<Exception>> failures = new Dictionary<string, Queue<Exception>>();
        private static Catalogue catalogue;
        private static State state;
        private static float realtimeAtLoad;

        private static string StatePath
        {
            get { return Path.Combine(UnityEngine.Application.persistentDataPath, StateFileName); }
        }

        private static string UploadFolder
        {
            get { return Path.Combine(UnityEngine.Application.persistentDataPath, "belvinia-files"); }
        }

        public static Catalogue Catalogue
        {
            get
            {
                if (catalogue == null)
                {
                    catalogue = serializer.Deserialize<Catalogue>(File.ReadAllText(Path.Combine(DataFolder, "catalogue.json")));
                }
                return catalogue;
            }
        }

        private static State S
        {
            get
            {
                if (state == null)
                {
                    state = File.Exists(StatePath) ? serializer.Deserialize<State>(File.ReadAllText(StatePath)) : NewState();
                    realtimeAtLoad = UnityEngine.Time.realtimeSinceStartup;
                }
                return state;
            }
        }

        // A new server holds the shipped players.
        private static State NewState()
        {
            var fresh = new State();
            foreach (var player in Catalogue.Players)
            {
                fresh.Accounts.Add(new Account { Id = player.AccountId });
                fresh.Profiles.Add(new Profile { Id = player.Id, AccountId = player.AccountId, Name = player.Name, Properties = new Dictionary<string, object>(player.Properties) });
                fresh.Scores.AddRange(player.Scores.Select(p => new ScoreRecord { LeaderboardId = p.Key, ProfileId = player.Id, Value = p.Value }));
                if (player.LeagueRating != null)
                {
                    fresh.LeagueRatings[player.Id] = player.LeagueRating.Value;
                }
            }
            return fresh;
        }

        // Server clock: the saved clock plus the engine's real time since the state was loaded.
        public static DateTime Now
        {
            get
            {
                DateTime clock = S.Clock;
                // The engine's clock starts again when the game restarts; the server's goes on from its last save.
                if (UnityEngine.Time.realtimeSinceStartup < realtimeAtLoad)
                {
                    realtimeAtLoad = 0;
                }
                return clock.AddSeconds(UnityEngine.Time.realtimeSinceStartup - realtimeAtLoad);
            }
        }

        // Forgets everything: the state file, uploads and the in-memory state.
        public static void Reset()
        {
            state = null;
            catalogue = null;
            failures.Clear();
            Unreachable = false;
            Services.Registry.SessionProvider.Session = null;
            if (File.Exists(StatePath))
            {
                File.Delete(StatePath);
            }
            if (Directory.Exists(UploadFolder))
            {
                Directory.Delete(UploadFolder, true);
            }
        }

        // The next request of this kind (e.g. "Buy", "GetInventory", "Login") fails with the given error.
        public static void FailNext(string requestKind, Exception error)
        {
            if (!failures.ContainsKey(requestKind))
            {
                failures[requestKind] = new Queue<Exception>();
            }
            failures[requestKind].Enqueue(error);
        }

        public static void AdvanceTime(TimeSpan span)
        {
            S.Clock = S.Clock.Add(span);
            Save();
        }

        public static Message SendMessage(string destination, string body, IDictionary<string, object> properties)
        {
            var message = new Message { Id = NewId("msg"), Destination = destination, Body = body, Properties = properties };
            S.Messages.Add(message);
            Save();
            return message;
        }

        public static T Run<T>(string kind, Func<T> operation)
        {
            if (Unreachable)
            {
                throw new ServerUnreachableException();
            }
            Queue<Exception> queue;
            if (failures.TryGetValue(kind, out queue) && queue.Count > 0)
            {
                throw queue.Dequeue();
            }
            T result;
            try
            {
                result = operation();
            }
            catch
            {
                // A failed request leaves no trace: the state is read again from the last save.
                var now = Now;
                state = null;
                S.Clock = now;
                throw;
            }
            Save();
            return Copy(result);
        }

        private static T Copy<T>(T value)
        {
            if (value == null || value is string || value is byte[] || typeof(T).IsValueType || value is UnityEngine.Object)
            {
                return value;
            }
            return serializer.Deserialize<T>(serializer.Serialize(value));
        }

        private static void Save()
        {
            S.Clock = Now;
            realtimeAtLoad = UnityEngine.Time.realtimeSinceStartup;
            Directory.CreateDirectory(UnityEngine.Application.persistentDataPath);
            File.WriteAllText(StatePath, serializer.Serialize(S));
        }

        private static string NewId(string prefix)
        {
            return prefix + "-" + S.NextId++;
        }

        // Accounts and sessions

        public static string CreateAccount(string email, string password)
        {
            if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(password))
            {
                throw new InvalidCredentialsException("Email and password are required");
            }
            if (S.Accounts.Any(a => a.Email == email))
            {
                throw new ConflictException("Account already exists: " + email);
            }
            var account = new Account { Id = NewId("account"), Email = email, Password = password };
            S.Accounts.Add(account);
            return account.Id;
        }

        public static EmailPasswordLoginData CreateTemporaryAccount()
        {
            string name = "guest" + S.NextId;
            CreateAccount(name + "@temporary.example", name);
            return new EmailPasswordLoginData(name + "@temporary.example", name, null);
        }

        public static bool? DeleteAccount(string accountId)
        {
            var account = FindAccount(accountId);
            S.Accounts.Remove(account);
            foreach (var profile in S.Profiles.Where(p => p.AccountId == accountId).ToList())
            {
                S.Profiles.Remove(profile);
                S.Inventories.Remove(profile.Id);
                S.Scores.RemoveAll(s => s.ProfileId == profile.Id);
                S.LeagueRatings.Remove(profile.Id);
            }
            return true;
        }

        public static Session Login(EmailPasswordLoginData credentials)
        {
            if (credentials.EmailAddress == AdminEmail)
            {
                if (credentials.Password != AdminPassword)
                {
                    throw new InvalidCredentialsException("Wrong password");
                }
                return new Session { AccountId = AdminAccountId };
            }
            var account = S.Accounts.FirstOrDefault(a => a.Email == credentials.EmailAddress);
            if (account == null)
            {
                throw new UndefinedObjectException("Unknown account: " + credentials.EmailAddress);
            }
            if (account.Password != credentials.Password)
            {
                throw new InvalidCredentialsException("Wrong password");
            }
            return new Session { AccountId = account.Id, Properties = new Dictionary<string, object> { { "email", account.Email } } };
        }

        public static Session Login(MobileOAuthLoginData credentials)
        {
            if (string.IsNullOrEmpty(credentials.UserId) || string.IsNullOrEmpty(credentials.AccessToken))
            {
                throw new InvalidCredentialsException("Missing access token");
            }
            var account = S.Accounts.FirstOrDefault(a => a.FacebookId == credentials.UserId);
            if (account == null)
            {
                throw new UndefinedObjectException("No account linked to this user");
            }
            return new Session
            {
                AccountId = account.Id,
                Properties = new Dictionary<string, object>
                {
                    { "access_token", credentials.AccessToken },
                    { "oauth_provider_name", credentials.Provider.ToString() }
                }
            };
        }

        public static bool? Link(Session session, MobileOAuthLoginData credentials)
        {
            var account = FindAccount(session);
            var other = S.Accounts.FirstOrDefault(a => a.FacebookId == credentials.UserId);
            if (other != null && other != account)
            {
                throw new ConflictException("This user is linked to another account");
            }
            account.FacebookId = credentials.UserId;
            return true;
        }

        public static bool? Unlink(Session session, OAuthProviders provider)
        {
            var account = FindAccount(session);
            if (account.FacebookId == null)
            {
                throw new InvalidOperationException("The account is not linked");
            }
            account.FacebookId = null;
            return true;
        }

        private static Account FindAccount(Session session)
        {
            if (session == null)
            {
                throw new InvalidSDKUsageException("Not logged in");
            }
            return FindAccount(session.AccountId);
        }

        private static Account FindAccount(string accountId)
        {
            var account = S.Accounts.FirstOrDefault(a => a.Id == accountId);
            if (account == null)
            {
                throw new UndefinedObjectException("Unknown account: " + accountId);
            }
            return account;
        }

        // Profiles

        public static IList<Profile> FindProfiles(Criteria criteria)
        {
            var found = S.Profiles.Where(p => Matches(p, criteria)).Skip((int)criteria.Offset);
            return (criteria.Limit > 0 ? found.Take((int)criteria.Limit) : found).ToList();
        }

        private static bool Matches(Profile profile, Criteria criteria)
        {
            foreach (var filter in criteria.Fields)
            {
                string value = filter.Key == "Id" ? profile.Id : filter.Key == "Name" ? profile.Name : profile.AccountId;
                if (!Passes(value, filter.Value))
                {
                    return false;
                }
            }
            foreach (var filter in criteria.PropertyFilters)
            {
                object value = null;
                if (profile.Properties != null)
                {
                    profile.Properties.TryGetValue(filter.Key, out value);
                }
                if (!Passes(value, filter.Value))
                {
                    return false;
                }
            }
            return true;
        }

        private static bool Passes(object value, Filter filter)
        {
            bool equal = Convert.ToString(value) == Convert.ToString(filter.Value);
            return filter.Operator == FilterOperators.Equal ? equal : !equal;
        }

        public static Profile CreateProfile(Profile profile)
        {
            FindAccount(profile.AccountId);
            ProfileTemplate template;
            if (!Catalogue.ProfileTemplates.TryGetValue(profile.TemplateLabel ?? string.Empty, out template))
            {
                throw new UndefinedObjectException("Unknown profile template: " + profile.TemplateLabel);
            }
            var created = Copy(profile);
            created.Id = NewId("profile");
            created.Properties = new Dictionary<string, object>(template.Properties);
            foreach (var property in profile.Properties ?? new Dictionary<string, object>())
            {
                created.Properties[property.Key] = property.Value;
            }
            S.Profiles.Add(created);
            S.Inventories[created.Id] = new ItemsCollection(template.Inventory);
            return created;
        }

        public static Profile UpdateProfile(string profileId, Profile changes)
        {
            var profile = FindProfile(profileId);
            if (changes.Name != null)
            {
                profile.Name = changes.Name;
            }
            foreach (var property in Copy(changes.Properties) ?? new Dictionary<string, object>())
            {
                profile.Properties[property.Key] = property.Value;
            }
            return profile;
        }

        private static Profile FindProfile(string profileId)
        {
            var profile = S.Profiles.FirstOrDefault(p => p.Id == profileId);
            if (profile == null)
            {
                throw new UndefinedObjectException("Unknown profile: " + profileId);
            }
            if (profile.Properties == null)
            {
                profile.Properties = new Dictionary<string, object>();
            }
            return profile;
        }

        private static Profile ProfileData(string profileId, List<string> fields)
        {
            var profile = S.Profiles.FirstOrDefault(p => p.Id == profileId);
            if (profile == null || fields == null)
            {
                return profile;
            }
            var properties = new Dictionary<string, object>();
            foreach (var field in fields.Where(f => profile.Properties != null && profile.Properties.ContainsKey(f)))
            {
                properties[field] = profile.Properties[field];
            }
            return new Profile { Id = profile.Id, Name = profile.Name, Properties = properties };
        }

        // Inventories, purchases, draws

        public static Inventory GetInventory(string profileId)
        {
            return new Inventory { ProfileId = profileId, Items = Items(profileId) };
        }

        private static ItemsCollection Items(string profileId)
        {
            FindProfile(profileId);
            ItemsCollection items;
            if (!S.Inventories.TryGetValue(profileId, out items))
            {
                S.Inventories[profileId] = items = new ItemsCollection();
            }
            return items;
        }

        public static bool? AddItems(string profileId, IDictionary<string, uint> added)
        {
            var items = Items(profileId);
            foreach (var pair in added)
            {
                if (!Catalogue.Items.Any(i => i.Label == pair.Key))
                {
                    throw new UndefinedObjectException("Unknown item: " + pair.Key);
                }
            }
            foreach (var pair in added)
            {
                uint quantity;
                items.TryGetValue(pair.Key, out quantity);
                items[pair.Key] = quantity + pair.Value;
            }
            return true;
        }

        public static bool? RemoveItems(string profileId, IDictionary<string, uint> removed)
        {
            var items = Items(profileId);
            foreach (var pair in removed)
            {
                uint quantity;
                if (!items.TryGetValue(pair.Key, out quantity) || quantity < pair.Value)
                {
                    throw new InsufficientFundsException(string.Format("Not enough {0}: {1} of {2}", pair.Key, quantity, pair.Value));
                }
            }
            foreach (var pair in removed)
            {
                items[pair.Key] -= pair.Value;
            }
            return true;
        }

        private static bool SamePrice(IDictionary<string, uint> a, IDictionary<string, uint> b)
        {
            return a != null && b != null && a.Count == b.Count && a.All(p => b.ContainsKey(p.Key) && b[p.Key] == p.Value);
        }

        public static BuyTransaction Buy(BuyOrder order, string requestId)
        {
            var transaction = new BuyTransaction { Id = NewId("buy"), Order = order };
            List<Price> prices;
            if (order.IsPackage)
            {
                var package = Catalogue.ItemPackages.FirstOrDefault(p => p.Label == order.PurchasableLabel);
                if (package == null)
                {
                    throw new UndefinedObjectException("Unknown package: " + order.PurchasableLabel);
                }
                prices = package.Content.Price;
                foreach (var value in package.Content.Items)
                {
                    uint quantity;
                    transaction.Added.TryGetValue(value.ItemLabel, out quantity);
                    transaction.Added[value.ItemLabel] = quantity + value.Quantity * order.Quantity;
                }
            }
            else
            {
                var item = Catalogue.Items.FirstOrDefault(i => i.Label == order.PurchasableLabel);
                if (item == null)
                {
                    throw new UndefinedObjectException("Unknown item: " + order.PurchasableLabel);
                }
                prices = item.Content.Price;
                transaction.Added[item.Label] = order.Quantity;
            }
            if (!prices.Any(p => SamePrice(p, order.RequestedPrice)))
            {
                throw new InvalidOperationException("The requested price is not offered for " + order.PurchasableLabel);
            }
            if (requestId != null && S.BuyRequests.Contains(requestId))
            {
                throw new ConflictException("Purchase already done: " + requestId);
            }
            RemoveItems(order.ProfileId, order.RequestedPrice.ToDictionary(p => p.Key, p => p.Value * order.Quantity));
            AddItems(order.ProfileId, transaction.Added);
            if (requestId != null)
            {
                S.BuyRequests.Add(requestId);
            }
            return transaction;
        }

        public static GachaRewardTransaction Draw(DrawParameters parameters)
        {
            var gacha = Catalogue.GachaConfigs.FirstOrDefault(g => g.Label == parameters.GachaName);
            if (gacha == null)
            {
                throw new UndefinedObjectException("Unknown gacha: " + parameters.GachaName);
            }
            var price = parameters.Price == null ? null : gacha.Content.Prices.FirstOrDefault(p => p.Draws == parameters.Price.Draws && SamePrice(p.Price, parameters.Price.Price));
            if (price == null)
            {
                throw new InvalidOperationException("The draw price is not offered by " + gacha.Label);
            }
            RemoveItems(parameters.ProfileId, price.Price);
            var random = new Random(Seed + S.Draws++);
            long total = gacha.Content.Rewards.Sum(r => (long)r.Weight);
            var transaction = new GachaRewardTransaction { Id = NewId("draw") };
            var added = new ItemsCollection();
            for (int i = 0; i < price.Draws; i++)
            {
                long roll = (long)(random.NextDouble() * total);
                var reward = gacha.Content.Rewards.First(r => (roll -= r.Weight) < 0);
                transaction.Properties.Rewards.Add(new GachaRewardTransaction.GachaReward { ItemLabel = reward.ItemLabel, Quantity = reward.Quantity });
                uint quantity;
                added.TryGetValue(reward.ItemLabel, out quantity);
                added[reward.ItemLabel] = quantity + reward.Quantity;
            }
            AddItems(parameters.ProfileId, added);
            return transaction;
        }

        // Hourly reward

        private static PeriodicRewardConfiguration HourlyReward
        {
            get { return Catalogue.PeriodicRewardConfigs.First(); }
        }

        public static HourlyRewardResetInfo GetHourlyRewardResetInfo(string profileId)
        {
            FindProfile(profileId);
            DateTime last;
            var reset = S.HourlyClaims.TryGetValue(profileId, out last) ? last.AddSeconds(HourlyReward.Content.PeriodSeconds) : Now;
            return new HourlyRewardResetInfo { ResetTime = reset, ServerTime = Now };
        }

        public static HourlyRewardClaim ClaimHourlyReward(string profileId)
        {
            if (!GetHourlyRewardResetInfo(profileId).IsAvailable())
            {
                throw new InvalidOperationException("The hourly reward is not available yet");
            }
            AddItems(profileId, HourlyReward.Content.Reward);
            S.HourlyClaims[profileId] = Now;
            var claim = new HourlyRewardClaim();
            claim.Properties.Reward = HourlyReward.Content.Reward;
            return claim;
        }

        // Leaderboards: a catalogue board whose name ends with "_" stands for a family made on demand.

        public static ScheduledLeaderboard GetLeaderboard(string id, string name)
        {
            var board = S.Boards.FirstOrDefault(b => id != null ? b.Id == id : b.Name == name);
            if (board == null)
            {
                var definition = Catalogue.Leaderboards.FirstOrDefault(b => id != null ? b.Id == id
                    : b.Name == name || (b.Name.EndsWith("_") && name.StartsWith(b.Name) && name.Length > b.Name.Length));
                if (definition == null)
                {
                    throw new UndefinedObjectException("Unknown leaderboard: " + (id ?? name));
                }
                board = Copy(definition);
                board.Name = name ?? definition.Name;
                board.Id = definition.Name == board.Name ? definition.Id : definition.Id + board.Name.Substring(definition.Name.Length);
                board.Expires = Now.Date.AddDays(Math.Max(1u, board.PeriodDays));
                S.Boards.Add(board);
            }
            while (Now >= board.Expires)
            {
                CloseLeaderboardPeriod(board);
            }
            return board;
        }

        // Ends a period: individual and friends rewards are sent, the scores start again.
        private static void CloseLeaderboardPeriod(ScheduledLeaderboard board)
        {
            var ranked = S.Scores.Where(s => s.LeaderboardId == board.Id).OrderByDescending(s => s.Value).ToList();
            for (int i = 0; i < ranked.Count; i++)
            {
                var tier = FindTier(board.Properties.IndividualRewardTiers, i + 1);
                if (tier != null)
                {
                    AddItems(ranked[i].ProfileId, tier.Rewards);
                    SendMessage(ranked[i].ProfileId, "Leaderboard reward", new Dictionary<string, object>
                    {
                        { "leaderboard_id", board.Id }, { "items", tier.Rewards.ToDictionary(p => p.Key, p => (object)p.Value) }
                    });
                }
            }
            foreach (var record in ranked)
            {
                var relation = S.Relations.FirstOrDefault(r => r.OwnerId == record.ProfileId && r.ElementId == null);
                if (relation == null)
                {
                    continue;
                }
                var group = FriendIds(relation.RelationId);
                int rank = ranked.Count(s => group.Contains(s.ProfileId) && s.Value > record.Value) + 1;
                var tier = FindTier(board.Properties.FriendsRewardTiers, rank);
                if (tier != null && ranked.Count(s => group.Contains(s.ProfileId)) > 1)
                {
                    SendAttachments(record.ProfileId, "friends_leaderboard_reward", tier.Rewards);
                }
            }
            S.Scores.RemoveAll(s => s.LeaderboardId == board.Id);
            board.Expires = board.Expires.Value.AddDays(Math.Max(1u, board.PeriodDays));
        }

        private static RewardConfiguration FindTier(IList<RewardConfiguration> tiers, int rank)
        {
            return tiers.FirstOrDefault(t => rank >= t.RankRangeStart && rank <= t.RankRangeEnd && t.Rewards.Count > 0);
        }

        private static void SendAttachments(string profileId, string type, ItemsCollection rewards)
        {
            SendMessage(profileId, "Your reward", new Dictionary<string, object>
            {
                { "type", type }, { "attachments", rewards.ToDictionary(p => p.Key, p => (object)p.Value) }
            });
        }

        public static Score GetScore(string leaderboardId, string profileId)
        {
            GetLeaderboard(leaderboardId, null);
            var record = S.Scores.FirstOrDefault(s => s.LeaderboardId == leaderboardId && s.ProfileId == profileId);
            if (record == null)
            {
                throw new UndefinedObjectException("No score for " + profileId);
            }
            return ToScore(record, S.Scores.Count(s => s.LeaderboardId == leaderboardId && s.Value > record.Value) + 1, null);
        }

        private static Score ToScore(ScoreRecord record, int rank, List<string> fields)
        {
            return new Score
            {
                LeaderboardId = record.LeaderboardId, ProfileId = record.ProfileId, Value = record.Value, Rank = rank,
                Profile = ProfileData(record.ProfileId, fields)
            };
        }

        public static IList<Score> GetScores(ScoreFilteringParameters parameters)
        {
            GetLeaderboard(parameters.LeaderboardId, null);
            var scores = S.Scores.Where(s => s.LeaderboardId == parameters.LeaderboardId);
            if (parameters.RelationId != null)
            {
                var group = FriendIds(parameters.RelationId);
                scores = scores.Where(s => group.Contains(s.ProfileId));
            }
            var ranked = scores.OrderByDescending(s => s.Value).ToList();
            var limit = parameters.Limit == 0 ? ranked.Count : (int)parameters.Limit;
            return ranked.Select((s, i) => ToScore(s, i + 1, parameters.WithProfileData)).Skip((int)parameters.Offset).Take(limit).ToList();
        }

        public static Score SubmitScore(string leaderboardId, string profileId, long value)
        {
            GetLeaderboard(leaderboardId, null);
            FindProfile(profileId);
            var record = S.Scores.FirstOrDefault(s => s.LeaderboardId == leaderboardId && s.ProfileId == profileId);
            if (record == null)
            {
                S.Scores.Add(record = new ScoreRecord { LeaderboardId = leaderboardId, ProfileId = profileId });
            }
            record.Value = value;
            return GetScore(leaderboardId, profileId);
        }

        // Leagues: a player joins the league of their rating with their first score change.

        private static LeaguesConfiguration.Configuration Leagues
        {
            get { return Catalogue.LeaguesConfig.Content; }
        }

        private static DateTime SeasonEnd()
        {
            if (S.LeagueSeasonEnd == null)
            {
                S.LeagueSeasonEnd = Now.Date.AddDays(Leagues.SeasonDays);
            }
            while (Now >= S.LeagueSeasonEnd.Value)
            {
                foreach (var league in Leagues.Leagues)
                {
                    var members = LeagueMembers(league);
                    for (int i = 0; i < members.Count; i++)
                    {
                        var tier = FindTier(league.Rewards, i + 1);
                        if (tier != null)
                        {
                            SendAttachments(members[i].Key, "league_reward", tier.Rewards);
                        }
                    }
                }
                S.LeagueSeasonEnd = S.LeagueSeasonEnd.Value.AddDays(Math.Max(1u, Leagues.SeasonDays));
            }
            return S.LeagueSeasonEnd.Value;
        }

        private static League LeagueOf(long rating)
        {
            return Leagues.Leagues.FirstOrDefault(l => rating >= l.MinRating && rating <= l.MaxRating) ?? Leagues.Leagues.Last();
        }

        private static List<KeyValuePair<string, long>> LeagueMembers(League league)
        {
            return S.LeagueRatings.Where(r => LeagueOf(r.Value) == league).OrderByDescending(r => r.Value).ToList();
        }

        public static LeagueLeaderboard GetLeagueLeaderboard()
        {
            return new LeagueLeaderboard { Expires = SeasonEnd(), Leagues = Leagues.Leagues };
        }

        public static PlayerLeagueInfo GetCurrentLeague(string profileId)
        {
            FindProfile(profileId);
            long rating;
            if (!S.LeagueRatings.TryGetValue(profileId, out rating))
            {
                throw new NotQualifiedException("The player has no league score yet");
            }
            return new PlayerLeagueInfo { Name = LeagueOf(rating).Name, Rating = rating, SeasonEndDate = SeasonEnd() };
        }

        public static IList<Score> GetLeagueScores(string profileId, List<string> fields)
        {
            var league = LeagueOf(GetCurrentLeague(profileId).Rating);
            return LeagueMembers(league).Take(Leagues.GroupSize == 0 ? int.MaxValue : (int)Leagues.GroupSize)
                .Select((r, i) => ToScore(new ScoreRecord { LeaderboardId = league.Name, ProfileId = r.Key, Value = r.Value }, i + 1, fields)).ToList();
        }

        public static PlayerLeagueInfo SubmitLeagueScoreChange(string profileId, long change)
        {
            FindProfile(profileId);
            SeasonEnd();
            long rating;
            S.LeagueRatings.TryGetValue(profileId, out rating);
            S.LeagueRatings[profileId] = Math.Max(0, rating + change);
            return GetCurrentLeague(profileId);
        }

        // Friend lists: the list itself is a relation with no element; each friend one more relation.

        public static Relation CreateFriendList(string profileId)
        {
            FindProfile(profileId);
            var relation = new Relation { RelationId = NewId("friends"), OwnerId = profileId };
            S.Relations.Add(relation);
            return relation;
        }

        private static Relation FindFriendList(string relationId)
        {
            var list = S.Relations.FirstOrDefault(r => r.RelationId == relationId && r.ElementId == null);
            if (list == null)
            {
                throw new UndefinedObjectException("Unknown friend list: " + relationId);
            }
            return list;
        }

        // The owner and the friends of a list.
        private static HashSet<string> FriendIds(string relationId)
        {
            var ids = new HashSet<string>(S.Relations.Where(r => r.RelationId == relationId && r.ElementId != null).Select(r => r.ElementId));
            ids.Add(FindFriendList(relationId).OwnerId);
            return ids;
        }

        public static IList<Relation> GetFriendList(string relationId)
        {
            FindFriendList(relationId);
            return S.Relations.Where(r => r.RelationId == relationId && r.ElementId != null).ToList();
        }

        public static Relation AddFriend(string relationId, string friendProfileId)
        {
            var list = FindFriendList(relationId);
            FindProfile(friendProfileId);
            if (S.Relations.Any(r => r.RelationId == relationId && r.ElementId == friendProfileId))
            {
                throw new ConflictException("Already a friend: " + friendProfileId);
            }
            var relation = new Relation { RelationId = relationId, OwnerId = list.OwnerId, ElementId = friendProfileId };
            S.Relations.Add(relation);
            return relation;
        }

        // Messages

        public static IList<Message> GetMessages(Criteria criteria)
        {
            Filter destination;
            criteria.Fields.TryGetValue(MessageFields.Destination.Value, out destination);
            if (destination == null || destination.Value == null)
            {
                throw new InvalidSDKUsageException("A destination is required");
            }
            SeasonEnd();
            foreach (var board in S.Boards.ToList())
            {
                GetLeaderboard(board.Id, null);
            }
            return S.Messages.Where(m => Passes(m.Destination, destination)).ToList();
        }

        private static Message FindMessage(string messageId)
        {
            var message = S.Messages.FirstOrDefault(m => m.Id == messageId);
            if (message == null)
            {
                throw new UndefinedObjectException("Unknown message: " + messageId);
            }
            return message;
        }

        public static bool? DeleteMessage(string messageId)
        {
            S.Messages.Remove(FindMessage(messageId));
            return true;
        }

        public static bool? ClaimAttachments(string messageId, string profileId)
        {
            var message = FindMessage(messageId);
            object attachments = null;
            if (message.Destination != profileId || message.Properties == null || !message.Properties.TryGetValue("attachments", out attachments))
            {
                throw new UndefinedObjectException("No attachment for this profile in " + messageId);
            }
            if (message.Claimed)
            {
                throw new InvalidOperationException("Already claimed: " + messageId);
            }
            var items = ((IDictionary<string, object>)attachments).ToDictionary(p => p.Key, p => Convert.ToUInt32(p.Value));
            AddItems(profileId, items);
            message.Claimed = true;
            return true;
        }

        // Files: the shipped ones are read from data/, uploaded ones from the data folder.

        public static AcceleratedResources GetAcceleratedResources()
        {
            var resources = new AcceleratedResources();
            foreach (var field in typeof(AcceleratedResources).GetFields())
            {
                field.SetValue(resources, field.GetValue(Catalogue));
            }
            resources.FileHandles = Catalogue.FileHandles.Concat(S.Files).ToList();
            return resources;
        }

        public static FileHandler GetFile(string label)
        {
            var file = Catalogue.FileHandles.Concat(S.Files).FirstOrDefault(f => f.Label == label || f.Id == label);
            if (file == null)
            {
                throw new UndefinedObjectException("Unknown file: " + label);
            }
            return file;
        }

        public static byte[] ReadFile(string path)
        {
            foreach (var folder in new[] { DataFolder, UploadFolder })
            {
                var full = Path.GetFullPath(Path.Combine(folder, path ?? string.Empty));
                if (full.StartsWith(Path.GetFullPath(folder)) && File.Exists(full))
                {
                    return File.ReadAllBytes(full);
                }
            }
            throw new UndefinedObjectException("No file at " + path);
        }

        public static UnityEngine.AssetBundle GetBundle(string path)
        {
            if (!Catalogue.FileHandles.Any(f => f.Path == path))
            {
                throw new UndefinedObjectException("No asset bundle at " + path);
            }
            return new UnityEngine.AssetBundle { name = Path.GetFileName(path) };
        }

        private static void RequireAdmin()
        {
            if (Services.Registry.SessionProvider.Session?.AccountId != AdminAccountId)
            {
                throw new InvalidCredentialsException("The admin account is required");
            }
        }

        public static FileHandler CreateFile(FileCreation creation)
        {
            RequireAdmin();
            if (Catalogue.FileHandles.Concat(S.Files).Any(f => f.Label == creation.Label))
            {
                throw new ConflictException("File already exists: " + creation.Label);
            }
            var file = new FileHandler
            {
                Id = NewId("file"), Label = creation.Label, Mimetype = creation.Mimetype,
                Path = creation.Label + (creation.Mimetype == "image/png" ? ".png" : ".bin"),
                Properties = creation.Properties ?? new Dictionary<string, object>()
            };
            S.Files.Add(file);
            return UploadFile(file.Id, creation.Content);
        }

        public static FileHandler UploadFile(string fileId, byte[] content)
        {
            RequireAdmin();
            var file = S.Files.FirstOrDefault(f => f.Id == fileId);
            if (file == null)
            {
                throw new UndefinedObjectException("Unknown uploaded file: " + fileId);
            }
            Directory.CreateDirectory(UploadFolder);
            File.WriteAllBytes(Path.Combine(UploadFolder, file.Path), content ?? new byte[0]);
            file.Version++;
            return file;
        }
    }
}
