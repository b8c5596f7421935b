/*
 * Popup that shows a clan reward bag's icon with confetti and spinning rays. Pressing collect runs
 * the caller's callback, then slides the popup out and destroys it.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.UI
{
    public class CollectClanRewardPopup : BasePopup
    {
        [SerializeField]
        private Image rewardIcon;

        [SerializeField]
        private Transform rays;
        
        [SerializeField]
        private Button collectButton;

        [SerializeField]
        private MenuSlider slider;

        private GachaBagData gachaBag;

        private System.Action callback;

        void Awake()
        {
        }

        void Start()
        {
            // Hiding instantly first makes Show animate in from the hidden state.
            slider.HideInstantly();
            slider.Show();
            // Rotating -90 degrees every 6 seconds, linear and incremental with infinite loops,
            // gives a steady, endless spin.
            rays.DOLocalRotate(new Vector3(0, 0, -90), 6, RotateMode.Fast).SetEase(Ease.Linear).SetLoops(-1, LoopType.Incremental);
        }

        void OnEnable()
        {
            if (collectButton)
            {
                collectButton.onClick.AddListener(CollectReward);
            }
        }

        void OnDisable()
        {
            if (collectButton)
            {
                collectButton.onClick.RemoveListener(CollectReward);
            }
        }

        /// <summary>
        /// The creator calls this after instantiation; the icon stays unchanged if no small icon
        /// exists for the bag label. The null sub back action makes the back button do nothing
        /// while the popup is open, and ClosePopup removes it again.
        /// </summary>
        public void Init(GachaBagData bagReward, System.Action callback)
        {
            this.gachaBag = bagReward;
            this.callback = callback;
            if (GachaBagData.GetBagSmallIcon(bagReward.Label, out Sprite bagIcon))
            {
                rewardIcon.sprite = bagIcon;
            }
            
            PopupManager.Instance.ShowConfetti();
            
            BackButtonManager.Instance.AddSubBackAction(null);
        }

        void CollectReward()
        {
            MasterAudio.PlaySoundAndForget("CollectReward");

            callback?.Invoke();
            ClosePopup();
        }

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
