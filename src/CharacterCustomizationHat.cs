/*
 * Shows the open cap, the closed cap or no hat, based on the itemType property of the hat item,
 * and sets hair visibility to match. Init stores the completion callback and picks the male or
 * female hat key by gender. LoadHat looks that key up in the item manager. Each path reaches
 * CustomizationFinished, either directly through DisableHats or after the download passes the
 * texture to the matching cap setter.
 */
using System;
using DarkTonic.MasterAudio;
using Selrolor.Belvinia.Entities;
using UnityEngine;

namespace Selrolor.WelnoNex
{
	public class CharacterCustomizationHat : CharacterCustomizationItemBase
	{
		[SerializeField] 
		private Renderer openCap;

		[SerializeField] 
		private Renderer closedCap;

		[SerializeField]
		private Renderer hair;

		#region Public Methods

		public override void Init(WelnoNexProfileBaseData profile, CustomizationGender gender, Action callback)
		{
			Callback = callback;

			// A gender other than Male or Female loads nothing, so the callback is never invoked.
			if(gender == CustomizationGender.Male)
				LoadHat(profile.CustomizationHatMale);
			else if(gender == CustomizationGender.Female)
				LoadHat(profile.CustomizationHatFemale);
		}

		private void LoadHat(string property)
		{
			if(string.IsNullOrEmpty(property)) 
				DisableHats();
			else
			{
				Item itemHat;
				if(UserDataManager.Instance.ItemManager.TryGetItem(property, out itemHat))
				{
					object itemType;
					if(itemHat.Properties != null && itemHat.Properties.TryGetValue("itemType", out itemType))
					{
						try
						{
							// Convert.ToInt32 throws for values it cannot convert, such as a
							// non-numeric string, and the catch turns that into the no-hat state.
							var itemTypeValue = Convert.ToInt32(itemType);
							// Type 1 leaves the hair visible under the open cap. Type 2 hides the
							// hair under the closed cap. Any other number disables both caps.
							if(itemTypeValue == 1) //open cap
							{
								SetOpenCapState(true);
								SetClosedCapState(false);
								SetHairState(true);

								LoadMaterial(property, SetOpenCapTexture);
							}
							else if(itemTypeValue == 2) //closed cap
							{
								SetOpenCapState(false);
								SetClosedCapState(true);
								SetHairState(false);

								LoadMaterial(property, SetClosedCapTexture);
							}
							else
							{
								DisableHats();
							}
						}
						catch(Exception)
						{
							DisableHats();
						}
					}
					else
					{
						DisableHats();
					}
				}
				else
				{
					DisableHats();
				}
			}
		}
		#endregion

		private void DisableHats()
		{
			SetOpenCapState(false);
			SetClosedCapState(false);
			SetHairState(true);

			CustomizationFinished();
		}

		private void SetOpenCapTexture(Texture2D texture)
		{
			if(openCap)
				openCap.material.mainTexture = texture;
			CustomizationFinished();
		}

		private void SetClosedCapTexture(Texture2D texture)
		{
			if(closedCap)
				closedCap.material.mainTexture = texture;
			CustomizationFinished();
		}

		private void SetOpenCapState(bool state)
		{
			if(openCap)
				openCap.enabled = state;
		}

		private void SetClosedCapState(bool state)
		{
			if(closedCap)
				closedCap.enabled = state;
		}
		
		private void SetHairState(bool state)
		{
			if(hair)
				hair.enabled = state;
		}
	}
}
