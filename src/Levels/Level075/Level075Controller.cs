/*
 * Manages a gear-placing puzzle. A dropped gear goes to the first free stick within range, and
 * Check starts the mechanism only when every stick holds a gear of its required size. Once
 * activated, the two gears turn in opposite directions at 50 degrees per second, and after three
 * seconds the level completes once.
 */
using DG.Tweening;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level075
{
	public class Level075Controller : MonoBehaviour
	{
		public Level075Stick[] sticks;
		public bool activated;
		public bool opened;
		[Space, Space]
		public Transform bottomGear;
		public Transform topGear;

		private float _gearsTimer;
		private AudioManager.SoundController gearsSound;

		private void Start()
		{
			gearsSound = AudioManager.Instance.PerformSoundController("Mechanism");

			gearsSound.SetPlayOnMove(true);
			gearsSound.SetVolume(1f);
			gearsSound.SetPitch(0.5f);
			gearsSound.Play();
		}

		public Level075Stick GetSuitableStick(Level075Gear gear)
		{
			for (int i = 0; i < sticks.Length; i++)
				if (Vector2.Distance(gear.transform.position, sticks[i].transform.position) <= sticks[i].radius &&
					sticks[i].Free())
				{
					return sticks[i];
				}

			return null;
		}
		public void Check()
		{
			for (int i = 0; i < sticks.Length; i++)
				if (!sticks[i].Valid())
					return;

			// Activating the sticks starts their correctly sized gears spinning and stops clicks
			// from taking gears back.
			for (int i = 0; i < sticks.Length; i++)
				sticks[i].activated = true;

			activated = true;
		}

		void FixedUpdate()
		{
			if (activated)
			{
				bottomGear.transform.localEulerAngles =
					new Vector3(0, 0, bottomGear.transform.localEulerAngles.z - 50 * Time.deltaTime);

				topGear.transform.localEulerAngles =
				new Vector3(0, 0, topGear.transform.localEulerAngles.z + 50 * Time.deltaTime);

				if (!opened)
				{
					gearsSound.SetMoveSpeed(10f);
					_gearsTimer += Time.deltaTime;

					// opened makes completion fire only once, while the gears keep turning
					// afterwards.
					if (_gearsTimer >= 3f)
					{
						opened = true;
						gearsSound.Stop();
						AudioManager.Instance.PlaySound("OpenDoors");
						GameManager.Instance.CompleteLevel();
					}
				}
			}
		}
	}
}
