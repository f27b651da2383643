/*
 * Stores a gear's size, which sticks compare against, and the source the gear returns to.
 */
using UnityEngine;

namespace Game.Levels.Level075
{
	public class Level075Gear : MonoBehaviour
	{
		public Size size;

		public Level075GearSource source;

		public enum Size
		{
			Small,
			Medium,
			Big
		}
	}
}
