/*
 * Compares bell presses against an ordered sequence of button objects. A correct press advances
 * _sequenceId, and pressing the last one locks input and completes the level. A wrong press resets
 * progress to the first button and shakes the level for half a second.
 */
using DG.Tweening;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level074
{
	public class Level074Controller : MonoBehaviour
	{
		public GameObject[] sequence;
		public Transform levelTransform;
		private int _sequenceId;
		private bool locked;

		public void Enter(GameObject button)
		{
			if (!locked)
			{
				// Only the button at the current index counts, so pressing the previous button
				// again is treated as wrong.
				if (button.Equals(sequence[_sequenceId]))
				{
					_sequenceId++;

					if (_sequenceId >= sequence.Length)
					{
						enabled = false;
						locked = true;

						AudioManager.Instance.PlaySound("Success");
						AudioManager.Instance.PlaySound("OpenDoors");
						GameManager.Instance.CompleteLevel();
					}
				}
				else
				{
					AudioManager.Instance.PlaySound("Error");
					_sequenceId = 0;
					// Presses are ignored until the shake ends; locked, since the handle's punch
					// enables the controller again before then.
					enabled = false;
					locked = true;
					levelTransform.DOShakePosition(.5f, 0.1f, 10, 90f)
						.OnComplete(() =>
						{
							locked = false;
							enabled = true;
						});
				}
			}
		}
	}
}
