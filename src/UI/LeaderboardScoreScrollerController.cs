/*
 * Starts the dynamic scroller with a score provider, optionally from a given first index, and
 * records through Initialized that this has happened.
 */
using System.CodeDom.Compiler;
using Selrolor.UI;
using UnityEngine;

namespace Selrolor.WelnoNex.UI
{
    public class LeaderboardScoreScrollerController : MonoBehaviour
    {
        [SerializeField] DynamicScrollerController ElementScrollerList;

        public bool Initialized { get; private set; }

        public void Init(LeaderboardScoreServiceProvider serviceProvider, int first = 0)
        {
            ElementScrollerList.Init(serviceProvider, false, first);

            Initialized = true;
        }
    }
}
