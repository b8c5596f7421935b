/*
 * Initialises the customization rig that matches the profile's gender and hides the other rig,
 * skipping any rig that is not assigned in the inspector. The second overload also passes a
 * customization category through to the rig it shows.
 */
using UnityEngine;

namespace Selrolor.WelnoNex
{
	public class CharacterCustomizationManager : MonoBehaviour {
		
		[SerializeField] private CharacterCustomization male;
		[SerializeField] private CharacterCustomization female;

		private void Awake()
		{
		}
		
		public void Init(WelnoNexProfileBaseData profile)
		{
			if(profile.isMale)
			{
				if(male) male.Init(profile, CustomizationGender.Male);
				if(female) female.Hide();
			}
			else
			{
				if(male) male.Hide();
				if(female) female.Init(profile, CustomizationGender.Female);
			}
		}

		public void Init(WelnoNexProfileData profile, CustomizationCategories category)
		{
			if(profile.isMale)
			{
				if(male) male.Init(profile, CustomizationGender.Male, category);
				if(female) female.Hide();
			}
			else
			{
				if(male) male.Hide();
				if(female) female.Init(profile, CustomizationGender.Female, category);
			}
		}
	}
}
