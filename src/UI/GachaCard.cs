/*
 * Animates one reward card. Init fills the card's CustomizationItem and starts the card at zero
 * scale. Over 0.5 s it moves the card to the given position, straightens its rotation and grows it
 * to full size, all together. It then flips the card 180° about Y in 0.3 s and pulses it to 1.1
 * and back in 0.3 s. Only after that, 1.1 s after Init, does it call the flipped callback.
 * DestroyCard squashes the card vertically over 0.25 s and then destroys the object.
 */
#region Using Declarations

using System;
using DG.Tweening;
using Selrolor.Belvinia.Entities;
using Selrolor.WelnoNex.BelviniaServices;
using UnityEngine;

#endregion

namespace Selrolor.WelnoNex.UI
{
	public class GachaCard : MonoBehaviour
	{
		[SerializeField] private CustomizationItem customizationItem = null;

		private void Awake()
		{
		}

		public void Init(Vector3 finalPosition, GachaRewardTransaction.GachaReward gachaReward, Action flippedCallback)
		{
			customizationItem.Init(gachaReward);

			var rectTransform = GetComponent<RectTransform>();
			rectTransform.localScale = new Vector3(0, 0, 0);

			var sequence = DOTween.Sequence();
			// Join on an empty sequence places these three tweens together at time zero.
			sequence.Join(transform.DOLocalMove(finalPosition, 0.5f)
			                       .SetEase(Ease.InOutSine));
			sequence.Join(rectTransform.DORotateQuaternion(Quaternion.identity, 0.5f)
			                           .SetEase(Ease.InOutSine));
			sequence.Join(
				rectTransform.DOScale(new Vector3(1f, 1f, 1f), 0.5f)
				             .SetEase(Ease.InOutSine));

			sequence.Append(rectTransform.DOLocalRotate(new Vector3(0f, 180f, 0f), 0.3f, RotateMode.Fast)
			                             .SetEase(Ease.InOutSine));

			sequence.Append(rectTransform.DOScale(new Vector3(1.1f, 1.1f, 1f), 0.15f)
			                             .SetEase(Ease.OutSine));
			sequence.Append(rectTransform.DOScale(new Vector3(1f, 1f, 1f), 0.15f)
			                             .SetEase(Ease.InSine)
			                             .OnComplete(() =>
			                                         {
				                                         flippedCallback?.Invoke();
			                                         }));
		}

		public void DestroyCard()
		{
			transform.DOScaleY(0, 0.25f)
			         .SetEase(Ease.OutSine)
			         .OnComplete(() => { Destroy(gameObject); });
		}
	}
}
