/*
 * Sub-tab button: highlighted, it has a white background and a black icon; otherwise it has the
 * inspector background color and a white icon. A separate object shows its notification badge.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.UI
{
	public class CustomizationSubsectionTab : TabElement
	{
		[SerializeField]
		private Image icon;

		[SerializeField]
		private Image background;

		[SerializeField]
		private Color inactiveBackgroundColor;

		private static readonly Color activeBackgroundColor = Color.white;
		private static readonly Color activeIconColor = Color.black;
		private static readonly Color inactiveIconColor = Color.white;

		[SerializeField]
		private GameObject notification;

		protected override void Awake()
		{
			base.Awake();
		}

		public override void SetTabState(bool highlighted)
		{
			if (highlighted)
			{
				background.color = activeBackgroundColor;
				icon.color = activeIconColor;
			}
			else
			{
				background.color = inactiveBackgroundColor;
				icon.color = inactiveIconColor;
			}
		}

		public override Color GetTabColor()
		{
			// Reports the inactive background color as this tab's color.
			return inactiveBackgroundColor;
		}

		public void SetNotificationState(bool state)
		{
			notification.SetActive(state);
		}
	}
}
