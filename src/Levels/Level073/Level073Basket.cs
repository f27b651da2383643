/*
 * When the entity is used, it tips to -20 degrees over one second with an ease that pulls back
 * first. It then hides the snake, shows the basket object, hides itself and completes the level.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level073
{
	public class Level073Basket : EntityBehaviour
	{
		public GameObject snake;
		public GameObject basket;

		public override void OnEntityUsed()
		{
			_transform.DOLocalRotate(new Vector3(0, 0, -20), 1)
				.OnComplete(() =>
				{
					snake.SetActive(false);
					basket.SetActive(true);
					gameObject.SetActive(false);
					AudioManager.Instance.PlaySound("OpenDoors");
					GameManager.Instance.CompleteLevel();
				})
				.SetEase(Ease.InBack);
		}
	}
}
