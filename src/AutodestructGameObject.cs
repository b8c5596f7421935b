/*
 * Destroys its own game object a configured number of seconds after Start; a value of zero or less
 * leaves the object alive.
 */
using System;
using UnityEngine;

namespace Selrolor.WelnoNex
{
	public class AutodestructGameObject : MonoBehaviour
	{
	    [SerializeField] private float secondsToAutodestruct;

        ////////////////////////////////////////////////////////////////
        // Monobehaviour functions

        private void Start()
		{
            if (secondsToAutodestruct > 0)
            {
                UnityEngine.Object.Destroy(gameObject, secondsToAutodestruct);
            }
        }

        /// <summary>
        /// Runs in the editor when the field changes; a negative value is only reported, and Start
        /// then skips destruction.
        /// </summary>
        private void OnValidate()
        {
            if (secondsToAutodestruct < 0)
            {
                Debug.LogError("SecondsToAutodestruct cannot be negative");
            }
        }
	}
}
