using Selrolor.WelnoNex.BelviniaServices;
using UnityEngine;

namespace Selrolor.WelnoNex
{
    /// <summary>
    /// Holds the sign-in of the game's backend; the object also carries the authentication
    /// settings and the accelerated resource initializer that AuthenticationManager uses.
    /// </summary>
    public class BelviniaManager : MonoBehaviour
    {
        /// <summary>Log channel of the game's service calls.</summary>
        public const string LOG_CHANNEL = "welnonex-services";

        public AuthenticationManager authenticationManager;

        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }
    }
}
