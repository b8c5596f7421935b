/*
 * Searches the backend's periodic reward configurations for the one whose period is one hour and
 * wraps its reward as HourlyRewardConfig.
 */
using System.Collections.Generic;
using Selrolor.Belvinia.Entities;

namespace Selrolor.WelnoNex
{
    /// <summary>
    /// Holds the configured periodic rewards; the game uses the hourly one.
    /// </summary>
    public class WelnoNexPeriodicRewardsManager
    {
        private const uint HOURLY_PERIOD_SECONDS = 3600;

        public HourlyRewardConfig HourlyRewardConfig { get; private set; }

        public void InitializePeriodicRewardsManager(List<PeriodicRewardConfiguration> periodicRewardConfigs)
        {
            // When several configurations last an hour, the last one wins. With none,
            // HourlyRewardConfig stays null, or keeps the value from an earlier call.
            foreach (var config in periodicRewardConfigs)
            {
                if (config.Content.PeriodSeconds == HOURLY_PERIOD_SECONDS)
                {
                    HourlyRewardConfig = new HourlyRewardConfig(config.Content.Reward);
                }
            }
        }
    }
}
