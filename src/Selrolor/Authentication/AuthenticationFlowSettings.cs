/*
 * Scene component that builds a LoginFlow from Registry services. The flow uses email and password
 * credentials stored in PlayerPrefs and a guest account creator chosen by GuestAccountType in the
 * Inspector. The GameObject persists across scene loads. Subclasses can override Build and reuse
 * the protected creator helpers.
 */
#undef OUTPUT_DEBUG_MSGS

using UnityEngine;
using System;

using Selrolor.Belvinia;
using Selrolor.Belvinia.Services;

using BelviniaServices = Selrolor.Belvinia.Services.Registry;

namespace Selrolor.Authentication
{
    public class AuthenticationFlowSettings : MonoBehaviour
    {
        /// <summary>
        /// Chooses the guest creator: DeviceAccount derives credentials from the device,
        /// TemporaryAccount uses TemporaryAccountCreator, and any other value makes Build throw
        /// NotImplementedException.
        /// </summary>
        public InitialAccountType GuestAccountType;

        private void Awake()
        {
            DontDestroyOnLoad(transform.gameObject);
        }

        /// <summary>
        /// Each call creates a fresh credential source and guest creator, so separate flows share
        /// no state here.
        /// </summary>
        public virtual LoginFlow Build()
        {
            var guestCreator = this.CreateGuestAccountCreator();
            var emailPasswordCredentialSource = new PlayerPrefsEmailPasswordCredentialSource(BelviniaServices.ApplicationId);

            var loginFlow = new LoginFlow(emailPasswordCredentialSource, BelviniaServices.SessionProvider, BelviniaServices.ApplicationId , guestCreator);
            return loginFlow;
        }

        /// <summary>
        /// Throws InvalidSDKUsageException when the device source reports failure; otherwise its
        /// email and password become the credentials of the device account to create.
        /// </summary>
        protected IGuestAccountCreator CreateDeviceAccountCreator()
        {
            var source = new DeviceEmailPasswordCredentialSource();
            Belvinia.EmailPasswordLoginData credentials = null;
            var wasSuccessful  = source.Load(out credentials);
            if (wasSuccessful)
            {
                var creator = new DeviceAccountCreator(BelviniaServices.AccountRequestFactory, credentials.EmailAddress, credentials.Password);
                return creator;
            }
            else
                throw new InvalidSDKUsageException("Failed to generate device account credentials.");
        }

        protected IGuestAccountCreator CreateGuestAccountCreator()
        {
            IGuestAccountCreator guestCreator = null;
            switch (this.GuestAccountType)
            {
                case InitialAccountType.DeviceAccount:
                {
                    guestCreator = CreateDeviceAccountCreator();
                    break;
                }
                case InitialAccountType.TemporaryAccount:
                {
                    guestCreator = new TemporaryAccountCreator(BelviniaServices.AccountRequestFactory);
                    break;
                }
                default:
                    throw new NotImplementedException("This mode is not implemented.");
            }
            return guestCreator;
        }
    }
}
