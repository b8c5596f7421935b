/*
 * Serializable containers for the list of rewarded video entries, each giving the item granted,
 * its amount and an icon name.
 */
using Selrolor.Belvinia.Entities;
using Selrolor.Belvinia.Protocol;
using System.Collections.Generic;

namespace Selrolor.WelnoNex
{
    [System.Serializable]
    public class RewardedVideoData
    {
        public string ItemId;
        public uint Amount;
        public string Icon;
    }

    [System.Serializable]
    public class RewardedVideosConfig
    {
        public List<RewardedVideoData> RewardedVideos;
    }
}
