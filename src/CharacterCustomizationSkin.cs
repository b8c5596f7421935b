/*
 * Downloads separate head and body textures, named by the skin key plus a suffix, and applies them
 * together once both have arrived. The two downloads run as independent coroutines, so either
 * callback may come first. CheckTextures waits for both before assigning them and finishing.
 */
using System;
using UnityEngine;

namespace Selrolor.WelnoNex
{
	public class CharacterCustomizationSkin : CharacterCustomizationItemBase
	{
		[SerializeField]
		private Renderer head;
		
		[SerializeField]
		private Renderer body;

		private const string HEAD_SUFFIX = "_Head";
		private const string BODY_SUFFIX = "_Body";

		private Texture headTexture;
		private Texture bodyTexture;

		private void Awake()
		{
		}
		
		#region Public Methods
		public override void Init(WelnoNexProfileBaseData profile, CustomizationGender gender, Action callback)
		{
			Callback = callback;

			// Clearing both fields stops textures from an earlier Init from passing the
			// both-arrived check.
			headTexture = null;
			bodyTexture = null;

			LoadMaterial(profile.CustomizationSkin + HEAD_SUFFIX, LoadHeadTexture);
			LoadMaterial(profile.CustomizationSkin + BODY_SUFFIX, LoadBodyTexture);
		}
		#endregion

		private void LoadHeadTexture(Texture2D texture)
		{
			headTexture = texture;
			CheckTextures();
		}
		
		private void LoadBodyTexture(Texture2D texture)
		{
			bodyTexture = texture;
			CheckTextures();
		}

		private void CheckTextures()
		{
			if(headTexture != null && bodyTexture != null)
			{
				if (head && body) 
				{
					head.material.mainTexture = headTexture;
					body.material.mainTexture = bodyTexture;
				}
				CustomizationFinished();
			}
		}
	}
}
