/*
 * Button offering to open the next bag. Init copies the bag's small sprite into the icon when both
 * exist; the scene controller adds listeners, and OnDestroy removes all of them.
 */
#region Using Declarations

using DG.Tweening;
using Selrolor.WelnoNex.Data;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

#endregion

namespace Selrolor.WelnoNex.UI
{
	public class GachaOpenNextButton : MonoBehaviour
	{
		[SerializeField] private Button button = null;
		[SerializeField] private Image  bagIcon = null;

		private void Awake()
		{
			// Endless bob that starts in Awake: a 0.5 s jump ending 10 units higher, an OutBack
			// return to the starting y, a 0.1 s pause, then repeat.
			DOTween.Sequence().Append(
				transform.DOLocalJump(transform.localPosition + Vector3.up * 10f, 1f, 1, 0.5f, false))
			       .Append(
				       transform.DOLocalMoveY(transform.localPosition.y, 0.5f, false).SetEase(Ease.OutBack))
			       .AppendInterval(0.1f)
			       .SetLoops(-1).Play();
		}

		private void OnDestroy()
		{
			button.onClick.RemoveAllListeners();
		}

		public void Init(GachaBagData bag)
		{
			if (bagIcon)
			{
				Sprite sprite = bag.BagSmallSprite;
				if (sprite != null)
				{
					bagIcon.sprite = sprite;
				}
			}
		}

		public void AddButtonListener(UnityAction action)
		{
			button.onClick.AddListener(action);	
		}
	}
}
