/*
 * Base class for equipment pieces that download a texture by item key and report completion
 * through the callback stored by Init. LoadMaterial runs DownloadMaterial as a coroutine on this
 * component. The texture then goes either to every renderer in meshRenderers or to a subclass
 * callback, which must call CustomizationFinished itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Selrolor.WelnoNex
{
	public abstract class CharacterCustomizationItemBase : MonoBehaviour
	{
		[SerializeField]
		protected Renderer[] meshRenderers;

		protected Action Callback;

		#region Public Methods
		public abstract void Init(WelnoNexProfileBaseData profile, CustomizationGender gender, Action callback);
		#endregion


		#region Protected Methods

		protected void LoadMaterial(string property, Action<Texture2D> callback = null)
		{
			if (string.IsNullOrEmpty (property)) {
				CustomizationFinished ();
			} else {
				StartCoroutine (DownloadMaterial (property, callback));
			}
		}

		protected IEnumerator DownloadMaterial(string property, Action<Texture2D> callback)
		{
			var textureFlow = new DownloadCustomizationTextureFlow ();
			yield return textureFlow.DownloadCustomizationTexture(property);
			// A download error still calls CustomizationFinished, so the stored callback runs even
			// when no texture arrives.
			if (textureFlow.DownloadCustomizationTextureError != null) {
				Debug.LogErrorFormat ("#Customization#Failed getting texture with name {0}", property);
				CustomizationFinished ();
				yield break;
			}
			// If there is no error but the texture is null, neither branch runs and
			// CustomizationFinished is not called.
			if (textureFlow.Texture != null) {
				if (callback == null) {
					SetRenderersTexture(textureFlow.Texture);
				} 
				else 
				{
					callback (textureFlow.Texture);
				}
			}
		}
		protected void CustomizationFinished()
		{
			if(Callback != null)
				Callback();
		}
		#endregion

		void SetRenderersTexture(Texture2D texture)
		{
			for(int i = 0; i < meshRenderers.Length; i++)
			{
				if(meshRenderers[i] != null)
					meshRenderers[i].material.mainTexture = texture;
			}
			CustomizationFinished();
		}

		protected void SetRendererState(bool state)
		{
			for(int i = 0; i < meshRenderers.Length; i++)
			{
				if(meshRenderers[i] != null)
					meshRenderers[i].enabled = state;
			}
			CustomizationFinished();
		}
	}
}
