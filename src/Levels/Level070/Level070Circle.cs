/*
 * Turns the object about z by speed degrees per second, applied on each physics step.
 */
using Game.Behaviours;
using UnityEngine;

namespace Game.Levels.Level070
{
	public class Level070Circle : CacheBehaviour
	{
		public float speed;

		void FixedUpdate()
		{
			_transform.localRotation = Quaternion.Euler(0, 0, _transform.eulerAngles.z + (speed * Time.deltaTime));
		}
	}
}
