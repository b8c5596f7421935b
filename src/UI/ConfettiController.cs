/*
 * Destroys its own object after the particle system's constant start lifetime, counted from Start.
 */
using UnityEngine;

namespace Selrolor.WelnoNex.UI
{
    [RequireComponent(typeof(ParticleSystem))]
    public class ConfettiController : MonoBehaviour
    {
        private void Start()
        {
            Destroy(gameObject, GetComponent<ParticleSystem>().main.startLifetime.constant);
        }
    }
}
