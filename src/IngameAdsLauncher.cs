/*
 * Shows an interstitial ad when the game rules request one, but only on every third request
 * counted in PlayerPrefs and never for premium users. Time is frozen while the ad shows and
 * restored to 1 when it is hidden.
 */
using UnityEngine;

namespace Selrolor.WelnoNex
{
    public class IngameAdsLauncher : MonoBehaviour
    {

        private const string ADS_ATTEMPTS_NUM_KEY = "AdsAttemptsNum_hFPoxvBW2A";

        private void OnEnable()
        {
    		AdinCubeInterstitialEventManager.OnAdHidden += OnAdHidden;
            GameRulesManager.AdRequstedEvent += LaunchAdIfIsReady;
        }

        private void OnDisable()
        {
    		AdinCubeInterstitialEventManager.OnAdHidden -= OnAdHidden;
            GameRulesManager.AdRequstedEvent -= LaunchAdIfIsReady;
        }

        private void OnAdHidden()
        {
    		Time.timeScale = 1f;
        }

        private void LaunchAdIfIsReady()
        {
            // The count is raised before the check, so requests 1 and 2 are skipped and the third
            // may show an ad, which resets the count to 0. An ad that is not ready leaves the
            // count growing, so the next request retries.
            int attempts = PlayerPrefs.GetInt(ADS_ATTEMPTS_NUM_KEY, 0);

            PlayerPrefs.SetInt(ADS_ATTEMPTS_NUM_KEY, attempts + 1);

            if (AdinCube.Interstitial.IsReady() && IsAdAllowedRightNow())
            {
                Time.timeScale = 0f;
                AdinCube.Interstitial.Show();
                PlayerPrefs.SetInt(ADS_ATTEMPTS_NUM_KEY, 0);
            }
        }

    	private bool IsAdAllowedRightNow()
    	{
    		if (UserDataManager.Instance.ProfileManager.UserProfile.IsPremium)
    			return false;

    		int attempts = PlayerPrefs.GetInt(ADS_ATTEMPTS_NUM_KEY, 0);
    		if (attempts >= 3)
    			return true;

    		return false;
    	}
    }
}
