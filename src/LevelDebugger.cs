/*
 * Switches its own GameObject off on Awake, keeping it inactive during play.
 */
using UnityEngine;

namespace Game
{
	public class LevelDebugger : MonoBehaviour
	{
		void Awake()
		{
			gameObject.SetActive(false);
		}
	}
}
