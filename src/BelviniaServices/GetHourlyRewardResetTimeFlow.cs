/*
 * Coroutine request for the current user's hourly reward reset information, exposing ResetTime and
 * IsAvailable on success or GetResetTimeError on failure.
 */
using System;
using System.Collections;
using Selrolor.Belvinia.Logging;
using Selrolor.Belvinia.Services;

namespace Selrolor.WelnoNex.BelviniaServices
{
    public class GetHourlyRewardResetTimeFlow
    {
        /// <summary>
        /// Null after a successful run; when the request fails, ResetTime and IsAvailable keep
        /// their defaults, DateTime's default value and false.
        /// </summary>
        public string GetResetTimeError { get; private set; }
        public DateTime ResetTime { get; private set; }
        public bool IsAvailable { get; private set; }

        public IEnumerator GetHourlyRewardResetTime()
        {
            var request = Registry.HourlyRewardRequestFactory.PrepareGetResetInfoRequest(UserDataManager.Instance.ProfileManager.UserProfile.Id);

            yield return request.Send();

            if (request.IsSuccessful)
            {
                Registry.Log.Log(BelviniaManager.LOG_CHANNEL, LogSeverity.Debug, "Got hourly reward reset time");
                ResetTime = request.Result.ResetTime;
                // Availability is captured once from the result and is not refreshed later by this
                // flow.
                IsAvailable = request.Result.IsAvailable();
            }
            else
            {
                Registry.Log.Log(BelviniaManager.LOG_CHANNEL, LogSeverity.Error, request.Error.Message);
                GetResetTimeError = request.Error.Message;
            }
        }
    }
}
