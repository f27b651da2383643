/*
 * Holds a piece's type, which cells match against requiredType, and the animator that receives the
 * Select and Deselect triggers.
 */
using UnityEngine;

namespace Game.Levels.Level076
{
	public class Level076Item : MonoBehaviour
	{
		public enum Type
		{
			None,
			Black,
			Red
		}

		public Type type;

		public Animator animator;
	}
}
