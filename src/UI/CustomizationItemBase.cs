/*
 * Drives one entry in a customization list: Init binds it to item data, fills the icon, premium
 * and pending markers and, when the inventory holds more than one copy, a sell-duplicate offer.
 * Clicking the entry writes the item's label into the matching slot of the cached user profile,
 * and the selected state is recomputed by comparing that slot with the label, both at Init and
 * whenever the profile raises UpdatedEquipment. Selling runs as a chain of inventory callbacks:
 * remove one copy, add the compensation currency, then destroy the entry, with a retry popup at
 * each failing step.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
using Selrolor.WelnoNex.Entities;
using I2.Loc;

namespace Selrolor.WelnoNex.UI
{
    public abstract class CustomizationItemBase : MonoBehaviour
    {
        [SerializeField]
        private Image icon;

        [SerializeField]
        private GameObject premium;

        [SerializeField]
        private Button button;

        [SerializeField]
        private GameObject pending;

        [SerializeField]
        private GameObject duplicate;

        [SerializeField]
        private Button sellDuplicateButton;

        /// <summary>
        /// Receives the AMOUNT and REWARD parameters of the duplicate offer text; Init uses it
        /// whenever the duplicate marker is shown, so it must be assigned on prefabs that have one.
        /// </summary>
        [SerializeField]
        private LocalizationParamsManager duplicateCompensationParams;

        /// <summary>
        /// Optional action run after every equip click; replaced on each Init call, and null means
        /// nothing runs.
        /// </summary>
        private System.Action equipCallback;

        /// <summary>
        /// Bound data; while null, UpdateSelectedState does nothing.
        /// </summary>
        protected CustomizationItemData customizationItem;

        private bool equipped;

        /// <summary>
        /// Cached once in Awake and used for every slot read and write, so Init and the click
        /// handlers depend on Awake having run first.
        /// </summary>
        private WelnoNexProfileBaseData profile;

        /// <summary>
        /// Amount and currency are settled in Init for the duplicate case and reused by
        /// RemovedDuplicate and its retry, so a retry pays exactly what the offer showed.
        /// </summary>
        private uint compensationAmount;

        private string compensationReward;

        protected virtual void Awake()
        {
            profile = UserDataManager.Instance.ProfileManager.UserProfile;
        }

        /// <summary>
        /// Listeners are added here and removed in OnDisable, so an inactive entry reacts to
        /// neither clicks nor equipment changes, and re-enabling does not stack duplicate handlers.
        /// </summary>
        void OnEnable()
        {
            if (button)
            {
                button.onClick.AddListener(EquipItem);
            }

            if (sellDuplicateButton)
            {
                sellDuplicateButton.onClick.AddListener(SellDuplicate);
            }

            UserDataManager.Instance.ProfileManager.UserProfile.UpdatedEquipment += UpdateSelectedState;
        }

        void OnDisable()
        {
            if (button)
            {
                button.onClick.RemoveListener(EquipItem);
            }

            if (sellDuplicateButton)
            {
                sellDuplicateButton.onClick.RemoveListener(SellDuplicate);
            }

            UserDataManager.Instance.ProfileManager.UserProfile.UpdatedEquipment -= UpdateSelectedState;
        }

        public void Init(CustomizationItemData item, System.Action equipCallback = null)
        {
            this.equipCallback = equipCallback;

            customizationItem = item;

            // More than one copy means a spare exists to sell: quantity 2 shows the offer,
            // quantity 1 does not.
            if (UserDataManager.Instance.InventoryManager.GetItemQuantity(item.Item.Label) > 1 && duplicate != null)
            {
                duplicate.SetActive(true);

                // Premium items compensate in hard currency and others in soft currency, each
                // amount taken from the settings manager.
                if (item.Premium)
                {
                    compensationAmount = UserDataManager.Instance.SettingsManager.GetDuplicateVIPItemCompensation(1);
                    compensationReward = CurrencyHelper.HardCurrency;
                }
                else
                {
                    compensationAmount = UserDataManager.Instance.SettingsManager.GetDuplicateItemCompensation(1000);
                    compensationReward = CurrencyHelper.SoftCurrency;
                }

                // N0 formats with group separators and no decimals in the current culture, e.g.
                // 1500 becomes "1,500" under an English culture.
                duplicateCompensationParams.SetParameterValue("AMOUNT", compensationAmount.ToString("N0"), true);
                duplicateCompensationParams.SetParameterValue("REWARD", ScriptLocalization.Get(compensationReward), true);
            }

            // The local sprite shadows the icon field, hence this.icon below; with no loaded
            // bundle or no asset matching the label, the prefab's sprite stays.
            Sprite icon = null;
            if(UserDataManager.Instance.ResourcesManager.CustomizationIconsBundle != null)
            {
                icon = UserDataManager.Instance.ResourcesManager.CustomizationIconsBundle.LoadAsset<Sprite>(item.Item.Label);
            }

            if (icon != null)
            {
                this.icon.sprite = icon;
            }

            // The label's PlayerPrefs flag is consumed: it lights the pending marker once and is
            // cleared straight away, so the next Init of the same item shows no marker and the
            // section badges that read the flag stop counting it.
            if (pending != null)
            {
                if (PlayerPrefsExtras.GetBool(item.Item.Label, false))
                {
                    pending.SetActive(true);
                    PlayerPrefsExtras.SetBool(item.Item.Label, false);
                }
                else
                {
                    pending.SetActive(false);
                }
            }

            // premium has no null check, so every prefab must assign it.
            premium.SetActive(item.Premium);

            // Syncs the selected visuals with the profile now rather than waiting for the next
            // UpdatedEquipment event.
            UpdateSelectedState(GetItemCategory());
        }

        /// <summary>
        /// Resolves a gacha reward by its label; a label that is no customization item is only
        /// logged and leaves the entry as it was.
        /// </summary>
        public void Init(Selrolor.Belvinia.Entities.GachaRewardTransaction.GachaReward gachaReward)
        {
            CustomizationItemData item;
            if (UserDataManager.Instance.ItemManager.TryGetCustomizationItemWithLabel(gachaReward.ItemLabel, out item))
            {
                Init(item);
            }
            else
            {
                Debug.LogFormat("The gacha reward with label '{0}' is not a CustomizationItem", gachaReward.ItemLabel);
            }
        }

        /// <summary>
        /// The base only records the state in equipped; overrides call base and then drive their
        /// own visuals.
        /// </summary>
        protected virtual void SetSelectedState(bool state)
        {
            equipped = state;
        }

        /// <summary>
        /// The category is read from the bound item via GetItemCategory. Shirts and trousers pick
        /// the male or female slot from the item's Gender, while shoes, wristbands, hats and hair
        /// pick it from the profile's isMale, and skin has a single slot. E.g. a female shirt
        /// labeled X is selected only while CustomizationShirtFemale equals X.
        /// </summary>
        private void UpdateSelectedState(CustomizationCategories category)
        {
            if (customizationItem != null)
            {
                switch (GetItemCategory())
                {
                    case CustomizationCategories.Skin:
                        SetSelectedState(profile.CustomizationSkin == customizationItem.Item.Label);
                        break;
                    case CustomizationCategories.Shirts:
                        if (customizationItem.Gender == CustomizationGender.Male)
                        {
                            SetSelectedState(profile.CustomizationShirtMale == customizationItem.Item.Label);
                        }
                        else if(customizationItem.Gender == CustomizationGender.Female)
                        {
                            SetSelectedState(profile.CustomizationShirtFemale == customizationItem.Item.Label);
                        }
                        break;
                    case CustomizationCategories.Trousers:
                        if (customizationItem.Gender == CustomizationGender.Male)
                        {
                            SetSelectedState(profile.CustomizationTrousersMale == customizationItem.Item.Label);
                        }
                        else if (customizationItem.Gender == CustomizationGender.Female)
                        {
                            SetSelectedState(profile.CustomizationTrousersFemale == customizationItem.Item.Label);
                        }
                        break;
                    case CustomizationCategories.Shoes:
                        if (UserDataManager.Instance.ProfileManager.UserProfile.isMale)
                        {
                            SetSelectedState(profile.CustomizationShoesMale == customizationItem.Item.Label);
                        }
                        else
                        {
                            SetSelectedState(profile.CustomizationShoesFemale == customizationItem.Item.Label);
                        }
                        break;
                    case CustomizationCategories.Wristbands:
                        if (profile.isMale)
                        {
                            SetSelectedState(profile.CustomizationWristbandsMale == customizationItem.Item.Label);
                        }
                        else
                        {
                            SetSelectedState(profile.CustomizationWristbandsFemale == customizationItem.Item.Label);
                        }
                        break;
                    case CustomizationCategories.Hats:
                        if (profile.isMale)
                        {
                            SetSelectedState(profile.CustomizationHatMale == customizationItem.Item.Label);
                        }
                        else
                        {
                            SetSelectedState(profile.CustomizationHatFemale == customizationItem.Item.Label);
                        }
                        break;
                    case CustomizationCategories.Hair:
                        if (profile.isMale)
                        {
                            SetSelectedState(profile.CustomizationHairMale == customizationItem.Item.Label);
                        }
                        else
                        {
                            SetSelectedState(profile.CustomizationHairFemale == customizationItem.Item.Label);
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Chooses the slot the same way UpdateSelectedState does. Wristbands and hats toggle:
        /// clicking the equipped one sets the slot to an empty string, clicking another replaces
        /// it; other categories always overwrite. The selection visuals change only through
        /// UpdateSelectedState, not here.
        /// </summary>
        private void EquipItem()
        {
            if (customizationItem != null)
            {
                switch (GetItemCategory())
                {
                    case CustomizationCategories.Skin:
                        profile.CustomizationSkin = customizationItem.Item.Label;
                        break;
                    case CustomizationCategories.Shirts:
                        if (customizationItem.Gender == CustomizationGender.Male)
                        {
                            profile.CustomizationShirtMale = customizationItem.Item.Label;
                        }
                        else if (customizationItem.Gender == CustomizationGender.Female)
                        {
                            profile.CustomizationShirtFemale = customizationItem.Item.Label;
                        }
                        break;
                    case CustomizationCategories.Trousers:
                        if (customizationItem.Gender == CustomizationGender.Male)
                        {
                            profile.CustomizationTrousersMale = customizationItem.Item.Label;
                        }
                        else if (customizationItem.Gender == CustomizationGender.Female)
                        {
                            profile.CustomizationTrousersFemale = customizationItem.Item.Label;
                        }
                        break;
                    case CustomizationCategories.Shoes:
                        if (profile.isMale)
                        {
                            profile.CustomizationShoesMale = customizationItem.Item.Label;
                        }
                        else
                        {
                            profile.CustomizationShoesFemale = customizationItem.Item.Label;
                        }
                        break;
                    case CustomizationCategories.Wristbands:
                        if (profile.isMale)
                        {
                            if (profile.CustomizationWristbandsMale == customizationItem.Item.Label)
                            {
                                profile.CustomizationWristbandsMale = string.Empty;
                            }
                            else
                            {
                                profile.CustomizationWristbandsMale = customizationItem.Item.Label;
                            }
                        }
                        else
                        {
                            if (profile.CustomizationWristbandsFemale == customizationItem.Item.Label)
                            {
                                profile.CustomizationWristbandsFemale = string.Empty;
                            }
                            else
                            {
                                profile.CustomizationWristbandsFemale = customizationItem.Item.Label;
                            }
                        }
                        break;
                    case CustomizationCategories.Hats:
                        if (profile.isMale)
                        {
                            if (profile.CustomizationHatMale == customizationItem.Item.Label)
                            {
                                profile.CustomizationHatMale = string.Empty;
                            }
                            else
                            {
                                profile.CustomizationHatMale = customizationItem.Item.Label;
                            }
                        }
                        else
                        {
                            if (profile.CustomizationHatFemale == customizationItem.Item.Label)
                            {
                                profile.CustomizationHatFemale = string.Empty;
                            }
                            else
                            {
                                profile.CustomizationHatFemale = customizationItem.Item.Label;
                            }
                        }
                        break;
                    case CustomizationCategories.Hair:
                        if (profile.isMale)
                        {
                            profile.CustomizationHairMale = customizationItem.Item.Label;
                        }
                        else
                        {
                            profile.CustomizationHairFemale = customizationItem.Item.Label;
                        }
                        break;
                    default:
                        break;
                }
            }

            // Equipping counts as having seen the item: the pending marker and its PlayerPrefs
            // flag are cleared so the section badges drop it, then the click sound plays and the
            // callback runs.
            if (pending != null)
            {
                pending.SetActive(false);
            }
            PlayerPrefsExtras.SetBool(customizationItem.Item.Label, false);
            MasterAudio.PlaySoundAndForget("ChooseCustomizationElement");
            if (equipCallback != null)
            {
                equipCallback();
            }
        }

        /// <summary>
        /// Enum.Parse is case-sensitive and throws when Category names no CustomizationCategories
        /// member, so category strings must match the enum names exactly.
        /// </summary>
        private CustomizationCategories GetItemCategory()
        {
            return (CustomizationCategories)System.Enum.Parse(typeof(CustomizationCategories), customizationItem.Category);
        }

        /// <summary>
        /// The loading popup opened here stays up through both inventory calls and is hidden only
        /// in AddedCompensation; a retried removal comes back here and opens it again.
        /// </summary>
        private void SellDuplicate()
        {
            PopupManager.Instance.ShowLoadingPopup(PopupManager.PopupPriority.Low);
            UserDataManager.Instance.InventoryManager.RemoveItem(customizationItem.Item.Label, 1, RemovedDuplicate, FailedRemoveDuplicate);
        }

        /// <summary>
        /// Runs only once a copy has been removed, paying the amount and currency fixed in Init.
        /// </summary>
        private void RemovedDuplicate()
        {
            UserDataManager.Instance.InventoryManager.AddItem(compensationReward, compensationAmount, AddedCompensation, FailedAddCompensation);
        }

        private void FailedRemoveDuplicate(System.Exception exception)
        {
            PopupManager.Instance.ShowMessagePopup(ScriptLocalization.ERROR, exception.Message, ScriptLocalization.RETRY, PopupManager.PopupPriority.High, SellDuplicate);
        }

        /// <summary>
        /// With the sale complete, the entry itself is destroyed so it leaves the list.
        /// </summary>
        private void AddedCompensation()
        {
            PopupManager.Instance.HideLoadingPopup();
            Destroy(gameObject);
        }

        /// <summary>
        /// The retry repeats only the payment, not the removal, so the copy already taken is not
        /// removed a second time.
        /// </summary>
        private void FailedAddCompensation(System.Exception exception)
        {
            PopupManager.Instance.ShowMessagePopup(ScriptLocalization.ERROR, exception.Message, ScriptLocalization.RETRY, PopupManager.PopupPriority.High, () =>
            {
                RemovedDuplicate();
            });
        }
    }
}
