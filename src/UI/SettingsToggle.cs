using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Selrolor.WelnoNex.UI
{
	[RequireComponent(typeof(Button))]
	public class SettingsToggle : MonoBehaviour
	{
		/// <summary>
		/// Raised only from a button click, never from Init, with the new state.
		/// </summary>
		public Action<bool> StateChanged;

		[SerializeField] private GameObject onVisual;
		[SerializeField] private GameObject offVisual;

		private bool state;
		private Button button;
		/// <summary>
		/// Set by the first Init; it blocks later Init calls and tells OnDestroy that a listener
		/// was added.
		/// </summary>
		private bool initialized;

		private Tweener currentTween;

		void Awake()
		{
			button = GetComponent<Button>();
		}

		void OnDestroy()
		{
			if (button && initialized)
			{
				button.onClick.RemoveListener(ToggleState);
			}
		}

		/// <summary>
		/// Relies on Awake having cached the button; the state passed in is shown without
		/// animation.
		/// </summary>
		public void Init(bool state)
		{
			if (initialized)
				return;

			this.state = state;
			UpdateVisualState();

			if (button)
			{
				button.onClick.AddListener(ToggleState);
			}

			initialized = true;
		}

		void UpdateVisualState(bool animated = false)
		{
			// Finishing a running pulse first keeps scales from stacking when clicks come faster
			// than the tween.
			CompleteIfTweening();
			if (onVisual)
			{
				onVisual.SetActive(state);
				if (state && animated)
				{
					// Yoyo with two loops grows to 1.1 over 0.1s, then returns over another 0.1s.
					currentTween = onVisual.transform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.1f).SetEase(Ease.OutSine).SetLoops(2, LoopType.Yoyo);
				}
            }
			if (offVisual)
			{
				offVisual.SetActive(!state);
				if (!state && animated)
				{
					currentTween = offVisual.transform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.1f).SetEase(Ease.OutSine).SetLoops(2, LoopType.Yoyo);
				}
			}
		}

		void ToggleState()
		{
			MasterAudioHelper.PlayButtonSound();
			// The state flips before the visuals and the callback, so both see the new value.
			state = !state;
			UpdateVisualState(true);

			if (StateChanged != null)
			{
				StateChanged(state);
			}
		}

		void CompleteIfTweening()
		{
			if (currentTween != null && currentTween.IsPlaying())
				currentTween.Complete();
		}
	}
}
