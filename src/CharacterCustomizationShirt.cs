/*
 * Loads the male or female shirt texture onto the base renderers by gender. An empty key completes
 * immediately, and an unknown gender loads nothing.
 */
using System;
using UnityEngine;

namespace Selrolor.WelnoNex
{
	public class CharacterCustomizationShirt : CharacterCustomizationItemBase
	{		

		#region Public Methods

		public override void Init(WelnoNexProfileBaseData profile, CustomizationGender gender, Action callback)
		{
			Callback = callback;

			if(gender == CustomizationGender.Male)
				LoadMaterial(profile.CustomizationShirtMale);
			else if(gender == CustomizationGender.Female)
				LoadMaterial(profile.CustomizationShirtFemale);
		}
		#endregion
	}
}
