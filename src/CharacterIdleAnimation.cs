/*
 * Plays the menu idle state from a random normalised start time when the object starts.
 */
using UnityEngine;

namespace Selrolor.WelnoNex
{
	public class CharacterIdleAnimation : MonoBehaviour 
	{
		[SerializeField]
		private Animator animator;

		private void Start()
		{
			if(animator)
				animator.Play ("menu_idle", -1 , Random.value);
		}
	}
}
