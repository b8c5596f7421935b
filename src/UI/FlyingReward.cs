/*
 * Spawns a burst of icon sprites that fly from this object to a target point, splitting an amount
 * into steps so a counter can tick down as each sprite launches. GiveReward builds one DOTween
 * sequence with one staggered tween per sprite. Each sprite's start reports the amount still left,
 * and its arrival hands the sprite to FlyingRewardItem to fade out. The sequence end fires the
 * final callback and fades the looping sound.
 */
#region Using Declarations

using System;
using DarkTonic.MasterAudio;
using DG.Tweening;
using Selrolor.WelnoNex.Data;
using UnityEngine;

#endregion

namespace Selrolor.WelnoNex.UI
{
	public class FlyingReward : MonoBehaviour
	{
		[SerializeField] private Transform flyingRewardPrefab = null;

		private const uint   REWARD_STEPS      = 10;
		private const float  REWARD_SPREAD     = 8f;
		private const float  REWARD_STEP_DELAY = 0.08f;

		public void GiveReward(string reward, uint amount, Vector2 targetPosition, Action<uint> stepCallback, Action endCallback)
		{
			uint steps = REWARD_STEPS;
			uint remaining = amount;
			// Integer split: 30 gives 3 per step over 10 steps. An amount below 10, such as 4,
			// gives 0, so the part becomes 1 and there are 4 steps; an amount of 0 yields no
			// sprites at all.
			uint rewardPart = amount / steps;

			if (rewardPart < 1)
			{
				rewardPart = 1;
				steps = amount;
			}

			MasterAudio.PlaySoundAndForget("CurrencyIncrease_Loop");
			
			CurrencyHelper.GetCurrencyIcon(reward, CurrencyHelper.CurrencyIconSize.Small, out Sprite icon);
			var sequence = DOTween.Sequence();
			for (int i = 0; i < steps; i++)
			{
				// Each part starts hidden at this object's origin and is shown only when its own
				// tween starts.
				Transform partTransform = Instantiate(flyingRewardPrefab);
				partTransform.SetParent(transform, false);
				partTransform.localPosition = Vector2.zero;
				partTransform.gameObject.SetActive(false);

				var rewardPartItem = partTransform.GetComponent<FlyingRewardItem>();
				rewardPartItem.Init(icon);

				var offset = new Vector2(UnityEngine.Random.Range(-REWARD_SPREAD, REWARD_SPREAD),
				                         UnityEngine.Random.Range(-REWARD_SPREAD, REWARD_SPREAD));
				// Starts are 0.08 s apart and each flight lasts 0.75 s, so ten steps end at 1.47
				// s. The item's own fade is a separate tween, so the sequence end does not wait
				// for it.
				sequence.Insert(i * REWARD_STEP_DELAY,
				                partTransform.DOMove(targetPosition + offset, 0.75f)
				                             .SetEase(Ease.OutSine)
				                             .OnStart(() =>
				                                      {
					                                      partTransform.gameObject.SetActive(true);

					                                      // Every closure shares the same remaining variable,
					                                      // so with 30 the callback sees 27, 24, … 0 in launch
					                                      // order.
					                                      remaining -= rewardPart;
					                                      stepCallback?.Invoke(remaining);
				                                      })
				                             .OnComplete(() =>
				                                         {
					                                         rewardPartItem.Destroy();
				                                         }));
			}

			sequence.OnComplete(() =>
			                    {
				                    endCallback?.Invoke();
				                    MasterAudio.FadeOutAllOfSound("CurrencyIncrease_Loop", 0.2f);
			                    });
		}
	}
}
