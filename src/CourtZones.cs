/*
 * Holds the fixed court geometry for one side of a match: serving and receiving spots, target
 * ranges for serves and each kind of return, movement bounds and auto-return target segments. The
 * constructor lays everything out for player A, whose half has negative z, and mirrors it through
 * the origin for the other player. Callers therefore read every value through getters in their own
 * side's coordinates. GetServingTargetPos and GetReturnTargetPos turn input and power into an aim
 * point inside those ranges, and IsInCourt is a static bounds test.
 */
using UnityEngine;

namespace Selrolor.WelnoNex
{
    public class CourtZones
    {
        private Vector3 rightServingPos;
        private Vector3 leftServingPos;
        private Vector3 rightReceivingPos;
        private Vector3 leftReceivingPos;

        private Vector3 rightServeTargetMin;
        private Vector3 rightServeTargetMax;
        private Vector3 leftServeTargetMin;
        private Vector3 leftServeTargetMax;

        private Vector3 regularReturnTargetMin;
        private Vector3 regularReturnTargetMax;

        private Vector3 smashTargetMin;
        private Vector3 smashTargetMax;

        private Vector3 lobReturnTargetMin;
        private Vector3 lobReturnTargetMax;

        private Vector3 dropReturnTargetMin;
        private Vector3 dropReturnTargetMax;

        private Vector3 defaultPos;
        private float leftSideX;
        private float backLineZ;

        private Vector3 leftAutoReturnTargetFrom;
        private Vector3 leftAutoReturnTargetTo;
        private Vector3 rightAutoReturnTargetFrom;
        private Vector3 rightAutoReturnTargetTo;
        private Vector3 centerAutoReturnTargetFrom;
        private Vector3 centerAutoReturnTargetTo;

        private float movementZoneX1;
        private float movementZoneX2;
        private float movementZoneZ1;
        private float movementZoneZ2;

        /// <summary>
        /// IsInCourt treats these as half-extents from the origin, so the court spans x in [-4.11,
        /// 4.11] and z in [-11.89, 11.89].
        /// </summary>
        public const float COURT_WIDTH = 4.11f;
        public const float COURT_LENGTH = 11.89f;

        public CourtZones(bool isPlayerA)
        {
            rightReceivingPos.Set(2f, 0f, -12.5f); 
            leftReceivingPos.Set(-2f, 0f, -12.5f);

            rightServingPos.Set(0.5f, 0f, -12.5f); 
            leftServingPos.Set(-0.5f, 0f, -12.5f); 

            rightServeTargetMin.Set(-4f, 0f, 3f);
            rightServeTargetMax.Set(0, 0f, 6.4f);

            leftServeTargetMin.Set(0, 0f, 3f);
            leftServeTargetMax.Set(4f, 0f, 6.4f);

            dropReturnTargetMin.Set(-COURT_WIDTH - 0.005f, 0f, 1.5f);
            dropReturnTargetMax.Set(COURT_WIDTH + 0.005f, 0f, 5f);
            regularReturnTargetMin.Set(-COURT_WIDTH - 0.005f, 0f, 6f);
            regularReturnTargetMax.Set(COURT_WIDTH + 0.005f, 0f, 11.8f);
            smashTargetMin.Set(-COURT_WIDTH - 0.005f, 0f, 6f);
            smashTargetMax.Set(COURT_WIDTH + 0.005f, 0f, 11.8f);
            lobReturnTargetMin.Set(-COURT_WIDTH - 0.005f, 0f, 7.89f);
            lobReturnTargetMax.Set(COURT_WIDTH + 0.005f, 0f, COURT_LENGTH);

            defaultPos.Set(0f, 0f, -13f);
            leftSideX = -COURT_WIDTH;
            backLineZ = COURT_LENGTH;

            movementZoneX1 = -8f;
            movementZoneX2 = 8f;
            movementZoneZ1 = -17.5f;
            movementZoneZ2 = -0.5f;

            leftAutoReturnTargetFrom.Set(-3.5f, 0f, 12f);
            leftAutoReturnTargetTo.Set(-2.5f, 0f, 12f);
            rightAutoReturnTargetFrom.Set(2.5f, 0f, 12f);
            rightAutoReturnTargetTo.Set(3.5f, 0f, 12f);
            centerAutoReturnTargetFrom.Set(-0.5f, 0f, 12f);
            centerAutoReturnTargetTo.Set(0.5f, 0f, 12f);

            // Multiplying a Vector3 by -1 negates x and z together, a half turn about the origin,
            // so player B's right serving spot (0.5, 0, -12.5) becomes (-0.5, 0, 12.5). The raw
            // movement bounds swap order here (X1 becomes 8, X2 becomes -8), which is why the
            // MovementZone getters use Min and Max.
            if (!isPlayerA)
            {
                rightServingPos *= -1f;
                leftServingPos *= -1f;
                rightReceivingPos *= -1f;
                leftReceivingPos *= -1f;

                rightServeTargetMin *= -1f;
                rightServeTargetMax *= -1f;
                leftServeTargetMin *= -1f;
                leftServeTargetMax *= -1f;

                dropReturnTargetMin *= -1f;
                dropReturnTargetMax *= -1f;
                regularReturnTargetMin *= -1f;
                regularReturnTargetMax *= -1f;
                smashTargetMin *= -1f;
                smashTargetMax *= -1f;
                lobReturnTargetMin *= -1f;
                lobReturnTargetMax *= -1f;

                defaultPos *= -1f;
                leftSideX *= -1f;
                backLineZ *= -1f;

                movementZoneX1 *= -1f;
                movementZoneX2 *= -1f;
                movementZoneZ1 *= -1f;
                movementZoneZ2 *= -1f;

                leftAutoReturnTargetFrom *= -1f;
                leftAutoReturnTargetTo *= -1f;
                rightAutoReturnTargetFrom *= -1f;
                rightAutoReturnTargetTo *= -1f;
                centerAutoReturnTargetFrom *= -1f;
                centerAutoReturnTargetTo *= -1f;
            }
        }

        public Vector3 RightServingPos
        {
            get
            {
                return rightServingPos;
            }
        }

        public Vector3 LeftServingPos
        {
            get
            {
                return leftServingPos;
            }
        }

        public Vector3 RightReceivingPos
        {
            get
            {
                return rightReceivingPos;
            }
        }

        public Vector3 LeftReceivingPos
        {
            get
            {
                return leftReceivingPos;
            }
        }

        public Vector3 RegularReturnTargetMin { get { return regularReturnTargetMin; } }
        public Vector3 RegularReturnTargetMax { get { return regularReturnTargetMax; } }

        public Vector3 SmashTargetMin { get { return smashTargetMin; } }
        public Vector3 SmashTargetMax { get { return smashTargetMax; } }

        public Vector3 LobReturnTargetMin { get { return lobReturnTargetMin; } }
        public Vector3 LobReturnTargetMax { get { return lobReturnTargetMax; } }

        public Vector3 DropReturnTargetMin { get { return dropReturnTargetMin; } }
        public Vector3 DropReturnTargetMax { get { return dropReturnTargetMax; } }

        public Vector3 DefaultPos { get { return defaultPos; } }
        public float LeftSideX { get { return leftSideX; } }

        /// <summary>
        /// Derived rather than stored, so it stays opposite leftSideX after mirroring: 4.11 for
        /// player A, -4.11 for player B.
        /// </summary>
        public float RightSideX { get { return -leftSideX; } }

        public float BackLineZ { get { return backLineZ; } }

        /// <summary>
        /// Takes the smaller raw bound because mirroring reverses their order; for player B the z
        /// range becomes 0.5 to 17.5.
        /// </summary>
        public float MovementZoneMinX { get { return Mathf.Min(movementZoneX1, movementZoneX2); } }

        public float MovementZoneMaxX { get { return Mathf.Max(movementZoneX1, movementZoneX2); } }

        public float MovementZoneMinZ { get { return Mathf.Min(movementZoneZ1, movementZoneZ2); } }

        public float MovementZoneMaxZ { get { return Mathf.Max(movementZoneZ1, movementZoneZ2); } }

        public Vector3 LeftAutoReturnTargetFrom { get { return leftAutoReturnTargetFrom; } }

        public Vector3 LeftAutoReturnTargetTo { get { return leftAutoReturnTargetTo; } }

        public Vector3 RightAutoReturnTargetFrom { get { return rightAutoReturnTargetFrom; } }

        public Vector3 RightAutoReturnTargetTo { get { return rightAutoReturnTargetTo; } }

        public Vector3 CenterAutoReturnTargetFrom { get { return centerAutoReturnTargetFrom; } }

        public Vector3 CenterAutoReturnTargetTo { get { return centerAutoReturnTargetTo; } }

        /// <summary>
        /// Mathf.Lerp clamps its t to [0, 1], so joystick and power values outside that range pin
        /// to the range edges. Example, player A serving from the right with joystickValueX 0.5 and
        /// power 0.5: x = Lerp(-4, 0, 0.5) = -2, z = Lerp(3, 6.4, 0.5) = 4.7, y stays 0.
        /// </summary>
        public Vector3 GetServingTargetPos(float joystickValueX, float power, bool isRightServingPosition)
        {
            Vector3 ret = Vector3.zero;

            ret.x = Mathf.Lerp(isRightServingPosition ? rightServeTargetMin.x : leftServeTargetMin.x,
                               isRightServingPosition ? rightServeTargetMax.x : leftServeTargetMax.x,
                               joystickValueX);

            ret.z = Mathf.Lerp(isRightServingPosition ? rightServeTargetMin.z : leftServeTargetMin.z,
                               isRightServingPosition ? rightServeTargetMax.z : leftServeTargetMax.z,
                               power);

            return ret;
        }

        /// <summary>
        /// Chooses a target depth from hit type and power, then walks from characterPos along
        /// direction in 0.1 steps until the next step would reach or pass that depth, returning the
        /// last point before it. Only the z of the target ranges is read. Example: characterPos z =
        /// -10, direction (0, 0, 1), Regular hit at power 0 gives depth 6, so the walk stops at the
        /// point lying within 0.1 below z 6.
        /// </summary>
        public Vector3 GetReturnTargetPos(Vector3 characterPos, Vector3 direction, float power, BallHitType hitType)
        {            
            float hitPositionZ = 0;         
            
            if ((hitType == BallHitType.Regular) || (hitType == BallHitType.Stand) || (hitType == BallHitType.Volley) )
            {
                hitPositionZ = Mathf.Lerp(RegularReturnTargetMin.z, RegularReturnTargetMax.z, power);
            }
            else if(hitType == BallHitType.Smash)
            {
                hitPositionZ = Mathf.Lerp(SmashTargetMin.z, SmashTargetMax.z, power);
            }
            else if(hitType == BallHitType.Lob)
            {
                hitPositionZ = Mathf.Lerp(LobReturnTargetMin.z, LobReturnTargetMax.z, power);
            }
            else if(hitType == BallHitType.Drop)
            {
                // Min and Max are swapped, so more power makes a drop shot shorter: for player A,
                // power 0 gives z 5 and power 1 gives 1.5.
                hitPositionZ = Mathf.Lerp(DropReturnTargetMax.z, DropReturnTargetMin.z, power);
            }
            else
            {
                // Any other hit type leaves the target depth at 0, and the walk still runs toward
                // z 0.
                Debug.LogError("Unexpected hit type: " + hitType.ToString());
            }

            Vector3 step = direction.normalized * 0.1f;
            // The z step always points toward the target depth, whatever the sign of direction.z,
            // while x and y keep the direction's own components. When the depth equals the start
            // z, the first check returns characterPos at once.
            step.z = Mathf.Abs(step.z) * (hitPositionZ > characterPos.z ? 1 : -1);

            Vector3 currentTargetPos = characterPos;

            // Returned only when step.z is 0, meaning direction has no z component, since that
            // skips the loop.
            Vector3 retVal = characterPos + direction*10;
            while(step.z != 0f)
            {
                float nextVal = currentTargetPos.z + step.z;

                float diff = hitPositionZ - currentTargetPos.z;
                float diff2 = hitPositionZ - nextVal;

                // The product is negative or zero exactly when the next step would cross or land
                // on the target depth, so the result falls short of it by less than one step.
                if (diff * diff2 < 0 || diff*diff2 == 0)
                {
                    retVal = currentTargetPos;
                    break;
                }

                currentTargetPos += step;
            }

            return retVal;
        }

        /// <summary>
        /// Works for either side because the court is symmetric about the origin. Edges count as
        /// inside and y is ignored; for example, (4.11, 5, -11.89) is in court.
        /// </summary>
        public static bool IsInCourt(Vector3 pos)
        {
            if (Mathf.Abs(pos.x) > COURT_WIDTH)
                return false;

            if (Mathf.Abs(pos.z) > COURT_LENGTH)
                return false;

            return true;
        }
    }
}
