/*
 * Discount offer button for a bag. Init sets the bag icon only when both the Image and the bag's
 * small sprite exist, and writes the discount percentage into the localized text. The scene
 * controller attaches click handlers through AddButtonListener, and OnDestroy removes all of them.
 */
#region Using Declarations

using I2.Loc;
using Selrolor.WelnoNex.Data;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

#endregion

namespace Selrolor.WelnoNex.UI
{
	public class GachaDiscountButton : MonoBehaviour
	{
		[SerializeField] private Button                 button         = null;
		[SerializeField] private Image                  bagIcon        = null;
		[SerializeField] private LocalizationParamsManager discountParams = null;

		private void Awake()
		{
		}

		private void OnDestroy()
		{
			button.onClick.RemoveAllListeners();
		}

		public void Init(GachaBagData bag)
		{
			if (bagIcon)
			{
				Sprite sprite = bag.BagSmallSprite;
				if (sprite != null)
				{
					bagIcon.sprite = sprite;
				}
			}

			const float defaultBagDiscount = 0.2f;
			const float discountPercentage = 100f;
			float bagDiscount = UserDataManager.Instance.SettingsManager.GetGachaBagDiscount(defaultBagDiscount);
			// The cast truncates toward zero, so the default 0.2 becomes "20".
			discountParams.SetParameterValue("DISCOUNT", ((int)(bagDiscount * discountPercentage)).ToString(), true);
		}
		
		public void AddButtonListener(UnityAction action)
		{
			button.onClick.AddListener(action);	
		}
	}
}
