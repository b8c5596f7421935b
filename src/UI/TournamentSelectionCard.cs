using UnityEngine;
using TMPro;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.UI
{
    /// <summary>
    /// One tournament in the carousel, shown by its cup, fee and reward; tapping the card pays the
    /// fee and opens the bracket.
    /// </summary>
    public class TournamentSelectionCard : LevelSelectionCard
    {
        [SerializeField] private Image cup;
        [SerializeField] private TextMeshProUGUI fee;
        [SerializeField] private TextMeshProUGUI reward;

        private TournamentData tournamentData;

        protected override void Awake()
        {
            base.Awake();
            // The whole card is the button.
            GetComponent<Button>().onClick.AddListener(PlayTournament);
        }

        public void Init(TournamentData tournamentData)
        {
            this.tournamentData = tournamentData;

            // The card is named after the tournament id, so that each card can be told apart.
            name = tournamentData.Id;
            cup.sprite = Resources.Load<Sprite>("TournamentCups/" + tournamentData.Cup);
            fee.text = tournamentData.Fee.ToString("N0");
            reward.text = tournamentData.Reward.ToString("N0");
        }

        private void PlayTournament()
        {
            MasterAudioHelper.PlayButtonSound();

            // A tournament names no currency for its fee, so it is paid in soft currency, as a
            // stadium's fee is; the bracket opens once the inventory has taken it.
            if (UserDataManager.Instance.InventoryManager.SoftCurrency >= tournamentData.Fee)
            {
                TournamentSceneController.tournamentData = tournamentData;
                UserDataManager.Instance.InventoryManager.RemoveItem(CurrencyHelper.SoftCurrency, tournamentData.Fee, LoadTournament);
            }
            else
            {
                PopupManager.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.ERROR, I2.Loc.ScriptLocalization.TOURNAMENT_SELECTION_CANT_PAY_FEE, I2.Loc.ScriptLocalization.CONTINUE, PopupManager.PopupPriority.Medium, LoadSoftCurrencyShop);
            }
        }

        private void LoadTournament()
        {
            WelnoNexSceneManager.LoadScene(RGScenes.OutGameTournamentScene);
        }

        private void LoadSoftCurrencyShop()
        {
            ShopSceneController.InitialMenu = ShopSceneMenu.Cash;
            WelnoNexSceneManager.LoadScene(RGScenes.OutGameMainShopScene);
        }
    }
}
