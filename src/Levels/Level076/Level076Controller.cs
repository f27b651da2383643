/*
 * Runs a piece-moving puzzle. A first click on a cell with an item selects it and marks its empty
 * linked cells. The next click selects another item, moves the selected item into a linked empty
 * cell, or clears the selection. After each move, Check completes the level once every cell is
 * valid.
 */
using DG.Tweening;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level076
{
	public class Level076Controller : MonoBehaviour
	{
		public Level076Cell[] cells;

		private Level076Cell _selectedCell;

		public Collider2D buttonCollider;

		public void Check()
		{
			// enabled guards completion, so Hide runs only once even if several moves finish
			// afterwards.
			if (!enabled)
				return;
			for (int i = 0; i < cells.Length; i++)
				if (!cells[i].Valid())
					return;

			enabled = false;
			Hide();
		}

		public void Show()
		{
			AudioManager.Instance.PlaySound("Toggle");
			// The opening button's collider is disabled so the panel cannot be shown twice.
			buttonCollider.enabled = false;
			gameObject.SetActive(true);
			transform.DOLocalMoveX(0, 1f).SetEase(Ease.OutBack);
		}

		private void Hide()
		{
			AudioManager.Instance.PlaySound("Success");
			AudioManager.Instance.PlaySound("Toggle");

			transform
				.DOLocalMoveX(10f, 1)
				.SetEase(Ease.InBack)
				.OnComplete(() =>
				{
					gameObject.SetActive(false);
					AudioManager.Instance.PlaySound("OpenDoors");
					GameManager.Instance.CompleteLevel();
				});
		}

		public void SelectCell(Level076Cell cell)
		{
			AudioManager.Instance.PlaySound("Click");
			
			if (_selectedCell == null)
			{
				if (cell.item != null)
				{
					_selectedCell = cell;
					_selectedCell.item.animator.SetTrigger("Select");
					_selectedCell.ToggleLinks(true);
				}
			}
			else
			{
				// Every second click first clears the current selection's animation and markers.
				_selectedCell.item.animator.SetTrigger("Deselect");
				_selectedCell.ToggleLinks(false);

				if (!cell.Equals(_selectedCell))
				{
					if (cell.item != null)
					{
						_selectedCell = cell;
						_selectedCell.item.animator.SetTrigger("Select");
						_selectedCell.ToggleLinks(true);

						return;
					}

					// Clicking an empty cell that is not linked just drops the selection.
					if (_selectedCell.LinkedWith(cell))
					{
						// The item is reparented and tweened to local (0,0,-1). The source cell is
						// emptied right away, so the board state changes before the tween ends.
						cell.item = _selectedCell.item;
						cell.item.transform.SetParent(cell.transform);
						AudioManager.Instance.PlaySound("Move");

						cell.item.transform
							.DOLocalMove(Vector3.back, 0.5f)
							.OnComplete(() =>
							{
								Check();
							});

						_selectedCell.item = null;
					}

					_selectedCell = null;
				}
				else
				{
					_selectedCell = null;
				}
			}
		}
	}
}
