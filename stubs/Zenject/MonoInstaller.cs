// Stand-in for Zenject's MonoInstaller: each installer is its own context; on Start it installs its bindings and injects the components below it.
using UnityEngine;

namespace Zenject
{
    public abstract class MonoInstaller : MonoBehaviour
    {
        private DiContainer container;
        private bool installed;

        public DiContainer Container
        {
            get
            {
                if (container == null)
                {
                    container = new DiContainer();
                }
                return container;
            }
        }

        public virtual void InstallBindings()
        {
        }

        public DiContainer Install()
        {
            if (!installed)
            {
                installed = true;
                InstallBindings();
                foreach (MonoBehaviour behaviour in GetComponentsInChildren<MonoBehaviour>(true))
                {
                    if (!(behaviour is MonoInstaller))
                    {
                        Container.Inject(behaviour);
                    }
                }
            }
            return Container;
        }

        /// <summary>
        /// Installing from Start is particular to this stub; in Zenject, a SceneContext or
        /// GameObjectContext runs the installers.
        /// </summary>
        protected virtual void Start()
        {
            Install();
        }
    }

    public abstract class MonoInstaller<TDerived> : MonoInstaller
    {
    }
}
