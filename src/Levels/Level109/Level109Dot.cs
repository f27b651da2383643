/*
 * A dot hit-tested by its world distance from a point, with a default radius of 0.5.
 */
using UnityEngine;
using Game.Behaviours;

namespace Game.Levels.Level109 {

public class Level109Dot: CacheBehaviour
{
	public bool OverlapsPoint(Vector2 point, float distance = 0.5f)
	{
		return Vector2.Distance(_transform.position, point) <= distance;
	}
}

}
