/*
 * Fades one reward into the results grid. Init fills the required CustomizationItem and starts the
 * item transparent at 1.2 scale; after the given delay it fades in and shrinks to normal size
 * together over 0.3 s.
 */
#region Using Declarations

using DG.Tweening;
using Selrolor.Belvinia.Entities;
using UnityEngine;

#endregion

namespace Selrolor.WelnoNex.UI
{
	[RequireComponent(typeof(CustomizationItem))]
	public class GachaCustomizationItem : MonoBehaviour
	{
		[SerializeField] private CanvasGroup canvasGroup = null;

		private void Awake()
		{
		}

		public void Init(GachaRewardTransaction.GachaReward gachaReward, float delay)
		{
			GetComponent<CustomizationItem>().Init(gachaReward);

			canvasGroup.alpha = 0f;
			transform.localScale = new Vector3(1.2f, 1.2f, 1f);

			Sequence sequence = DOTween.Sequence();
			sequence.SetDelay(delay);
			sequence.Append(canvasGroup.DOFade(1f, 0.3f).SetEase(Ease.OutSine));
			sequence.Join(transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutSine));
		}
	}
}
