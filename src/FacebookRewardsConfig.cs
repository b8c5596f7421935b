/*
 * Plain serializable containers for a list of Facebook reward entries, each naming an item, an
 * amount, an icon, a localization key and a link; no logic runs here.
 */
using Selrolor.Belvinia.Entities;
using Selrolor.Belvinia.Protocol;
using System.Collections.Generic;

namespace Selrolor.WelnoNex
{
    [System.Serializable]
    public class FacebookRewardData
    {
        public string Id;
        public string ItemId;
        public uint Amount;
        public string Icon;
        public string LocalizationKey;
        public string URL;
    }

    [System.Serializable]
    public class FacebookRewardsConfig
    {
        public List<FacebookRewardData> FacebookRewards;
    }
}
