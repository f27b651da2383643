/*
 * Clicking the safe plays a sound, hides the safe, shows the minigame and slides it to local x 0
 * over two seconds with an overshooting ease.
 */
using DG.Tweening;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level068
{
	public class Level068Safe : MonoBehaviour, IPointerClickHandler
	{
		public Transform minigame;

		void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
		{
			AudioManager.Instance.PlaySound("Toggle");

			gameObject.SetActive(false);
			minigame.gameObject.SetActive(true);
			minigame.DOLocalMoveX(0, 2).SetEase(Ease.OutBack);
		}
	}
}
