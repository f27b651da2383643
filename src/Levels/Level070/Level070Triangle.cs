/*
 * Moves a light around the three corners of a triangle in an endless linear loop that takes time
 * seconds per lap. It starts at the last corner so the path closes.
 */
using DG.Tweening;
using UnityEngine;

namespace Game.Levels.Level070
{
	public class Level070Triangle : MonoBehaviour
	{
		public float radius;
		public float time;
		public Transform lightTransform;

		void Start()
		{
			// For radius 1, x = 1 * 0.5 * 2 = 1 and y = sin 60° ≈ 0.866, which gives the corners
			// (0,1), (1,-0.866) and (-1,-0.866).
			float x = radius * Mathf.Cos(Mathf.PI / 3) * 2;
			float y = radius * Mathf.Sin(Mathf.PI / 3);
			var path = new Vector3[3];
			path[0].Set(0, radius, 0f);
			path[1].Set(x, -y, 0f);
			path[2].Set(-x, -y, 0f);

			lightTransform.localPosition = path[2];
			lightTransform.DOLocalPath(path, time, PathType.Linear, PathMode.Full3D, 10)
				.SetLoops(-1)
				.SetEase(Ease.Linear);
		}
	}
}
