/*
 * Checks cube placements against colour pairs: each combination names two cells and two colours,
 * and is met when the cells hold those colours in either order, which lights its checkmark. When
 * all combinations are met the panel slides out and the level completes; otherwise the busy lock
 * taken by a cell click is released.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;

using Color = Game.Levels.Level108.Level108Cube.Color;

namespace Game.Levels.Level108 {

public class Level108Minigame: CacheBehaviour
{
	
	private bool _busy;
	
	[System.Serializable]
	public struct Combination
	{
		public Level108Cell cell00;
		public Level108Cell cell01;
		
		public Color color00;
		public Color color01;
		
		public GameObject checkmark;
	}
	
	public Combination[] combinations;

	public void Hide()
	{
		StartCoroutine(HideAction());
	}

	private IEnumerator HideAction()
	{
		AudioManager.Instance.PlaySound("Success");

		yield return new WaitForSeconds(0.5f);
		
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
	
	public override void Start()
	{
		base.Start();
		
		_busy = false;
	}
	
	public void SetBusy(bool busy)
	{
		_busy = busy;
	}
	
	public bool Busy()
	{
		return _busy;
	}

	public void Check()
	{
		int count = 0;

		foreach (var combination in combinations) {
			// Empty cells report Undefined, so a pair listing Undefined matches an empty cell.
			if (combination.cell00.GetColor() == combination.color00 && combination.cell01.GetColor() == combination.color01 ||
				combination.cell00.GetColor() == combination.color01 && combination.cell01.GetColor() == combination.color00) 
			{
				count++;
				combination.checkmark.SetActive(true);
			} else {
				combination.checkmark.SetActive(false);
			}
		}
		
		if (count == combinations.Length) {
			Hide();
		} else {
			SetBusy(false);
		}
	}

}

}
