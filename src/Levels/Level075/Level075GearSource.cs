/*
 * Keeps a pool of fifteen hidden gears that the player drags out one at a time. A press pops a
 * gear, shows it beside the source and makes it the drag target. On release the gear goes to a
 * suitable stick and the controller checks the board; otherwise it flies back and is hidden and
 * pushed again.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Levels.Level075
{
	public class Level075GearSource : DragBehaviour
	{
		public GameObject gearPrefab;
		public Level075Controller controller;

		private Stack<Level075Gear> gears;
		private Level075Gear _selectedGear;

		public override void Awake()
		{
			base.Awake();

			gears = new Stack<Level075Gear>();

			// Each gear is created under the source's parent and starts hidden in the stack.
			for (int i = 0; i < 15; i++)
			{
				var gearObject = Instantiate(gearPrefab, transform.parent);
				PushGear(gearObject.GetComponent<Level075Gear>(), true);
			}
		}

		public void PushGear(Level075Gear gear, bool fast)
		{
			if (fast)
			{
				gear.source = this;
				gear.gameObject.SetActive(false);

				gears.Push(gear);
				return;
			}

			// The gear rejoins the stack only after its 0.2 s flight back, so it cannot be popped
			// while it is still moving.
			gear.transform.DOMove(_transform.position, 0.2f)
				.OnComplete(() =>
				{
					gear.gameObject.SetActive(false);

					gears.Push(gear);
				});

		}

		public override void OnPointerDownEvent()
		{
			_selectedGear = gears.Pop();
			_selectedGear.gameObject.SetActive(true);
			// Offset by one unit up and one unit along -z from the source.
			_selectedGear.transform.position = _transform.position + Vector3.back + Vector3.up;

			dragTarget = _selectedGear.transform;

			AudioManager.Instance.PlaySound("Pick");
		}

		public override void OnPointerUpEvent()
		{
			// Uses the position where the gear was released.
			Level075Stick stick = controller.GetSuitableStick(_selectedGear);

			if (stick != null)
			{
				AudioManager.Instance.PlaySound("Place");
				
				stick.PlaceGear(_selectedGear);

				controller.Check();
			}
			else
			{
				AudioManager.Instance.PlaySound("Wind");
				
				PushGear(_selectedGear, false);
			}

			_selectedGear = null;
		}
	}
}
