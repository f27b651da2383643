/*
 * A board slot holding at most one cube: clicking a filled slot moves its cube to the first empty
 * linked slot, holding the minigame's busy lock until the move ends and the board is checked.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;

namespace Game.Levels.Level108 {

public class Level108Cell: CacheBehaviour, IPointerClickHandler
{
	
	[SerializeField]
	private Level108Cell[] _linkedCells;

	[SerializeField]
	private Level108Cube _cube;
	
	[SerializeField]
	private Level108Minigame _minigame;

	public bool Empty()
	{
		return _cube == null;
	}
	
	public Level108Cube.Color GetColor()
	{
		if (_cube == null) {
			return Level108Cube.Color.Undefined;
		}
		
		return _cube.GetColor();
	}
	
	public void SetCube(Level108Cube cube)
	{
		_cube = cube;
		
		_cube.transform.SetParent(_transform);
		_cube.transform.DOLocalMove(Vector3.zero, 0.2f)
			.SetEase(Ease.Linear);
	}
	
	public void OnPointerClick(PointerEventData eventData)
	{
		if (_minigame.Busy() || _cube == null) {
			return;
		}
		
		_minigame.SetBusy(true);
		
		foreach (var cell in _linkedCells) {
			if (!cell.Empty()) {
				continue;
			}
			
			StartCoroutine(MoveCube(cell));
			return;
		}
		
		// No empty linked slot was found, so the cube stays and the lock is released at once.
		_minigame.SetBusy(false);
	}
	
	private IEnumerator MoveCube(Level108Cell cell)
	{
		AudioManager.Instance.PlaySound("Tap");
		cell.SetCube(_cube);
		
		// Waits just past the 0.2 s move tween before clearing this slot and checking the board.
		yield return new WaitForSeconds(0.21f);
		_cube = null;
		
		_minigame.Check();
	}
	
}

}
