/*
 * Credential source that returns the email, password and application id passed to its constructor,
 * so a login flow can run with credentials typed in by an admin.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Selrolor.Belvinia;
using Selrolor.Authentication;
using Selrolor.Belvinia.Services;
using Entities = Selrolor.Belvinia.Entities;
using Selrolor.Belvinia.Services.Admin;

namespace Selrolor.Authentication
{
	public class AdminEmailPasswordCredentialSource : IEmailPasswordCredentialSource
	{
		private string email;
		private string password;
		private string applicationId;
		
		public AdminEmailPasswordCredentialSource (string email, string password, string applicationId)
		{
			this.email = email;
			this.password = password;
			this.applicationId = applicationId;
		}

		#region IEmailPasswordCredentialSource implementation

		/// <summary>
		/// Always succeeds and builds a new EmailPasswordLoginData from the stored values on each
		/// call. Nothing is read from or written to storage, which is why Reset and Save are empty.
		/// </summary>
		public bool Load (out EmailPasswordLoginData credentials)
		{
			credentials = new EmailPasswordLoginData (email, password,applicationId);
			return true;
		}

		public void Reset ()
		{
		}

		public void Save (EmailPasswordLoginData credentials)
		{
		}

		#endregion
	}
}
