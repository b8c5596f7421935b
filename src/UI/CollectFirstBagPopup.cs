/*
 * Popup that gives the player's first gacha bag. It picks the shop bag with the lowest Order and,
 * on confirm, adds one of it to the inventory behind a loading popup. Success marks GotFirstBag in
 * the profile and opens the bag scene with that bag; failure shows an error whose retry repeats
 * the collection.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System;
using Selrolor.Belvinia;

namespace Selrolor.WelnoNex.UI
{
    public class CollectFirstBagPopup : BasePopup
    {
        [SerializeField]
        private Image bagImage;
                
        [SerializeField]
        private Button confirmButton;

        [SerializeField]
        private MenuSlider slider;

        private GachaBagData gachaBag;

        void Awake()
        {
        }

        void Start()
        {
            slider.HideInstantly();
            slider.Show();
            
            // Sorting by Order and taking the first element picks the lowest-ordered shop bag;
            // with no bags the popup stays empty and collecting only logs an error.
            var bags = UserDataManager.Instance.ItemManager.GetBagsInShop().OrderBy(b => b.Order).ToList();
            if (bags.Count > 0)
            {
                gachaBag = bags[0];
                bagImage.sprite = gachaBag.BagSmallSprite;
            }
            else
            {
                Debug.LogError("No bags defined");
            }
            
            PopupManager.Instance.ShowConfetti();
            
            // A null sub back action keeps the back button from doing anything while this popup is
            // up.
            BackButtonManager.Instance.AddSubBackAction(null);
        }

        void OnEnable()
        {
            if (confirmButton)
            {
                confirmButton.onClick.AddListener(CollectBag);
            }
        }

        void OnDisable()
        {
            if (confirmButton)
            {
                confirmButton.onClick.RemoveListener(CollectBag);
            }
        }
        
        #region 

        void CollectBag()
        {
            MasterAudio.PlaySoundAndForget("CollectReward");

            PopupManager.Instance.ShowLoadingPopup(PopupManager.PopupPriority.High);
            if (UserDataManager.Instance && UserDataManager.Instance.InventoryManager && gachaBag != null)
            {
                UserDataManager.Instance.InventoryManager.AddItem(gachaBag.Label, 1, ReceivedReward, FailedReceiveReward);
            }
            else
            {
                Debug.LogError("CollectFirstBagPopup: something went wrong!");
            }
        }

        void ReceivedReward()
        {
            // The flag is set before the scene changes, so the main menu's first-bag check does
            // not show this popup again.
            UserDataManager.Instance.ProfileManager.UserProfile.GotFirstBag = true;
            PopupManager.Instance.HideLoadingPopup();
            GachaBagSceneController.Bag = gachaBag;
            WelnoNexSceneManager.LoadScene(RGScenes.OutGameGachaBagScene);
        }
        
        private void FailedReceiveReward(Exception exception)
        {
            PopupManager.Instance.HideLoadingPopup();
            // Retry calls CollectBag again, which shows the loading popup anew.
            PopupManager.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.ERROR, exception.Message, I2.Loc.ScriptLocalization.RETRY, PopupManager.PopupPriority.High, CollectBag);
        }

        #endregion
        void ClosePopup()
        {
            BackButtonManager.Instance.RemoveLastAction();
            slider.Hide(() =>
            {
                DestroyPopup();
            });
        }
    }
}
