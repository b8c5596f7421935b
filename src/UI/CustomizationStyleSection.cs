/*
 * Style section with Skin and Hair sub-tabs. Showing it or switching sub-tab reloads that
 * category's items, with skin unfiltered and hair limited to the profile's gender. A category
 * counts as pending when any of its item labels has a true PlayerPrefs flag. That drives the badge
 * on each sub-tab and on the section.
 */
using Selrolor.Belvinia;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Selrolor.WelnoNex.UI
{
	public class CustomizationStyleSection : CustomizationSection
	{

		private enum StyleSubsections
		{
			Skin,
			Hair
		}

		private void Start()
		{
			// Sub-tab order must match this enum; on a mismatch the tabbed window is never
			// initialised.
			if (Enum.GetNames(typeof(StyleSubsections)).Length != tabs.Length)
			{
				Debug.LogError("Style tabs not setup properly");
				return;
			}

			InitTabbedWindow(typeof(StyleSubsections), 0);
		}

		public override void Show()
		{
			base.Show();
			// Reloads the last selected sub-tab each time the section is shown.
			LoadStyleCategory(CurrentTab);
		}

		protected override void SwitchedTab(int number, Color tabColor)
		{
			LoadStyleCategory(number);
		}

		private void LoadStyleCategory(int category)
		{
			StyleSubsections subsection = (StyleSubsections)category;

			switch (subsection)
			{
				case StyleSubsections.Skin:
					LoadCategory(subsection.ToString(), false, false);
					UpdateSkinNotification(IsSkinPending());
					break;
				case StyleSubsections.Hair:
					LoadCategory(subsection.ToString(), false, true);
					UpdateHairNotification(IsHairPending());
					break;
			}

			UpdateStyleNotification();
		}

		public void UpdateStyleNotification()
		{
			bool skinPending = IsSkinPending();
			bool hairPending = IsHairPending();

			// The section badge is on when either category is pending.
			SetNotificationState(skinPending || hairPending);

			UpdateSkinNotification(skinPending);
			UpdateHairNotification(hairPending);
		}

		private void UpdateSkinNotification(bool state)
		{
			// Relies on tab index 0 being the Skin tab and carrying a CustomizationSubsectionTab
			// component.
			tabs[(int) StyleSubsections.Skin].GetComponent<CustomizationSubsectionTab>().SetNotificationState(state);
		}

		private bool IsSkinPending()
		{
			List<CustomizationItemData> items = UserDataManager.Instance.ItemManager.GetCustomizationItemsFromCategory(CustomizationCategories.Skin.ToString());
			
			foreach (CustomizationItemData item in items)
			{
				// Stops at the first label whose flag is true; an empty category yields false.
				if (PlayerPrefsExtras.GetBool(item.Item.Label))
				{
					return true;
				}
			}

			return false;
		}

		private void UpdateHairNotification(bool state)
		{
			tabs[(int)StyleSubsections.Hair].GetComponent<CustomizationSubsectionTab>().SetNotificationState(state);
		}

		private bool IsHairPending()
		{
			List<CustomizationItemData> items = UserDataManager.Instance.ItemManager.GetCustomizationItemsFromCategory(CustomizationCategories.Hair.ToString());

			foreach (CustomizationItemData item in items)
			{
				if (PlayerPrefsExtras.GetBool(item.Item.Label))
				{
					return true;
				}
			}

			return false;
		}
	}
}
