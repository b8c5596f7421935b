/*
 * Main-menu group slider that, when sliding out, sweeps each smoke particle system 450 units along
 * its local X axis. The sweeps start 0.1 s apart, and the callback runs when the last sweep ends.
 */
using System;
using System.CodeDom.Compiler;
using DG.Tweening;
using UnityEngine;

namespace Selrolor.WelnoNex.UI
{
    public class MainMenuGroupSlider : GroupSlider
    {
        [SerializeField] private ParticleSystem[] smokeParticles;

        public override void SlideOut(Action callback = null)
        {
            // With no particles it uses the base slide-out and passes the callback on.
            if (smokeParticles.Length == 0)
            {
                base.SlideOut(callback);
                return;
            }
            
            for (int i = 0; i < smokeParticles.Length; i++)
            {
                var smokeParticle = smokeParticles[i];
                // With 3 systems the delays are 0, 0.1 and 0.2 s, so the callback fires about 0.8
                // s after the call.
                var tweener = smokeParticle.transform.DOLocalMoveX(450f, 0.6f)
                    .SetDelay(i * 0.1f)
                    .OnStart(() =>
                    {
                        smokeParticle.gameObject.SetActive(true);
                        smokeParticle.Play();
                    });

                if (i == smokeParticles.Length - 1)
                {
                    tweener.OnComplete(() =>
                    {
                        if (callback != null) callback.Invoke();
                    });
                }
            }
            
            // The base slide-out starts at the same time without the callback, which belongs to
            // the last smoke tween.
            base.SlideOut();
        }
    }
}
