/*
 * A clicked cell that holds a ball moves it to the first empty linked cell and tweens it to that
 * cell's center. When the tween ends, the controller is enabled again and checks the board. Valid
 * is true only when the held ball's id equals requiredID.
 */
using DG.Tweening;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level069
{
	public class Level069Cell : MonoBehaviour, IPointerClickHandler
	{
		public Level069Controller controller;
		public Level069Cell[] linkedCells;

		public Level069Ball ball;
		public int requiredID;

		void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
		{
			if (controller.enabled && ball != null)
				for (int i = 0; i < linkedCells.Length; i++)
				{
					if (linkedCells[i].ball == null)
					{
						AudioManager.Instance.PlaySound("Click");

						// The controller being disabled makes every cell ignore clicks until this
						// move finishes.
						controller.enabled = false;
						linkedCells[i].ball = ball;
						linkedCells[i].ball.transform.SetParent(linkedCells[i].transform);
						linkedCells[i].ball.transform
							.DOLocalMove(Vector3.zero, .4f)
							.SetEase(Ease.InOutExpo)
							.OnComplete(() =>
							{
								controller.enabled = true;
								controller.Check();
							});

						ball = null;
						break;
					}
				}
		}

		public bool Valid()
		{
			if (ball != null && ball.id == requiredID)
				return true;

			return false;
		}
	}
}
