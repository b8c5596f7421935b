using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.SagaMap.UI
{
    /// <summary>
    /// Class for player marker.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class PlayerMarker : MonoBehaviour
    {
        /// <summary>
        /// Progress grows by deltaTime times 0.5, so the move from start to target always takes 2
        /// seconds whatever the distance.
        /// </summary>
        private const float TRANSITION_SPEED = 0.5f;
        [SerializeField] private Image uiUserpicImage;
        /// <summary>
        /// Progress starts at 0 and is never reset, so the marker animates once per instance;
        /// calling Setup again after it finishes does not move it.
        /// </summary>
        private float transitionProgress;
        private Transform initialPosTransform;
        private Transform targetPosTransform;

        /// <summary>
        /// Sets up moving player marker.
        /// </summary>
        public void Setup(Transform initialPosTransform, Transform targetPosTransform, Sprite userpicSprite)
        {
            // A null sprite keeps the image's current sprite and color.
            if (userpicSprite != null)
            {
                uiUserpicImage.sprite = userpicSprite;
                uiUserpicImage.color = Color.white;
            }

            this.initialPosTransform = initialPosTransform;
            this.targetPosTransform = targetPosTransform;
        }

        /// <summary>
        /// Awake is called when the script instance is being loaded.
        /// </summary>
        private void Awake()
        {
            // do nothing
        }

        /// <summary>
        /// Update is called every frame, if the MonoBehaviour is enabled.
        /// </summary>
        private void Update()
        {
            if (transitionProgress < 1f)
            {
                transitionProgress = Mathf.Clamp(transitionProgress + (Time.deltaTime * TRANSITION_SPEED), 0f, 1f);

                // The endpoints are re-read every frame, so the marker follows them if they move;
                // without both transforms the progress still runs out but the marker stays put.
                if (initialPosTransform && targetPosTransform)
                {
                    transform.position = Vector3.Lerp(initialPosTransform.position, targetPosTransform.position, transitionProgress);
                }
            }
        }
    }
}
