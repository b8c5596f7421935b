/*
 * Logs into the backend as an administrator using the email and password typed into two fields,
 * then uploads a fixed set of textures as PNG files. Awake disables the create and update buttons.
 * They are enabled only after LogIntoBelvinia finishes without a login error, and they are
 * disabled again while a batch runs. Create and update each start one coroutine per texture in the
 * same frame, then wait for all of them before enabling the buttons again. Each texture is tied to
 * its server file by its name: the name is the first FileCreation argument on create and the
 * lookup label on update.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Selrolor.Belvinia;
using System;
using Selrolor.Authentication;
using Selrolor.Belvinia.Services;
using Entities = Selrolor.Belvinia.Entities;
using System.Collections;
using System.Collections.Generic;
using Selrolor.Belvinia.Services.Admin;
using BelviniaServices = Selrolor.Belvinia.Services.Registry;

namespace Selrolor.WelnoNex
{
	public class CustomizationItemsUploader : MonoBehaviour
	{
		/// <summary>
		/// Textures processed by both batches; each texture's name identifies its file on the
		/// server.
		/// </summary>
		[SerializeField]
		private Texture2D[] texturesToUpload;
		[SerializeField]
		private InputField emailField;
		[SerializeField]
		private InputField passwordField;
		[SerializeField]
		private Button startButton;
		[SerializeField]
		private Button createButton;
		[SerializeField]
		private Button updateButton;

		void Awake()
		{
			this.SetButtonState(false);
		}

		void OnEnable()
		{
			// Listeners are added in OnEnable and removed in OnDisable, so enabling the component
			// again does not stack duplicate handlers.
			this.startButton.onClick.AddListener(this.Login);
			this.createButton.onClick.AddListener(()=>
				{
					this.StartCoroutine(this.CreateAllTextures());
		    	});
			this.updateButton.onClick.AddListener(()=>
		    	{
			    	this.StartCoroutine(this.UpdateAllTextures());
		    	});
		}

		void OnDisable()
		{
			this.startButton.onClick.RemoveListener(this.Login);
			// The create and update handlers are anonymous lambdas and cannot be removed by
			// reference, so RemoveAllListeners is used; it drops every listener added to these
			// buttons at runtime by any script.
			this.createButton.onClick.RemoveAllListeners();
			this.updateButton.onClick.RemoveAllListeners();
		}
		
		
		void Login()
		{
			// A click does nothing while either field is empty; the start button is disabled only
			// once a login attempt actually starts.
			if(!string.IsNullOrEmpty(this.emailField.text)&& !string.IsNullOrEmpty(this.passwordField.text))
			{
			    this.StartCoroutine(this.LogIntoBelvinia());
				this.startButton.interactable = false;
			}
		}
		
		IEnumerator LogIntoBelvinia()
		{
			// The admin registry must be configured before its request factories are used; both
			// upload paths go through AdminRegistry.FileResourceRequestFactory.
			AdminRegistry.Configure();
			AdminEmailPasswordCredentialSource credentialSource = new AdminEmailPasswordCredentialSource (this.emailField.text,this.passwordField.text,Registry.ApplicationId);
			EmailPasswordLoginData credentials = null;
			bool wasSuccessful = credentialSource.Load(out credentials);
			// The typed email and password are passed on as the credentials of the device account
			// creator given to LoginFlow.
			DeviceAccountCreator creator = new DeviceAccountCreator(Registry.AccountRequestFactory, credentials.EmailAddress, credentials.Password);
			
			LoginFlow loginFlow = new LoginFlow (credentialSource, Registry.SessionProvider, Registry.ApplicationId, creator);
			// Waits for the whole login flow; a null LoginError is the only path that enables the
			// upload buttons.
			yield return loginFlow.Login();
			if(loginFlow.LoginError == null)
			{
				this.SetButtonState(true);
			}
			else
			{
				Debug.Log("Login error");
			}
		}

		void SetButtonState(bool state)
		{
			this.createButton.interactable = state;
			this.updateButton.interactable = state;
		}

		IEnumerator CreateAllTextures()
		{
			List<Coroutine> coroutines = new List<Coroutine> ();
			// Buttons are disabled first so a second batch cannot start while this one runs.
			this.SetButtonState(false);
			foreach(Texture2D t in this.texturesToUpload)
			{
				// All uploads run concurrently; yielding on each Coroutine afterwards returns only
				// once every upload has completed, whatever order they finish in.
				coroutines.Add(this.StartCoroutine(this.CreateTexture(t)));
			}
			foreach(Coroutine c in coroutines)
			{
				yield return c;
			}
			Debug.Log("FINISHED");
			this.SetButtonState(true);
		}
		
		IEnumerator CreateTexture(Texture2D texture)
		{
			// EncodeToPNG needs the texture to be readable in memory, i.e. imported with
			// read/write enabled.
			FileCreation file = new FileCreation(texture.name,texture.EncodeToPNG(),"image/png");
			file.Properties = new Dictionary<string, object> ();
			file.Properties.Add("type","customization_item");
			Selrolor.Belvinia.IRequest<Belvinia.Entities.FileHandler> request = AdminRegistry.FileResourceRequestFactory.PrepareFileCreationRequest (file);
			yield return request.Send();
			if(request.IsSuccessful)
			{
				Debug.LogFormat("Success {0}",texture.name);
			}
			else
			{
				Debug.LogErrorFormat("{0} - {1}",texture.name,request.Error);
			}
			
		}
		
		IEnumerator UpdateAllTextures()
		{
			List<Coroutine> coroutines = new List<Coroutine> ();
			this.SetButtonState(false);
			foreach(Texture2D t in this.texturesToUpload)
			{
				coroutines.Add(this.StartCoroutine(this.UpdateTexture(t)));
			}
			foreach(Coroutine c in coroutines)
			{
				yield return c;
			}
			Debug.Log("FINISHED");
			this.SetButtonState(true);
		}
		
		IEnumerator UpdateTexture(Texture2D texture)
		{
			// Update takes two requests: look up the existing file by the texture name as its
			// label, then upload new PNG content to that file's id. A failed lookup skips the
			// upload and logs the lookup error instead.
			var fileRequest = AdminRegistry.FileResourceRequestFactory.PrepareGetResourceByLabelRequest (texture.name);
			yield return fileRequest.Send();
			if(fileRequest.IsSuccessful)
			{
				var request = AdminRegistry.FileResourceRequestFactory.PrepareFileContentUploadRequest(fileRequest.Result.Id, texture.EncodeToPNG());
				yield return request.Send();
				if(request.IsSuccessful)
				{
					Debug.LogFormat("Success {0}",texture.name);
				}
				else
				{
					Debug.LogErrorFormat("{0} - {1}",texture.name,request.Error);
				}
			}
			else
			{
				Debug.LogErrorFormat("{0} - {1}",texture.name,fileRequest.Error);
			}
		}
	}

}
