// Stand-in for the Selrolor.Belvinia SDK entities (profiles, items, inventories, scores, messages, files...).
using System;
using System.Collections.Generic;

namespace Selrolor.Belvinia.Entities
{
    public class ItemsCollection : Dictionary<string, uint>
    {
        public ItemsCollection() { }
        public ItemsCollection(IDictionary<string, uint> items) : base(items) { }
    }

    public class Price : ItemsCollection
    {
    }

    public class AddedValue
    {
        public string ItemLabel;
        public uint Quantity;
    }

    public abstract class BaseResource
    {
        public string Id;
        public string Label;
        public IDictionary<string, object> Properties = new Dictionary<string, object>();
    }

    public class Item : BaseResource
    {
        public Configuration Content = new Configuration();

        public class Configuration
        {
            public string Name;
            public string Description;
            public List<Price> Price = new List<Price>();
        }
    }

    public class ItemPackage : BaseResource
    {
        public Configuration Content = new Configuration();

        public class Configuration
        {
            public string Name;
            public string Description;
            public List<Price> Price = new List<Price>();
            public List<AddedValue> Items = new List<AddedValue>();
        }
    }

    public class IAPPackage : BaseResource
    {
        public Configuration Content = new Configuration();

        public class Configuration
        {
            public string Name;
            public string StoreId;
            public List<AddedValue> AddedValue = new List<AddedValue>();
        }
    }

    public class Achievement : BaseResource
    {
        public Configuration Content = new Configuration();

        public class Configuration
        {
            public string Name;
            public string Description;
            public uint? Requirement;
            public List<AddedValue> Reward = new List<AddedValue>();
        }
    }

    public class Setting : BaseResource
    {
        public Configuration Content = new Configuration();

        public class Configuration
        {
            public object Data;
        }
    }

    public class PeriodicRewardConfiguration : BaseResource
    {
        public Configuration Content = new Configuration();

        public class Configuration
        {
            public uint PeriodSeconds;
            public ItemsCollection Reward = new ItemsCollection();
        }
    }

    public class FileHandler : BaseResource
    {
        public string Path;
        public string Mimetype;
        public uint Version;
    }

    public class DrawPrice
    {
        public uint Draws;
        public ItemsCollection Price = new ItemsCollection();
    }

    public class GachaConfig : BaseResource
    {
        public Configuration Content = new Configuration();

        public class Configuration
        {
            public List<DrawPrice> Prices = new List<DrawPrice>();
            public List<WeightedReward> Rewards = new List<WeightedReward>();
        }

        public class WeightedReward
        {
            public string ItemLabel;
            public uint Quantity;
            public uint Weight;
        }
    }

    public class DrawParameters
    {
        public string ProfileId;
        public string GachaName;
        public DrawPrice Price;
        public string IdempotencyId;
    }

    public class GachaRewardTransaction
    {
        public string Id;
        public TransactionProperties Properties = new TransactionProperties();

        public class TransactionProperties
        {
            public List<GachaReward> Rewards = new List<GachaReward>();
        }

        public class GachaReward
        {
            public string ItemLabel;
            public uint Quantity;
        }
    }

    public class BuyOrder
    {
        public bool IsPackage;
        public string ProfileId;
        public string PurchasableLabel;
        public Price RequestedPrice;
        public uint Quantity;

        public static BuyOrder CreateItemBuyOrder()
        {
            return new BuyOrder();
        }

        public static BuyOrder CreatePackageBuyOrder()
        {
            return new BuyOrder { IsPackage = true };
        }
    }

    public class BuyTransaction
    {
        public string Id;
        public BuyOrder Order;
        public ItemsCollection Added = new ItemsCollection();
    }

    public class Inventory
    {
        public string ProfileId;
        public ItemsCollection Items = new ItemsCollection();
    }

    public class HourlyRewardClaim
    {
        public ClaimProperties Properties = new ClaimProperties();

        public class ClaimProperties
        {
            public ItemsCollection Reward = new ItemsCollection();
        }
    }

    public class HourlyRewardResetInfo
    {
        public DateTime ResetTime;
        public DateTime ServerTime;

        public bool IsAvailable()
        {
            return ServerTime >= ResetTime;
        }
    }

    public class Profile
    {
        public string Id;
        public string AccountId;
        public string Name;
        public string TemplateLabel;
        public IDictionary<string, object> Properties;
    }

    public class EntityField
    {
        public EntityField(string value)
        {
            Value = value;
        }

        public string Value { get; private set; }
    }

    public static class ProfileFields
    {
        public static readonly EntityField Id = new EntityField("Id");
        public static readonly EntityField Name = new EntityField("Name");
        public static readonly EntityField AccountId = new EntityField("AccountId");
    }

    public static class MessageFields
    {
        public static readonly EntityField Id = new EntityField("Id");
        public static readonly EntityField Source = new EntityField("Source");
        public static readonly EntityField Destination = new EntityField("Destination");
    }

    public enum FilterOperators
    {
        Equal,
        NotEquals
    }

    public class Filter
    {
        public object Value;
        public FilterOperators Operator;
    }

    // Filters on fields and on properties, and the page of results wanted.
    public class Criteria
    {
        public Dictionary<string, Filter> Fields = new Dictionary<string, Filter>();
        public Dictionary<string, Filter> PropertyFilters = new Dictionary<string, Filter>();
        public uint Limit;
        public uint Offset;

        public void SetFieldFilter(EntityField field, object value, FilterOperators filterOperator = FilterOperators.Equal)
        {
            Fields[field.Value] = new Filter { Value = value, Operator = filterOperator };
        }

        public void SetPropertyFilter(string property, object value, FilterOperators filterOperator = FilterOperators.Equal, string valueType = null)
        {
            PropertyFilters[property] = new Filter { Value = value, Operator = filterOperator };
        }
    }

    public class ProfileCriteria : Criteria
    {
    }

    public class Relation
    {
        public string RelationId;
        public string OwnerId;
        public string ElementId;
    }

    public class Message
    {
        public string Id;
        public string Source;
        public string Destination;
        public string Body;
        public IDictionary<string, object> Properties;
        public bool Claimed;
    }

    public class Score
    {
        public string LeaderboardId;
        public string ProfileId;
        public long? Value;
        public int? Rank;
        public Profile Profile;
    }

    public class ScoreFilteringParameters
    {
        public string LeaderboardId;
        public uint Limit;
        public uint Offset;
        public List<string> WithProfileData;
        public string RelationId;
    }

    public class RewardConfiguration
    {
        public uint RankRangeStart;
        public uint RankRangeEnd;
        public ItemsCollection Rewards = new ItemsCollection();
    }

    public class ScheduledLeaderboard
    {
        public string Id;
        public string Name;
        public uint PeriodDays;
        public DateTime? Expires;
        public LeaderboardProperties Properties = new LeaderboardProperties();

        public class LeaderboardProperties
        {
            public List<RewardConfiguration> IndividualRewardTiers = new List<RewardConfiguration>();
            public List<RewardConfiguration> FriendsRewardTiers = new List<RewardConfiguration>();
        }
    }

    public class League
    {
        public string Name;
        public long MinRating;
        public long MaxRating;
        public List<RewardConfiguration> Rewards = new List<RewardConfiguration>();
    }

    public class LeaguesConfiguration : BaseResource
    {
        public Configuration Content = new Configuration();

        public class Configuration
        {
            public uint SeasonDays;
            public uint GroupSize;
            public List<League> Leagues = new List<League>();
        }
    }

    public class LeagueLeaderboard
    {
        public DateTime? Expires;
        public List<League> Leagues = new List<League>();
    }

    public class PlayerLeagueInfo
    {
        public string Name;
        public long Rating;
        public DateTime SeasonEndDate;
    }

    // Everything the game loads at start in one answer (see FileResourceRequestFactory).
    public class AcceleratedResources
    {
        public List<FileHandler> FileHandles = new List<FileHandler>();
        public List<Item> Items = new List<Item>();
        public List<ItemPackage> ItemPackages = new List<ItemPackage>();
        public List<IAPPackage> IAPPackages = new List<IAPPackage>();
        public List<Setting> Settings = new List<Setting>();
        public List<PeriodicRewardConfiguration> PeriodicRewardConfigs = new List<PeriodicRewardConfiguration>();
        public LeaguesConfiguration LeaguesConfig = new LeaguesConfiguration();
        public List<GachaConfig> GachaConfigs = new List<GachaConfig>();
        public List<Achievement> Achievements = new List<Achievement>();
    }
}
