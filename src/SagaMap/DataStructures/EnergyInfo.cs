/*
 * Fixed tuning values for saga map energy: the cap, the refill amount and interval, the
 * infinite-energy duration and store id, and the heart display.
 */
namespace Selrolor.WelnoNex.SagaMap.DataStructures
{
    public class EnergyInfo
    {
        public const int MAX_ENERGY = 20;
        public const int REFILL = 4;
        /// <summary>
        /// UpdateHearts grants a refill only when strictly more than this many minutes have passed.
        /// </summary>
        public const int REFILL_MINUTES = 15;
        public const int INFINITE_ENERGY_HOURS = 24;
        public const string INFINITE_ENERGY_IAP = "saga_infinite_energy";
        /// <summary>
        /// Five hearts of four pieces each make 20, the same as MAX_ENERGY.
        /// </summary>
        public const int HEART_NUMBER = 5;
        public const int HEART_PIECES = 4;
        public const int ENERGY_REFILL_HC_PRICE = 10;
    }
}
