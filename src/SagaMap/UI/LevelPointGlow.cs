/*
 * Fades the attached Image's white color in and out every frame, between fully transparent and 0.7
 * opacity.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.SagaMap.UI
{
    public class LevelPointGlow : MonoBehaviour
    {
		private const float BLINKING_SPEED = 0.6f;

		private const float MAX_ALPHA = 0.7f;

		private Image image;

		private float timer = 0f;

        void Awake()
        {
            this.image = GetComponent<Image>();
        }

        void Update()
        {
			this.timer += BLINKING_SPEED * Time.deltaTime;
			var angle = this.timer * Mathf.PI;
			// |sin| repeats every time timer gains 1, about every 1.67 seconds; at 0.83 seconds,
			// timer 0.5 gives alpha 1, shown as 0.7.
			var alpha = Mathf.Abs(Mathf.Sin(angle));

			if (this.image) {
				this.image.color = new Color(1.0f, 1.0f, 1.0f, alpha * MAX_ALPHA);
			}
        }
    }
}
