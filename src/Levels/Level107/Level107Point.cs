/*
 * A clickable point that fades in when clicked while its group is ready, then asks the group to
 * check for completion; any 2D trigger entry only flashes it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;

namespace Game.Levels.Level107 {

public class Level107Point: CacheBehaviour, IPointerClickHandler
{
	
	[SerializeField]
	private Level107Group _group;
	
	private void OnTriggerEnter2D(Collider2D collision)
	{
		_spriteRenderer.DOFade(1f, 0.2f)
		.OnComplete(()=>
			{
				_spriteRenderer.DOFade(0f, 0.6f);
			});
	}
	
	public void Hide()
	{
		_spriteRenderer.DOFade(0f, 0.2f);
	}
	
	public void Show()
	{
		AudioManager.Instance.PlaySound("Select");
		_spriteRenderer.DOFade(1f, 0.2f)
			.OnComplete(()=>
			{
				_group.Check();
			});
	}
	
	public bool Visible()
	{
		// Checks that alpha has reached 1, so a point still fading in does not count.
		return (_spriteRenderer.color.a >= 1f);
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if (_group.Ready()) {
			Show();
		}
	}
	
}

}
