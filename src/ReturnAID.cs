/*
 * Shows or hides two scene markers when the shared hub raises its events, subscribing on enable
 * and unsubscribing on disable so a disabled object stops receiving them. Show places the gradient
 * at the best Z and the line at the ball's Z; Hide deactivates both.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;

namespace Selrolor.WelnoNex
{
	public class ReturnAID : MonoBehaviour
	{
		[SerializeField]
		private Transform gradientRoot;
		[SerializeField]
		private Transform lineRoot;

		private void Awake()
		{
		}

		private void OnEnable()
		{
			GameEventsHub.ReturnAidShow += Show;
			GameEventsHub.ReturnAidHide += Hide;
		}

		private void OnDisable()
		{
			GameEventsHub.ReturnAidShow -= Show;
			GameEventsHub.ReturnAidHide -= Hide;
		}

		private void Show(float ballPosZ, float bestPosZ)
		{
			// Each root is checked separately, so an unassigned one is skipped and the other still
			// moves.
			if (gradientRoot)
			{
				gradientRoot.gameObject.SetActive(true);
				gradientRoot.position = new Vector3(0, 0, bestPosZ);
			}

			if (lineRoot)
			{
				lineRoot.gameObject.SetActive(true);
				lineRoot.position = new Vector3(0, 0, ballPosZ);
			}
		}

		private void Hide()
		{
			if (gradientRoot)
			{
				gradientRoot.gameObject.SetActive(false);
			}

			if (lineRoot)
			{
				lineRoot.gameObject.SetActive(false);
			}
		}
	}
}
