/*
 * Fills one shop entry from a configured package and its store product, then requests that
 * product's purchase on click. Init saves the store id into productId and writes the quantity and
 * localized price. It uses the package's "discount" and "icon" properties to show the bonus with
 * the pre-bonus amount and to load an icon sprite. BuyPackage later passes the saved id to the
 * purchase manager.
 */
using System;
using TMPro;
using Selrolor.Belvinia.Entities;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.UI
{	
	public class IAPProductButton : MonoBehaviour
	{
	    [SerializeField]
	    private TextMeshProUGUI amount;
	    [SerializeField]
	    private Text price;
	    [SerializeField]
	    private TextMeshProUGUI discount;
	    [SerializeField]
	    private TextMeshProUGUI initialAmount;
	    [SerializeField]
	    private GameObject extraInfo;
	    [SerializeField]
	    private Button button;
	    [SerializeField]
	    private Image icon;
	    
	    /// <summary>
	    /// Store id captured in Init and sent by BuyPackage, so Init must run before the button can
	    /// be clicked.
	    /// </summary>
	    private string productId;
	    
	    private static readonly string discountString = "discount";
	    private static readonly string iconString = "icon";
	    private static readonly string iconPath = "ShopIcons";
	    
	    private void Awake()
	    {
	    }

	    private void OnEnable()
	    {
		    if (button)
		    {
			    button.onClick.AddListener(BuyPackage);
		    }
	    }

	    private void OnDisable()
	    {
	        if (button)
	        {
	            button.onClick.RemoveListener(BuyPackage);
	        }
	    }
	    
	    public void Init(IAPPackage package, Product product)
	    {
	        productId = product.definition.id;

	        // Only the first added value is shown; IAPShopController only passes packages that
	        // have one or more entries.
	        uint itemQuantity = package.Content.AddedValue[0].Quantity;
	        if (amount)
	        {
	            amount.text = itemQuantity.ToString("N0");
            }
		    if (price)
		    {
			    price.text = product.metadata.localizedPriceString;
            }

            if (package.Properties.ContainsKey(discountString))
			{
                if (extraInfo)
                {
					extraInfo.gameObject.SetActive(true);
				}

				if (discount)
				{
					discount.text = string.Format("+{0}%", package.Properties[discountString]);
				}

				// The discount is a percentage bonus on top of the base amount, so the base is
				// recovered by dividing: quantity 1200 with discount 20 gives 0.2, and 1200 / 1.2
				// = 1000, floored before display.
				float discountPercentage = Convert.ToInt32(package.Properties[discountString]) * 0.01f;
				float originalAmount = itemQuantity / (1 + discountPercentage);
				
				if (initialAmount)
				{
					initialAmount.text = Mathf.FloorToInt(originalAmount).ToString("N0");
				}
			}
			else if (extraInfo)
			{
				extraInfo.gameObject.SetActive(false);
			}
            
			if (package.Properties.ContainsKey(iconString))
			{
				if (icon)
				{
					// Sprites are looked up under the ShopIcons resources folder by the icon
					// property's value; if none loads, the current sprite stays.
					Sprite prefabImage = Resources.Load<Sprite>(string.Format("{0}/{1}", iconPath,package.Properties[iconString]));
					if (prefabImage)
					{
						icon.sprite = prefabImage;
					}
				}
				else
				{
					icon.gameObject.SetActive(false);
				}
			}
			else if (icon)
			{
				icon.gameObject.SetActive(false);
			}
		}

		private void BuyPackage()
		{
			MasterAudioHelper.PlayButtonSound();
			PopupManager.Instance.ShowLoadingPopup(PopupManager.PopupPriority.Low);
			// The loading popup opened here is hidden by IAPShopController's purchase success or
			// failure handlers.
			UserDataManager.Instance.InAppPurchaseManager.BuyProductID(productId);
		}
	}
}
