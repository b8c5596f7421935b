/*
 * Base for components that need the saga map data provider or event handler. Each one is found by
 * searching this GameObject and its parents. A lookup result is cached only when exactly one match
 * is found. Otherwise an error is logged and null is returned, and the search runs again on the
 * next access. For this reason, subclasses check each property for null before using it.
 */
namespace Selrolor.WelnoNex.SagaMap.UIMasters
{
    using UnityEngine;
    
    /// <summary>
    /// Basic class for not-MonoBehaviours, which require access to data provider.
    /// </summary>
    public class BaseMaster : MonoBehaviour
    {
        /// <summary>
        /// This stays null until a lookup finds exactly one provider. After that, it is returned
        /// without searching again.
        /// </summary>
        private ISagaMapDataProvider dataProvider;
        private ISagaMapEventHandler eventHandler;

        /// <summary>
        /// Saga map data provider, cached automatically.
        /// </summary>
        protected ISagaMapDataProvider DataProvider
        {
            get
            {
                if (dataProvider == null)
                {
                    // GetComponentsInParent includes components on this GameObject itself as well
                    // as those on its ancestors.
                    ISagaMapDataProvider[] potentialProviders = GetComponentsInParent<ISagaMapDataProvider>();

                    // Both zero and several matches leave the cache empty, so every later access
                    // repeats the parent search and logs the error again.
                    if (potentialProviders.Length == 1)
                    {
                        if (potentialProviders[0] != null)
                        {
                            dataProvider = potentialProviders[0];
                        }
                        else
                        {
                            Debug.LogError("BaseMaster: found data provider is null!");
                        }
                    }
                    else if (potentialProviders.Length == 0)
                    {
                        Debug.LogError("BaseMaster: saga map data provider not found!", this);
                    }
                    else
                    {
                        Debug.LogError("BaseMaster: more than one saga map data provider found!", this);
                    }
                }

                return dataProvider;
            }
        }

        /// <summary>
        /// Saga map event handler, cached automatically.
        /// </summary>
        protected ISagaMapEventHandler EventHandler
        {
            get
            {
                // This follows the same rules as DataProvider: the handler is cached only when
                // exactly one is found, and a failed lookup is retried on each access.
                if (eventHandler == null)
                {
                    ISagaMapEventHandler[] potentialHandlers = GetComponentsInParent<ISagaMapEventHandler>();

                    if (potentialHandlers.Length == 1)
                    {
                        if (potentialHandlers[0] != null)
                        {
                            eventHandler = potentialHandlers[0];
                        }
                        else
                        {
                            Debug.LogError("BaseMaster: found event handler is null!");
                        }
                    }
                    else if (potentialHandlers.Length == 0)
                    {
                        Debug.LogError("BaseMaster: saga map event handler not found!", this);
                    }
                    else
                    {
                        Debug.LogError("BaseMaster: more than one saga map data provider found!", this);
                    }
                }

                return eventHandler;
            }
        }
    }
}
