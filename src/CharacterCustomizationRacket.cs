/*
 * Loads the equipped racket texture onto the base renderers for either gender. An empty racket key
 * finishes at once.
 */
using System;
using UnityEngine;

namespace Selrolor.WelnoNex
{
	public class CharacterCustomizationRacket : CharacterCustomizationItemBase
	{		

		#region Public Methods

		public override void Init(WelnoNexProfileBaseData profile, CustomizationGender gender, Action callback)
		{
			Callback = callback;

			LoadMaterial(profile.EquippedRacket);
		}
		#endregion
	}
}
