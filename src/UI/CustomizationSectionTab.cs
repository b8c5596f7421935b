/*
 * Tab button for the customization sections: highlighting swaps the background between two
 * inspector colors, and GetTabColor returns a default, fully transparent Color.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.UI
{
	public class CustomizationSectionTab : TabElement
	{
		[SerializeField]
		private Image background;

		[SerializeField]
		private Color inactiveColor;

		[SerializeField]
		private Color activeColor;

		protected override void Awake()
		{
			base.Awake();
		}

		public override void SetTabState(bool highlighted)
		{
			background.color = highlighted ? activeColor : inactiveColor;
		}

		public override Color GetTabColor()
		{
			return new Color();
		}
	}
}
