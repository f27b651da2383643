/*
 * A peg that holds at most one gear. PlaceGear snaps a gear to the peg's center. After activation,
 * a gear of the required size spins at rotationSpeed degrees per second; before activation, a
 * click sends the gear back to its source.
 */
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level075
{
	public class Level075Stick : MonoBehaviour, IPointerClickHandler
	{
		public Level075Gear.Size requiredSize;
		public float radius;
		public float rotationSpeed;

		public bool activated;

		private Level075Gear _gear;

		private void Awake()
		{
			// The inspector value is overwritten by the collider's radius, and GetSuitableStick
			// compares that radius with world distances.
			radius = GetComponent<CircleCollider2D>().radius;
		}

		public bool Free()
		{
			return _gear == null;
		}
		public bool Valid()
		{
			return _gear != null && _gear.size == requiredSize;
		}

		public void PlaceGear(Level075Gear gear)
		{
			_gear = gear;
			_gear.transform.position = transform.position;
		}

		private void FixedUpdate()
		{
			if (_gear != null && activated && _gear.size == requiredSize)
				_gear.transform.localEulerAngles = 
					new Vector3(0, 0, _gear.transform.localEulerAngles.z + rotationSpeed * Time.deltaTime);
		}

		void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
		{
			if (_gear != null && !activated)
			{
				AudioManager.Instance.PlaySound("Wind");
				
				_gear.source.PushGear(_gear, false);
				_gear = null;
			}
		}
	}
}
