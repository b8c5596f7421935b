/*
 * Friends score list scroller whose Init marks it Initialized and activates its GameObject;
 * Initialized is never reset in this class.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Selrolor.Belvinia.Entities;
using Selrolor.Belvinia.Services;
using Selrolor.WelnoNex.BelviniaServices;

namespace Selrolor.WelnoNex.UI
{
	public class LeaderboardFriendsScrollerController : MonoBehaviour
	{
		public bool Initialized { get; private set; }

		public Transform Content;

		[SerializeField]
		private Transform scoreItemPrefab;

		private void Awake()
		{
			
		}

		public void Init(IList<Score> scores, LeaderboardScoreItem playerScore)
		{
			Initialized = true;
			gameObject.SetActive(true);
		}
	}
}
