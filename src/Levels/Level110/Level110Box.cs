/*
 * A box whose first click opens it, crossfading the closed sprite to the opened one with a creak;
 * every later click shows the minigame.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;

namespace Game.Levels.Level110 {

public class Level110Box: CacheBehaviour, IPointerClickHandler
{
	
	[SerializeField]
	private SpriteRenderer closedRenderer;
	
	[SerializeField]
	private SpriteRenderer openedRenderer;
	
	private bool _opened = false;
	
	public Level110Minigame minigameController;
	
	public void OnPointerClick(PointerEventData eventData)
	{
		if (!_opened) {
			AudioManager.Instance.PlaySound("Creak");
			
			// This is set before the fades start, so a second click during them already shows the
			// minigame.
			_opened = true;
			
			closedRenderer.DOFade(0f, 0.4f)
				.OnComplete(()=>
				{
					closedRenderer.gameObject.SetActive(false);
				});
				
			openedRenderer.gameObject.SetActive(true);
			openedRenderer.DOFade(1f, 0.2f);
			return;	
		}
		
		minigameController.Show();
	}
	
}

}
