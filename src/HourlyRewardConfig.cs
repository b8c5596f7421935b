/*
 * Holds the item collection granted as the hourly reward; the constructor logs an error unless it
 * holds exactly one item, but keeps the collection either way.
 */
using Selrolor.Belvinia.Entities;
using Selrolor.Belvinia.Protocol;
using UnityEngine;

namespace Selrolor.WelnoNex
{
    public class HourlyRewardConfig
    {
        public HourlyRewardConfig(ItemsCollection items)
        {
            if (items.Count != 1)
            {
                Debug.LogError("There should be one item reward for the hourly reward");
            }

            this.Items = items;
        }

        public ItemsCollection Items;
    }
}
