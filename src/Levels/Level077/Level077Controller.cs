/*
 * Once every weight is at its required position, lowers all of the weights and completes the
 * level. The enabled check makes this happen only once.
 */
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level077
{
	public class Level077Controller : MonoBehaviour
	{
		public Level077Weigh[] cylinders;

		public void Check()
		{
			if (!enabled)
				return;
			for (int i = 0; i < cylinders.Length; i++)
				if (!cylinders[i].Valid())
					return;

			for (int i = 0; i < cylinders.Length; i++)
				cylinders[i].Deactivate();

			enabled = false;
			AudioManager.Instance.PlaySound("Success");
			AudioManager.Instance.PlaySound("OpenDoors");
			GameManager.Instance.CompleteLevel();
		}
	}
}
