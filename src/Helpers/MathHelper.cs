/*
 * Maps an angle in degrees to one of four swipe directions, using 90-degree sectors centred on 90,
 * 180, 270 and 0/360.
 */
using UnityEngine;

namespace Game.Helpers
{
	public class MathHelper
    {
        public enum SwipeDirection
        {
            LEFT,
			RIGHT,
			UP,
			DOWN
        }
        public static SwipeDirection AngleToDirection(float angle) // 0 <= angle <= 360
        {
            // The checks run in order, so a shared boundary goes to the earlier branch: 135 gives
            // DOWN, 225 gives RIGHT and 315 gives UP. Values such as 10, 350, or anything outside
            // 0–360 give LEFT.
            if(angle >= 45f && angle <= 135f)
            {
                return SwipeDirection.DOWN;
            }
            else if(angle >= 135f && angle <= 225f)
            {
                return SwipeDirection.RIGHT;
            }
            else if(angle >= 225f && angle <= 315f)
            {
                return SwipeDirection.UP;
            }
            else
            {
                return SwipeDirection.LEFT;
            }
        }
    }
}
