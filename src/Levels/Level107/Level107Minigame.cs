/*
 * Runs a hidden-point search in stages: the panel slides in, the player reveals the points of the
 * current group, and once a group is fully shown the next group is enabled and an indicator is
 * lit. _busy is held during the radar sweep and during a group switch, and meanwhile blocks
 * misses, sweeps and point clicks. After the last group the panel slides out and the level
 * completes. A click on the panel itself counts as a miss.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;

namespace Game.Levels.Level107 {

public class Level107Minigame: CacheBehaviour, IPointerClickHandler
{
	
	public Collider2D _buttonCollider;
	
	public Transform _radar;
	public SpriteRenderer _radarRenderer;
	
	public Level107Group[] _groups;
	public SpriteRenderer[] _indicators;
	
	public GameObject buttonOn;
		
	private int _currentGroupIndex = 0;
	
	private bool _busy;

	public void Show()
	{
		AudioManager.Instance.PlaySound("Toggle");
		
		_buttonCollider.enabled = false;
		
		gameObject.SetActive(true);
		
		transform.DOLocalMoveX(0f, 1f)
			.SetEase(Ease.OutBack);
	}

	public void Hide()
	{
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
	
	public void ActivateRadar()
	{
		if (_busy) {
			return;
		}
		buttonOn.SetActive(true);
		// _busy stays set until the sweep's fade-out completes, which also blocks point clicks
		// through Level107Group.Ready.
		_busy = true;
		
		StartCoroutine(RadarCoroutine());
	}
	
	public void GroupActivated()
	{
		if (_busy) {
			return;
		}
		
		_busy = true;
		
		StartCoroutine(SwitchGroupCoroutine());
	}
	
	private IEnumerator SwitchGroupCoroutine()
	{
		_groups[_currentGroupIndex].HidePoints();
		
		yield return new WaitForSeconds(0.5f);
		_groups[_currentGroupIndex].gameObject.SetActive(false);
		
		_indicators[_currentGroupIndex].gameObject.SetActive(true);
				
		_currentGroupIndex++;

		AudioManager.Instance.PlaySound("Success");

		// After the last group, _busy is left set, so no input is handled while the panel slides
		// out.
		if (_currentGroupIndex >= _groups.Length) {
			Hide();
			yield break;
		}
		
		_groups[_currentGroupIndex].gameObject.SetActive(true);
		
		_busy = false;
	}
	
	private IEnumerator RadarCoroutine()
	{
		AudioManager.Instance.PlaySound("Click");
		_groups[_currentGroupIndex].HidePoints();
		
		yield return new WaitForSeconds(0.5f);
		
		AudioManager.Instance.PlaySound("Sonar");
		_radar.gameObject.SetActive(true);
		
		_radarRenderer.color = new Color(1f, 1f, 1f, 0f);
		
		_radarRenderer.DOFade(1f, 0.5f);
		_radar.DOLocalRotate(new Vector3(0f, 0f, 360f), 2f, RotateMode.FastBeyond360)
			.SetEase(Ease.Linear);
			
		// The fade-out starts after 1.8 s and lasts 0.2 s, so it ends as the 2 s rotation
		// finishes.
		_radarRenderer.DOFade(0f, 0.2f)
			.SetDelay(1.8f)
			.OnComplete(()=>
			{
				_radar.gameObject.SetActive(false);
				_busy = false;
				buttonOn.SetActive(false);
			});
	}
	
	public bool Busy()
	{
		return _busy;
	}
	
	public void OnPointerClick(PointerEventData eventData)
	{
		if (_busy) {
			return;
		}
		
		AudioManager.Instance.PlaySound("Error");
		
		// A miss clears progress: every point of the current group fades back out.
		_groups[_currentGroupIndex].HidePoints();

		_transform.DOShakePosition(0.5f);
	}
	
}

}
