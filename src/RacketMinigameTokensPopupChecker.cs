/*
 * Shows at most one token-pack offer popup per app session, tracked by a static flag shared by
 * every instance. It scans the purchase manager's token packs for the first whose weekday window
 * contains today and whose store product can be found. It then shows the popup prefab and
 * initializes it with that pack and product.
 */
using System;
using Selrolor.WelnoNex;
using Selrolor.WelnoNex.UI;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Selrolor.WelnoNex
{
public class RacketMinigameTokensPopupChecker : MonoBehaviour 
	{
	[SerializeField] 
	private Transform tokensPopup;
	const string TOKENS_IAP = "minigame_tokens";

	private static bool showedPopup = false;

	void Awake()
	{
	}

	public bool CheckMinigameTokenPacks()
	{
		if (showedPopup) return false;

		int currentDayIndex = (int) UserDataManager.Instance.GetCurrentTime().DayOfWeek;
		var tokenPacks = UserDataManager.Instance.InAppPurchaseManager.GetTokenPacks();
		foreach (var tokenPackData in tokenPacks)
		{
			var currentTime = UserDataManager.Instance.GetCurrentTime();
			int start = tokenPackData.StartDay;
			int end = tokenPackData.EndDay;
			// Days follow DayOfWeek, where Sunday is 0. For a window from Thursday (4) to Sunday
			// (0), end becomes 7 and the test is day >= 4 or day <= 0, which covers Thursday
			// through Sunday.
			if (end < start)
				end += 7; // e.g. end day is sunday, start day id thursday - end day must me sunday' + 7 = 0 + 7

			if (currentDayIndex >= start || currentDayIndex <= (end % 7))
			{
				// Days left until the pack's end weekday, from 0 to 6. Example: Friday (5) with
				// end Sunday (0) gives (0 - 5 + 7) % 7 = 2, so dtEOW is the midnight that starts
				// Monday.
				int days = (tokenPackData.EndDay - (int)currentTime.DayOfWeek + 7) % 7; 
				DateTime dtEOW = currentTime.AddDays(days + 1).Date;
				TimeSpan tsEOW = dtEOW - currentTime;

				// search for product object
				Product product;
				// The popup shows only if the product is found, the prefab is assigned and the
				// promotional bundle is loaded. Otherwise the next pack is tried.
				if (UserDataManager.Instance.InAppPurchaseManager.TryGetProductWithID(tokenPackData.Content.StoreId, out product) 
				    && tokensPopup != null && UserDataManager.Instance.ResourcesManager.PromotionalPopupsBundle != null)
				{
					// Init popup
					var popup = PopupManager.Instance.ShowCustomPopup( tokensPopup, PopupManager.PopupPriority.Medium );
					var tokensPopupScript = popup.GetComponent<MinigameTokensPopup>();

					tokensPopupScript.Init(tokenPackData, product);
					showedPopup = true;
					return true;
				} 
			}
		}
		return false;
	}
}
}
