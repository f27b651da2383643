/*
 * Moves a light around a square whose corners are at plus or minus radius, in an endless linear
 * loop that takes time seconds per lap.
 */
using DG.Tweening;
using UnityEngine;

namespace Game.Levels.Level070
{
	public class Level070Box : MonoBehaviour
	{
		public float radius;
		public float time;
		public Transform lightTransform;

		void Start()
		{
			var path = new Vector3[4];
			path[0].Set(-radius, radius, 0f);
			path[1].Set(radius, radius, 0f);
			path[2].Set(radius, -radius, 0f);
			path[3].Set(-radius, -radius, 0f);

			// Starting at the last corner means the path ends where it began, so each loop closes
			// the square.
			lightTransform.localPosition = path[3];
			lightTransform.DOLocalPath(path, time, PathType.Linear, PathMode.Full3D, 10)
				.SetLoops(-1)
				.SetEase(Ease.Linear);
		}
	}
}
