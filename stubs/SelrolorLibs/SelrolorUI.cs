// Stand-in for the maker's UI library (Selrolor.UI): a paged list scroller fed by a data provider, and a popup.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.UI
{
    public interface IGetNumber
    {
        int GetNumber();
    }

    public delegate void OnReceivedListCallback(List<IGetNumber> elements);

    public interface IServiceListDataProvider
    {
        void GetSomeElements(int count, int first, OnReceivedListCallback listResultCallback);
        void GetElementCount(Action<int> onElementCountReceived);
    }

    public abstract class BScrollElementView : MonoBehaviour
    {
        public abstract void SetData(IGetNumber data);
    }

    // Asks its provider for one page at a time and shows each element in a copy of the element view; the next page is asked for when the list is scrolled to its end.
    public class DynamicScrollerController : MonoBehaviour
    {
        public const int PageSize = 20;

        [SerializeField] private BScrollElementView elementPrefab;
        [SerializeField] private Transform content;
        [SerializeField] private ScrollRect scrollRect;

        private readonly List<BScrollElementView> views = new List<BScrollElementView>();
        private IServiceListDataProvider provider;
        private int next;
        private int limit;
        private bool loading;
        private bool exhausted;

        public List<IGetNumber> Elements { get; } = new List<IGetNumber>();

        public void Init(IServiceListDataProvider provider, bool useElementCount, int first = 0)
        {
            foreach (BScrollElementView view in views)
            {
                if (view != null)
                {
                    Destroy(view.gameObject);
                }
            }
            views.Clear();
            Elements.Clear();
            this.provider = provider;
            next = first;
            limit = int.MaxValue;
            exhausted = false;
            loading = false;
            if (useElementCount)
            {
                provider.GetElementCount(count =>
                {
                    limit = count;
                    LoadMore();
                });
            }
            else
            {
                LoadMore();
            }
        }

        public void LoadMore()
        {
            if (provider == null || loading || exhausted)
            {
                return;
            }
            int count = Math.Min(PageSize, limit - next);
            if (count <= 0)
            {
                exhausted = true;
                return;
            }
            loading = true;
            provider.GetSomeElements(count, next, OnReceived);
        }

        private void OnReceived(List<IGetNumber> elements)
        {
            loading = false;
            next += elements.Count;
            exhausted = elements.Count < PageSize;
            foreach (IGetNumber element in elements)
            {
                Elements.Add(element);
                if (elementPrefab != null)
                {
                    BScrollElementView view = Instantiate(elementPrefab, content != null ? content : transform);
                    view.gameObject.SetActive(true);
                    view.SetData(element);
                    views.Add(view);
                }
            }
        }

        private void Update()
        {
            if (scrollRect != null && scrollRect.verticalNormalizedPosition <= 0f)
            {
                LoadMore();
            }
        }
    }

    public interface IPopup
    {
        void Show();
        void Hide();
    }

    public class PopupFadingAnimation : MonoBehaviour, IPopup
    {
        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
