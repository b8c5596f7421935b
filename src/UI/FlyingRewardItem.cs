/*
 * Visual piece of one flying reward: Init sets its sprite when an Image is assigned, and Destroy
 * fades and shrinks it together over 0.5 s, then removes the GameObject.
 */
#region Using Declarations

using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

#endregion

namespace Selrolor.WelnoNex.UI
{
	public class FlyingRewardItem : MonoBehaviour
	{
		[SerializeField] private Image icon = null;

		public void Init(Sprite rewardIcon)
		{
			if (icon)
			{
				icon.sprite = rewardIcon;
			}
		}

		public void Destroy()
		{
			Sequence sequence = DOTween.Sequence();
			sequence.Append(icon.DOFade(0, 0.5f));
			sequence.Insert(0, transform.DOScale(new Vector3(0f, 0f, 1f), 0.5f));
			sequence.OnComplete(() => { Destroy(gameObject); });
		}
	}
}
