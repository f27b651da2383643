/*
 * A weight that moves one step per click, going back and forth between positions 0 and 4, and asks
 * the controller to check after each move.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level077
{
	public class Level077Weigh : CacheBehaviour, IPointerClickHandler
	{
		private int position;
		public int requiredPosition;
		[Space, Space]
		public Level077Controller controller;

		/// <summary>
		/// Local y at position p is -1.61 - 0.66 * p, so position 4 gives -4.25, the same height
		/// Deactivate lowers to.
		/// </summary>
		private float _topPosition = -1.61f;
		private float _delta = 0.66f;
		private int deltaPosition = 1;

		public bool Valid()
		{
			return requiredPosition == position;
		}

		public void Deactivate()
		{
			// The collider is turned off so that no further clicks reach the weight.
			_collider2D.enabled = false;
			AudioManager.Instance.PlaySound("Move");
			_transform.DOLocalMoveY(-4.25f, 1);
		}

		void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
		{
			AudioManager.Instance.PlaySound("Click");
			AudioManager.Instance.PlaySound("Move");
			// Positions run 0,1,2,3,4,3,2,1,0,1 and so on, with deltaPosition flipping at each
			// end.
			position += deltaPosition;
			if (position == 0)
			{
				deltaPosition = 1;
			}
			else if (position == 4)
			{
				deltaPosition = -1;
			}

			_transform
				.DOLocalMoveY(_topPosition - position * _delta, .5f)
				.SetEase(Ease.InBack)
				.OnComplete(() =>
				{
					controller.Check();
				});
		}
	}
}
