/*
 * Requests the server's current time through a coroutine; callers check GetServerTimeError for
 * null and then read ServerTime, which keeps DateTime's default value on failure.
 */
using System;
using System.Collections;
using Selrolor.Belvinia.Services;

namespace Selrolor.WelnoNex.BelviniaServices
{
    public class GetServerTimeFlow
    {
        public string GetServerTimeError { get; private set; }
        public DateTime ServerTime;

        public IEnumerator GetServerTime()
        {
            var request = Registry.UtilsRequestFactory.PrepareGetServerTimeRequest();

            yield return request.Send();

            if (request.IsSuccessful)
            {
                ServerTime = request.Result;
            }
            else
            {
                GetServerTimeError = request.Error.Message;
            }
        }
    }
}
