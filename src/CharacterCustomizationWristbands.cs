/*
 * Hides the wristband renderers when the wristband key for the gender is empty. Otherwise it shows
 * them and downloads the texture for them.
 */
using System;
using UnityEngine;

namespace Selrolor.WelnoNex
{
	public class CharacterCustomizationWristbands : CharacterCustomizationItemBase
	{		

		#region Public Methods

		public override void Init(WelnoNexProfileBaseData profile, CustomizationGender gender, Action callback)
		{
			Callback = callback;

			if(gender == CustomizationGender.Male)
				LoadWristband(profile.CustomizationWristbandsMale);
			else if(gender == CustomizationGender.Female)
				LoadWristband(profile.CustomizationWristbandsFemale);
		}

		private void LoadWristband(string property)
		{
			// SetRendererState calls CustomizationFinished itself, so for a non-empty key the
			// callback runs once when the renderers are enabled and again after the texture is
			// applied.
			if(string.IsNullOrEmpty(property)) 
				SetRendererState(false);
			else
			{
				SetRendererState(true);
				LoadMaterial(property);
			}
		}
		#endregion
	}
}
