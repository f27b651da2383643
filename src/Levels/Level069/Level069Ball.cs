/*
 * Tags a ball with an id that a cell compares against its required id.
 */
using UnityEngine;

namespace Game.Levels.Level069
{
	public class Level069Ball : MonoBehaviour
	{
		public int id;
	}
}
