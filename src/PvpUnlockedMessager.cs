/*
 * When the scene starts, shows a high-priority popup once PvP is unlocked, unless the profile says
 * it was already shown. The popup's button loads the stadium selection scene. The profile flag is
 * set right away so the popup appears only once.
 */
using UnityEngine;
using I2.Loc;
using Selrolor.WelnoNex.UI;

namespace Selrolor.WelnoNex
{
	public class PvpUnlockedMessager : MonoBehaviour
	{
		void Start()
		{
			if(IsPvpUnlocked.Check() && !UserDataManager.Instance.ProfileManager.UserProfile.PvpUnlockedMessageShown)
			{
				// Show Popup
				PopupManager.Instance.ShowMessagePopup(
					ScriptLocalization.Saga.PVP_UNLOCKED_MSG_TITLE, 
					ScriptLocalization.Saga.PVP_UNLOCKED_MSG_BODY, 
					ScriptLocalization.Saga.PVP_UNLOCKED_MSG_BUTTON, 
					PopupManager.PopupPriority.High,
					GoToPvp
				);

				// Mark as Shown
				UserDataManager.Instance.ProfileManager.UserProfile.PvpUnlockedMessageShown = true;
			}
		}

		void GoToPvp()
		{
			WelnoNexSceneManager.LoadScene(RGScenes.OutGameStadiumSelectionScene);
		}
	}
}
