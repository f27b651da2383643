/*
 * Runs a sliding-frames puzzle on a five-wide grid of child cells: each move pushes frames from
 * the player cell to a neighbour, and the player advances only when at least one frame moved.
 * Scanning smallest first, frames open toward the move are skipped, the first frame that fits the
 * target moves along with every frame after it, and any other frame stops the scan. When the
 * player cell's frames total 6 or more, input locks and the panel slides out.
 */
using System.Collections;
using System.Collections.Generic;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;
using DG.Tweening;

namespace Game.Levels.Level110 {

public class Level110Minigame: CacheBehaviour
{
    
    public enum Direction { Left, Up, Right, Down }
	
	public Collider2D boxCollider;
	
    public Level110Cell playerCell;
    public List<Level110Cell> cells;
	
	private bool _completed;
	
    private Stack<Level110Frame> frames2Remove = new Stack<Level110Frame>();
	
	public override void Start()
	{
		base.Start();
		
		_completed = false;
		
		cells = new List<Level110Cell>();
		
		// Child order defines the grid indices, row by row, five cells per row.
		for(int i = 0; i < _transform.childCount; i++) {
			Level110Cell cell = _transform.GetChild(i).GetComponent<Level110Cell>();
			cells.Add(cell);
		}
	}
	
	public void Show()
	{
	    AudioManager.Instance.PlaySound("Toggle");
	    
		boxCollider.enabled = false;
		
		gameObject.SetActive(true);
		
		transform.DOLocalMoveX(0f, 1f)
			.SetEase(Ease.OutBack);
	}
	
	public IEnumerator Hide()
	{
		AudioManager.Instance.PlaySound("Success");

		yield return new WaitForSeconds(1f);
		
		AudioManager.Instance.PlaySound("Toggle");
		
	    transform.DOLocalMoveX(10f, 1f)
			.SetEase(Ease.InBack)
			.OnComplete(()=>
			{
				gameObject.SetActive(false);
				AudioManager.Instance.PlaySound("OpenDoors");
				GameManager.Instance.CompleteLevel();
			});
	}

    private int GetCellID(Level110Cell cell)
    {
        return cells.IndexOf(cell);
    }

	private Level110Cell GetTargetCell(Level110Cell srcCell, Direction direction)
	{
		int cellId = GetCellID(srcCell);

		// Edge columns give -1 instead of wrapping; e.g. cell 9 moving right is on column 4 and
		// gives -1, while cell 7 moving up gives 2.
		switch (direction) {
			case Direction.Left: {
				if (cellId % 5 == 0) {
					cellId = -1;
				} else {
					cellId -= 1;
				}
				break;
			}
			case Direction.Up: {
				cellId -= 5;
				break;
			}
			case Direction.Right: {
				if (cellId % 5 == 4) {
					cellId = -1;
				} else {
					cellId += 1;
				}
				break;
			}
			case Direction.Down: {
				cellId += 5;
				break;
			}
		}

		// Moving up from row 0 or down from the last row falls outside the list and gives null.
		if (cellId >= 0 && cellId < cells.Count) {
		    return cells[cellId];
		}

		return null;
	}

	public void Move(int direction)
	{
	    if (_completed) {
	        return;
	    }
	    
        AudioManager.Instance.PlaySound("Click");
        
		Level110Cell targetCell = GetTargetCell(playerCell, (Direction)direction);
		
        if (targetCell != null) {
            frames2Remove.Clear();

			bool found = false;
			foreach (Level110Frame cellFrame in playerCell.frames) {
			
				if (found == false) {
					// Direction and Side share their order, so the cast maps Up to Top, and
					// direction + 2 mod 4 is the opposite side: e.g. Right (2) enters the target
					// on Left (0).
					found = cellFrame.openedSide != (Level110Frame.Side)direction && targetCell.CanReceiveFrame(cellFrame, (Level110Frame.Side)(int)Mathf.Repeat(direction + 2, 4f));
				}

				if (found) {
					cellFrame.transform.SetParent(targetCell.transform);

					cellFrame.transform.localPosition = new Vector3(0f, 0f, -0.1f);
				
					targetCell.frames.Add(cellFrame);

					frames2Remove.Push(cellFrame);
				} else if(cellFrame.openedSide != (Level110Frame.Side)direction) {
					break;
				}
			}

            // Removal is deferred because the list cannot change while foreach is iterating it.
            if (frames2Remove.Count > 0) {
                while (frames2Remove.Count > 0) {
                    playerCell.frames.Remove(frames2Remove.Pop());
                }

                playerCell = targetCell;

                // Re-sorting restores smallest-first order after frames were appended.
                playerCell.SortFrames();
                
                Check();
            }
        }
	}

    private void Check()
    {
        if (playerCell.GetTotalSize() >= 6) {
            _completed = true;
            StartCoroutine(Hide());
        }
    }

}

}
