/*
 * Maps the joystick's unclamped z value to a return hit type: a magnitude under 1.3 is Regular, a
 * larger positive value is Lob, and a larger negative value is Drop. For example, z 1.5 gives Lob
 * and z exactly -1.3 gives Drop.
 */
using UnityEngine;

namespace Selrolor.WelnoNex
{
    class BallHitTypeDetector
    {
        public static readonly float REGULAR_ZONE_RELATIVE_VERTICAL_SIZE = 1.3f;

        public BallHitTypeDetector() {}

        public static BallHitType DetectTypeOfReturnHit (Vector3 joystickUnclampedValue)
        {
            if (Mathf.Abs (joystickUnclampedValue.z) < REGULAR_ZONE_RELATIVE_VERTICAL_SIZE)
            {
                return BallHitType.Regular;
            }
            else if (joystickUnclampedValue.z > 0.0f)
            {
                return BallHitType.Lob;
            }
            else
            {
                return BallHitType.Drop;
            }
        }
    }
}
