using Selrolor.Social;
using Selrolor.Social.Clans;

namespace Selrolor.WelnoNex
{
    /// <summary>The location that the clan screens filter and create clans by.</summary>
    public class RG_ClanLocation : ILocationGetter, ILocationSetter
    {
        public string Location { get; set; }
    }

    /// <summary>Keeps one location for all clan screens, so a choice made in one shows in the others.</summary>
    public static class RG_ClanLocationManager
    {
        public static readonly RG_ClanLocation Location = new RG_ClanLocation();
    }

    /// <summary>Writes the clan the player joined or created into the player's profile.</summary>
    public class RG_ClanIDSetter : IClanIDSetter
    {
        public string ClanId
        {
            set { UserDataManager.Instance.ProfileManager.UserProfile.ClanId = value; }
        }
    }
}
