/*
 * Draws one cell of the board, used for drop slots, bounce points and prize labels. SetType
 * toggles lights, the drag area and the reward label by row type. SetSkin stores the skin that
 * SetDragOverVisible, SetReward and StopArrowBlinking read, and until it is called those three
 * leave colours unchanged. The collider decides whether a drop point falls on this cell.
 */
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using DG.Tweening;
using TMPro;
using UnityEngine;

namespace Selrolor.WelnoNex.Minigames
{
    public class RacketMinigameElement : MonoBehaviour
    {
        [SerializeField] private float blinkingTime;

        [SerializeField] private SpriteRenderer dragOverBackground;
        [SerializeField] private SpriteRenderer dragOverArrow;
        [SerializeField] private BoxCollider2D dragCollider;
        [SerializeField] private SpriteRenderer bounceLightLeft;
        [SerializeField] private SpriteRenderer bounceLightMiddle;
        [SerializeField] private SpriteRenderer bounceLightRight;

        [SerializeField] private SpriteRenderer rewardBackground;
        [SerializeField] private TextMeshPro rewardText;
        [SerializeField] private SpriteRenderer rewardSprite;


        private RacketMinigameSkin skin;

        /// <summary>
        /// Column indices in the next row the ball can move to from this cell. The controller's
        /// path builder branches once per entry, so an empty list on a row before the last yields
        /// no paths through this cell.
        /// </summary>
        public List<int> PossibleNextRowChildren;

        private void Awake()
        {
        }

        /// <summary>
        /// Only a first-row cell shows the left light and the drag area, and isLast also turns on
        /// its right light. Middle rows show only the middle light, the pre-last row shows no
        /// lights, and only the last row shows the reward background.
        /// </summary>
        public void SetType(RacketMinigameController.RowType rowType, bool isLast)
        {
            if (rowType == RacketMinigameController.RowType.FirstRow)
            {
                bounceLightLeft.gameObject.SetActive(true);
                bounceLightMiddle.gameObject.SetActive(false);
                bounceLightRight.gameObject.SetActive(isLast);

                dragOverBackground.gameObject.SetActive(true);

                rewardBackground.gameObject.SetActive(false);
            }
            else if (rowType == RacketMinigameController.RowType.MiddleRow)
            {
                bounceLightLeft.gameObject.SetActive(false);
                bounceLightMiddle.gameObject.SetActive(true);
                bounceLightRight.gameObject.SetActive(false);

                dragOverBackground.gameObject.SetActive(false);

                rewardBackground.gameObject.SetActive(false);
            }
            else if (rowType == RacketMinigameController.RowType.PreLastRow)
            {
                bounceLightLeft.gameObject.SetActive(false);
                bounceLightMiddle.gameObject.SetActive(false);
                bounceLightRight.gameObject.SetActive(false);

                dragOverBackground.gameObject.SetActive(false);

                rewardBackground.gameObject.SetActive(false);
            }
            else if (rowType == RacketMinigameController.RowType.LastRow)
            {
                bounceLightLeft.gameObject.SetActive(false);
                bounceLightMiddle.gameObject.SetActive(false);
                bounceLightRight.gameObject.SetActive(false);

                dragOverBackground.gameObject.SetActive(false);

                rewardBackground.gameObject.SetActive(true);
            }
        }

        public void SetSkin(RacketMinigameSkin newSkin)
        {
            this.skin = newSkin;

            bounceLightLeft.sprite = skin.lightSprite;
            bounceLightMiddle.sprite = skin.lightSprite;
            bounceLightRight.sprite = skin.lightSprite;

            dragOverBackground.color = skin.dragAreaNormalColor;
            dragOverArrow.color = skin.dragAreaArrowColor;
        }

        public bool IsPointInside(Vector2 point)
        {
            return this.dragCollider.OverlapPoint(point);
        }

        public void SetDragOverVisible(bool visible)
        {
            if (skin != null)
            {
                dragOverBackground.color = visible ? skin.dragAreaAciveColor : skin.dragAreaNormalColor;
            }
        }

        /// <summary>
        /// Tries the medium currency icon first and falls back to the bag's small icon. Returns
        /// null when the key matches neither.
        /// </summary>
        private Sprite GetRewardSprite(string rewardKey)
        {
            Sprite sprite = null;

            if (CurrencyHelper.GetCurrencyIcon(rewardKey, CurrencyHelper.CurrencyIconSize.Medium, out sprite)
                || GachaBagData.GetBagSmallIcon(rewardKey, out sprite))
            {
                return sprite;
            }

            return null;
        }

        /// <summary>
        /// The background colour comes from the skin palette only when ColorIndex lies inside it.
        /// For example, index 4 with a four-colour palette keeps the previous colour.
        /// </summary>
        public void SetReward(RacketMinigameRewardProvider.RacketMinigameReward reward)
        {
            rewardBackground.gameObject.SetActive(true);
            rewardText.text = reward.Text;
            Sprite rewardSprite = GetRewardSprite(reward.Reward.Key);
            this.rewardSprite.sprite = rewardSprite;

            if (skin != null && reward.ColorIndex >= 0 && reward.ColorIndex < skin.rewardColorPalette.Length)
            {
                rewardBackground.color = skin.rewardColorPalette[reward.ColorIndex];
            }
        }

        public void HideReward()
        {
            rewardBackground.gameObject.SetActive(false);
        }

        /// <summary>
        /// Fades the arrow alpha between its current value and 0 without end (-1 loops, yoyo), each
        /// half taking blinkingTime.
        /// </summary>
        public void StartArrowBlinkin()
        {
            dragOverArrow.DOFade(0f, blinkingTime).SetLoops(-1, LoopType.Yoyo)
                .Play();
        }

        public void StopArrowBlinking()
        {
            // The arrow colour is reset from the skin so it returns to a defined alpha instead
            // of freezing it mid-fade.
            dragOverArrow.DOKill(true);
            if (skin != null)
            {
                dragOverArrow.color = skin.dragAreaArrowColor;
            }
        }
    }
}
