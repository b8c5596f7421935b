/*
 * A Text component that adds no behavior beyond its base.
 */
using UnityEngine.UI;

namespace Selrolor.WelnoNex.UI
{
    public class Touchable : Text
    {
        protected override void Awake()
        {
            base.Awake();
        }
    }
}
