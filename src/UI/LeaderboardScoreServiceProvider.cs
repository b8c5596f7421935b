/*
 * Supplies leaderboard scores to a scrolling list on request. Init sets which leaderboard to read
 * and whether to limit it to friends. Each GetSomeElements call starts a coroutine that fetches
 * count scores starting at first. The results come back as LeaderboardScoreData items numbered
 * from first.
 */
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using Selrolor.Belvinia.Entities;
using Selrolor.WelnoNex.BelviniaServices;
using Selrolor.UI;
using UnityEngine;

namespace Selrolor.WelnoNex.UI
{
    public class LeaderboardScoreServiceProvider : MonoBehaviour, IServiceListDataProvider
    {
        private string leaderboardId;
        private bool friends;

        public void Init(string leaderboardId, bool friends = false)
        {
            this.leaderboardId = leaderboardId;
            this.friends = friends;
        }

        public void GetSomeElements(int count, int first, OnReceivedListCallback listResultCallback)
        {
            StartCoroutine(GetSomeScores(count, first, listResultCallback));
        }

        private IEnumerator GetSomeScores(int count, int first, OnReceivedListCallback listResultCallback)
        {
            var scoresFlow = new LeaderboardManager.GetScoresFlow();
            yield return scoresFlow.GetScores(leaderboardId, friends, (uint) count, (uint) first);

            // On error the callback is never invoked, so the list gets no data for that request.
            if (scoresFlow.Error == null)
            {
                var scoreDataList = new List<IGetNumber>();

                for (int i = 0; i < scoresFlow.Scores.Count; i++)
                {
                    // Numbers continue across pages: with first = 20, the third score gets number
                    // 22.
                    scoreDataList.Add(new LeaderboardScoreData(scoresFlow.Scores[i], first + i));
                }

                listResultCallback(scoreDataList);
            }
        }
        
        public void GetElementCount(System.Action<int> onElementCountReceived)
        {
            onElementCountReceived(0);
        }
    }
}
