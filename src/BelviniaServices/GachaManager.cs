/*
 * Holds the gacha configurations received at startup, answers lookups by label, and provides
 * DrawGachaFlow to send a draw request. Each draw gets an idempotency id built from a name prefix,
 * the current UTC time and a static counter shared by all draws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Selrolor.Belvinia.Entities;
using Selrolor.Belvinia.Logging;
using Selrolor.Belvinia.Services;

namespace Selrolor.WelnoNex.BelviniaServices
{
    public class GachaManager : MonoBehaviour
    {
        private static readonly string gachaRequestName = "Gacha";
        public List<GachaConfig> GachaConfigs { get; private set; }

        public void InitializeGachaManager(List<GachaConfig> gachaConfigs)
        {
            GachaConfigs = gachaConfigs;
        }

        /// <summary>
        /// Both lookups scan GachaConfigs in order and stop at the first config with an equal
        /// label. InitializeGachaManager must have set the list first, since foreach over a null
        /// list throws.
        /// </summary>
        public bool ContainsGachaWithLabel(string label)
        {
            foreach (var gacha in GachaConfigs)
            {
                if (gacha.Label == label)
                {
                    return true;
                }
            }

            return false;
        }

        public bool TryGetGachaWithLabel(string label, out GachaConfig gacha)
        {
            foreach (var gachaConfig in GachaConfigs)
            {
                if (gachaConfig.Label == label)
                {
                    gacha = gachaConfig;
                    return true;
                }
            }

            gacha = null;
            return false;
        }

        public class DrawGachaFlow
        {
            public Exception Error { get; private set; }
            public GachaRewardTransaction GachaRewardTransaction { get; private set; }

            /// <summary>
            /// After completion, one of GachaRewardTransaction or Error is set. The caller supplies
            /// profile, gacha name and price, and a fresh idempotency id is generated per call.
            /// </summary>
            public IEnumerator DrawGacha(string profileId, string gachaName, DrawPrice price)
            {
                DrawParameters parameters = new DrawParameters();
                parameters.ProfileId = profileId;
                parameters.GachaName = gachaName;
                parameters.Price = price;
                parameters.IdempotencyId = GenerateGachaRequestIdentifier();

                var request = Registry.GachaRequestFactory.PrepareDrawRequest(parameters);

                yield return request.Send();

                if (request.IsSuccessful)
                {
                    Registry.Log.Log(BelviniaManager.LOG_CHANNEL, LogSeverity.Debug, "Successfully drawed gacha");
                    GachaRewardTransaction = request.Result;
                }
                else
                {
                    Registry.Log.Log(BelviniaManager.LOG_CHANNEL, LogSeverity.Error, request.Error.Message);
                    Error = request.Error;
                }
            }
        }

        private static double requestIdGenerator = 0;

        /// <summary>
        /// Joins the prefix, the UTC time text and the counter with underscores. The counter is
        /// post-incremented, so the first call in a run ends in _0 and the next in _1, keeping ids
        /// distinct even within the same clock reading.
        /// </summary>
        private static string GenerateGachaRequestIdentifier()
        {
            return string.Format("{0}_{1}_{2}", gachaRequestName, DateTime.UtcNow, requestIdGenerator++);
        }
    }
}
