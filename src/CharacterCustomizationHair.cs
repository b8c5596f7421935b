/*
 * Loads the hair texture onto the base renderers, picking the male or female hair key from the
 * profile's own isMale flag instead of the gender argument.
 */
using System;
using UnityEngine;

namespace Selrolor.WelnoNex
{
	public class CharacterCustomizationHair : CharacterCustomizationItemBase	
	{

		#region Public Methods

		public override void Init(WelnoNexProfileBaseData profile, CustomizationGender gender, Action callback)
		{
			Callback = callback;

			if(profile.isMale)
				LoadMaterial(profile.CustomizationHairMale);
			else
				LoadMaterial(profile.CustomizationHairFemale);
		}
		#endregion
	}
}
