/*
 * Runs a rotation puzzle in which circles are gathered into groups. One group is selected and
 * highlighted, and the rotate button turns each circle in that group by its own number of
 * 45-degree steps. Each circle stores its rotation as an index from 0 to 7, and the puzzle is
 * solved when every index is 0. Start scrambles the board with instant calls. The animated calls
 * disable the component until their button tweens end, so enabled also acts as the input lock.
 */
using DG.Tweening;
using Game.Managers;
using System;
using UnityEngine;

namespace Game.Levels.Level072
{
	public class Level072Controller : MonoBehaviour
	{
		public Transform switchGroupButton;
		public Transform rotateButton;
		[Space, Space]
		public Color selectedColor;
		public Color deselectedColor;
		[Space, Space]
		public Circle[] circles;
		public Group[] groups;
		/// <summary>
		/// Index into groups. It starts at 0 and wraps with Mathf.Repeat.
		/// </summary>
		private int _selectedGroup;

		[Serializable]
		public class Circle
		{
			public SpriteRenderer circleRenderer;
			public Transform circle;
			[Space, Space]
			public int rotation;
		}

		[Serializable]
		public class Item
		{
			public int circleID;
			/// <summary>
			/// Steps added to the circle's index on each rotate. The sum is wrapped into 0..7, so
			/// an index of 6 with a step of 3 becomes 1, and a step of -1 from 0 gives 7.
			/// </summary>
			public int angleStep;
		}

		[Serializable]
		public class Group
		{
			public Item[] items;
		}

		/// <summary>
		/// Six instant rotations alternate with five group switches, so groups 0 through 5 are each
		/// rotated once (wrapping if there are fewer groups). This leaves group 5 mod groups.Length
		/// selected and highlighted.
		/// </summary>
		void Start()
		{
			Rotate(true);
			SwitchGroup(true);

			Rotate(true);
			SwitchGroup(true);

			Rotate(true);
			SwitchGroup(true);

			Rotate(true);
			SwitchGroup(true);

			Rotate(true);
			SwitchGroup(true);

			Rotate(true);
		}

		public void SwitchGroup(bool fast)
		{
			if (fast)
			{
				_selectedGroup = (int)Mathf.Repeat(_selectedGroup + 1, groups.Length);
				SelectCircles();

				return;
			}

			if (enabled)
			{
				AudioManager.Instance.PlaySound("Rock");

				// While disabled, any further SwitchGroup or Rotate call that is not fast does
				// nothing until the button has returned.
				enabled = false;

				// The index advances at once, but the highlight only moves when the button reaches
				// the bottom of its press.
				_selectedGroup = (int)Mathf.Repeat(_selectedGroup + 1, groups.Length);

				switchGroupButton.DOLocalMoveY(-4.8f, .1f)
					.OnComplete(() =>
					{
						SelectCircles();
						switchGroupButton.DOLocalMoveY(-3.71f, .1f)
							.OnComplete(() =>
							{
								enabled = true;
							});
					});
			}
		}

		public void Rotate(bool fast)
		{
			if (fast)
			{
				for (int i = 0; i < groups[_selectedGroup].items.Length; i++)
				{
					circles[groups[_selectedGroup].items[i].circleID].rotation =
						(int)Mathf.Repeat(circles[groups[_selectedGroup].items[i].circleID].rotation +
						groups[_selectedGroup].items[i].angleStep, 8);

					// In the fast path the angle is set directly, with no tween.
					circles[groups[_selectedGroup].items[i].circleID].circle.localEulerAngles =
						new Vector3(0, 0, circles[groups[_selectedGroup].items[i].circleID].rotation * 45);
				}

				return;
			}

			if (enabled)
			{
				AudioManager.Instance.PlaySound("Rock");
				AudioManager.Instance.PlaySound("Rotate");

				enabled = false;

				rotateButton.DOLocalMoveY(-4.8f, .1f)
					.OnComplete(() =>
					{
						for (int i = 0; i < groups[_selectedGroup].items.Length; i++)
						{
							circles[groups[_selectedGroup].items[i].circleID].rotation =
								(int)Mathf.Repeat(circles[groups[_selectedGroup].items[i].circleID].rotation +
								groups[_selectedGroup].items[i].angleStep, 8);

							// The target is an absolute angle of index * 45, so index 7 aims at
							// 315 degrees.
							circles[groups[_selectedGroup].items[i].circleID].circle.DOLocalRotate(
								new Vector3(0, 0, circles[groups[_selectedGroup].items[i].circleID].rotation * 45), .4f)
							.SetEase(Ease.InBack);
						}

						// The button's 0.4 s return matches the circles' 0.4 s turn, so Check runs
						// after the circles have settled.
						rotateButton.DOLocalMoveY(-3.71f, .4f)
						.OnComplete(() =>
						{
							enabled = true;
							Check();
						});
					});
			}
		}

		/// <summary>
		/// Every circle is reset to the deselected color first, so circles from the previous group
		/// lose their highlight.
		/// </summary>
		private void SelectCircles()
		{
			DeselectCircles();

			for (int i = 0; i < groups[_selectedGroup].items.Length; i++)
				circles[groups[_selectedGroup].items[i].circleID].circleRenderer.color = selectedColor;
		}

		private void DeselectCircles()
		{
			for (int i = 0; i < circles.Length; i++)
				circles[i].circleRenderer.color = deselectedColor;
		}

		/// <summary>
		/// Passes only when every circle's index is 0. The component then stays disabled, and the
		/// puzzle rises to local y 8.5 after half a second before the level completes.
		/// </summary>
		private void Check()
		{
			for (int i = 0; i < circles.Length; i++)
				if (circles[i].rotation != 0)
					return;

			enabled = false;
			AudioManager.Instance.PlaySound("Success");
			AudioManager.Instance.PlaySound("Hide");
			transform
				.DOLocalMoveY(8.5f, 1f)
				.SetEase(Ease.InBack)
				.OnComplete(() =>
				{
					gameObject.SetActive(false);
					AudioManager.Instance.PlaySound("OpenDoors");
					GameManager.Instance.CompleteLevel();
				})
				.SetDelay(0.5f);
		}
	}
}
