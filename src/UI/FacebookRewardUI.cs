/*
 * Shows one Facebook reward offer. Init copies the given FacebookRewardData into the label term,
 * the localization parameters and the icon. The button, wired only while the component is enabled,
 * opens the reward's URL and shows a collect-reward popup. When that popup's callback runs, the
 * reward Id is stored as true on the user profile and this entry hides itself. Init must run
 * before a click, because GetReward reads the stored data.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using I2.Loc;
using TMPro;

namespace Selrolor.WelnoNex.UI
{
    public class FacebookRewardUI : MonoBehaviour
    {
        [SerializeField] TextMeshProUGUI text;
        [SerializeField] LocalizationParamsManager rewardParams;
        [SerializeField] Button button;
        [SerializeField] Image image;

        FacebookRewardData facebookRewardData;

        const string FACEBOOK_VIDEO_ICONS_PATH = "RewardedVideoIcons/";

        void Awake ()
        {
        }

        void OnEnable ()
        {
            if (button)
                button.onClick.AddListener(GetReward);
        }

        void OnDisable ()
        {
            if (button)
                button.onClick.RemoveListener(GetReward);
        }

        public void Init (FacebookRewardData data)
        {
            facebookRewardData = data;

            if (text)
                text.GetComponent<Localize>().SetTerm(data.LocalizationKey);

            if (rewardParams)
            {
                // "N0" adds group separators and no decimals; for example, 12500 becomes "12,500"
                // under an English culture.
                rewardParams.SetParameterValue("AMOUNT", data.Amount.ToString("N0"));

                rewardParams.SetParameterValue("REWARD", ScriptLocalization.Get(data.ItemId));
            }



            if (image && !string.IsNullOrEmpty(data.Icon))
            {
                // The icon is loaded by name from a Resources subfolder. When no sprite is found,
                // the image keeps its current sprite.
                Sprite sprite = Resources.Load<Sprite> (  FACEBOOK_VIDEO_ICONS_PATH +  data.Icon);

                if(sprite != null)
                {
                    image.sprite = sprite;
                }
            }
        }

        void GetReward()
        {
            Application.OpenURL(facebookRewardData.URL);

            PopupManager.Instance.ShowCollectRewardPopup(new KeyValuePair<string, uint>(facebookRewardData.ItemId, facebookRewardData.Amount), ScriptLocalization.FREE_CASH_GOT_REWARD, CollectRewardType.LocalAndBelvinia,
                PopupManager.PopupPriority.Medium, () =>
                {
                    UserDataManager.Instance.ProfileManager.UserProfile.SetPropertyValue(facebookRewardData.Id, true, true);

                    this.gameObject.SetActive(false);
                });
        }
    }
}
