/*
 * Coroutine-driven request that claims the hourly reward for the current user profile and leaves
 * either Reward or ClaimHourlyRewardError set for the caller to inspect after it finishes.
 */
using System.Collections;
using Selrolor.Belvinia.Entities;
using Selrolor.Belvinia.Logging;
using Selrolor.Belvinia.Services;

namespace Selrolor.WelnoNex.BelviniaServices
{
    public class ClaimHourlyRewardFlow
    {
        /// <summary>
        /// Stays null on success; on failure it holds the error message and Reward is left
        /// unchanged.
        /// </summary>
        public string ClaimHourlyRewardError { get; private set; }
        public ItemsCollection Reward;

        public IEnumerator ClaimHourlyReward()
        {
            var request = Registry.HourlyRewardRequestFactory.PrepareClaimRewardRequest(UserDataManager.Instance.ProfileManager.UserProfile.Id);

            yield return request.Send();

            if (request.IsSuccessful)
            {
                Reward = request.Result.Properties.Reward;
                Registry.Log.Log(BelviniaManager.LOG_CHANNEL, LogSeverity.Debug, "Claimed reward");
            }
            else
            {
                Registry.Log.Log(BelviniaManager.LOG_CHANNEL, LogSeverity.Error, request.Error.Message);
                ClaimHourlyRewardError = request.Error.Message;
            }
        }
    }
}
