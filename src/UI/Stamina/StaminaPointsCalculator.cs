namespace Selrolor.WelnoNex.UI.Stamina
{
    /// <summary>
    /// Stamina points a return hit costs. A character has 100 points for the whole match, so a
    /// regular hit at full power costs 1 point and a smash twice that.
    /// </summary>
    public static class StaminaPointsCalculator
    {
        private const float REGULAR_HIT_PRICE = 1f;
        private const float LOB_DROP_HIT_PRICE = 1.5f;
        private const float SMASH_HIT_PRICE = 2f;

        public static float GetHitPrice(BallHitType hitType, float hitPower)
        {
            float price = REGULAR_HIT_PRICE;
            switch (hitType)
            {
                case BallHitType.Smash:
                    price = SMASH_HIT_PRICE;
                    break;
                case BallHitType.Lob:
                case BallHitType.Drop:
                    price = LOB_DROP_HIT_PRICE;
                    break;
            }
            return price * UnityEngine.Mathf.Clamp01(hitPower);
        }
    }
}
