/*
 * Wraps the backend's message requests as coroutine flows. They read messages addressed to a
 * profile, read messages addressed to the application, delete a message and claim a message's
 * attachment. As with the leaderboard flows, the caller yields each flow object's method from its
 * own coroutine and then checks it. Error is null on success, and a failure is logged on the
 * Belvinia channel before it is stored.
 */
using Selrolor.Belvinia;
using Selrolor.Belvinia.Entities;
using Selrolor.Belvinia.Services;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Selrolor.WelnoNex.BelviniaServices
{
    /// <summary>
    /// Holds only the flow classes; the component itself has no state or methods.
    /// </summary>
    public class MessagingManager : MonoBehaviour
    {
        public class GetProfileMessagesFlow
        {
            public Exception Error
            {
                get; private set;
            }

            public IList<Message> Messages
            {
                get; private set;
            }

            /// <summary>
            /// Filters incoming messages on Destination equal to the profile id, so only messages
            /// sent directly to that profile come back.
            /// </summary>
            public IEnumerator GetProfileMessages(string profileId)
            {
                var messageCriteria = new Criteria();
                messageCriteria.SetFieldFilter(MessageFields.Destination, profileId);

                var getRequest = Registry.MessageRequestFactory.PrepareGetIncomingMessagesRequest(messageCriteria);
                yield return getRequest.Send();

                if (getRequest.IsSuccessful)
                {
                    Messages = getRequest.Result;
                }
                else
                {
                    Registry.Log.Log(BelviniaManager.LOG_CHANNEL, Selrolor.Belvinia.Logging.LogSeverity.Error, getRequest.Error.Message);

                    Error = getRequest.Error;
                }
            }
        }

        public class GetPlatformBroadcastsFlow
        {
            public Exception Error
            {
                get; private set;
            }

            public IList<Message> Messages
            {
                get; private set;
            }

            /// <summary>
            /// Same query as GetProfileMessagesFlow, but with Destination set to the application
            /// id. This selects messages addressed to the application rather than to one profile.
            /// </summary>
            public IEnumerator GetPlatformBroadcasts()
            {
                var messageCriteria = new Criteria();
                messageCriteria.SetFieldFilter(MessageFields.Destination, Registry.ApplicationId);

                var getRequest = Registry.MessageRequestFactory.PrepareGetIncomingMessagesRequest(messageCriteria);
                yield return getRequest.Send();

                if (getRequest.IsSuccessful)
                {
                    Messages = getRequest.Result;
                }
                else
                {
                    Registry.Log.Log(BelviniaManager.LOG_CHANNEL, Selrolor.Belvinia.Logging.LogSeverity.Error, getRequest.Error.Message);

                    Error = getRequest.Error;
                }
            }
        }

        public class DeleteMessageFlow
        {
            public Exception Error
            {
                get; private set;
            }

            /// <summary>
            /// Deletes one message by id; the only result is Error.
            /// </summary>
            public IEnumerator DeleteMessage(string messageId)
            {
                var getRequest = Registry.MessageRequestFactory.PrepareDeleteMessageRequest(messageId);
                yield return getRequest.Send();

                if (!getRequest.IsSuccessful)
                {
                    Registry.Log.Log(BelviniaManager.LOG_CHANNEL, Selrolor.Belvinia.Logging.LogSeverity.Error, getRequest.Error.Message);

                    Error = getRequest.Error;
                }
            }
        }

        public class ClaimMessageAttachmentFlow
        {
            public Exception Error
            {
                get; private set;
            }
            /// <summary>
            /// Claiming goes through the inventory service's reward-claim request, not the message
            /// service. It is keyed by the message id and the receiving profile id.
            /// </summary>
            public IEnumerator ClaimMessageAttachment(string messageId, string profileId)
            {
                var getRequest = Registry.InventoryRequestFactory.PrepareClaimRewardRequest(
                        messageId,
                        profileId
                );
                yield return getRequest.Send();

                if (!getRequest.IsSuccessful)
                {
                    Registry.Log.Log(BelviniaManager.LOG_CHANNEL, Selrolor.Belvinia.Logging.LogSeverity.Error, getRequest.Error.Message);

                    Error = getRequest.Error;
                }
            }
        }
    }
}
