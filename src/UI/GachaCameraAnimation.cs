/*
 * Drives the gacha reveal effects. StartParticles plays the star and glow particle systems and
 * turns their emission on, while StopParticles only turns emission off, so live particles finish.
 * StartShowingCards hands off to the scene controller.
 */
using UnityEngine;

namespace Selrolor.WelnoNex.UI
{
    public class GachaCameraAnimation : MonoBehaviour
	{
		[SerializeField]
		private ParticleSystem starParticles;
		[SerializeField]
		private ParticleSystem glowParticles;
		[SerializeField]
		private GachaBagSceneController gachaSceneController;
		
		private void Awake()
		{
		}
		
		public void StartParticles()
		{
			starParticles.Play();
			glowParticles.Play();
			SetParticlesEmission(true);
		}
		
		public void StopParticles()
		{
			SetParticlesEmission(false);
		}
		
		private void SetParticlesEmission(bool state)
		{
			var star = starParticles.emission;
			var glow = glowParticles.emission;
			
			star.enabled = state;
			glow.enabled = state;
		}
		
		public void StartShowingCards()
		{
			gachaSceneController.StartShowingCards();
		}
	}
}
