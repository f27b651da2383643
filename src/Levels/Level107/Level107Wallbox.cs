/*
 * When used, swaps the closed sprite for the opened one by crossfade, and enables the opened
 * collider only after the opened sprite has fully faded in.
 */
using UnityEngine;
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;

namespace Game.Levels.Level107 {

public class Level107Wallbox: EntityBehaviour
{
	
	public SpriteRenderer _closedRenderer;
	public SpriteRenderer _openedRenderer;
	public Collider2D _openedCollider;
	
	public override void OnEntityUsed()
	{
		AudioManager.Instance.PlaySound("Hit");
		
		_closedRenderer.DOFade(0f, 0.4f)
			.OnComplete(()=>
			{
				_closedRenderer.gameObject.SetActive(false);
			});
			
		_openedRenderer.gameObject.SetActive(true);
		_openedRenderer.DOFade(1f, 0.2f)
			.OnComplete(()=>
			{
				_openedCollider.enabled = true;
			});
	}
	
}

}
