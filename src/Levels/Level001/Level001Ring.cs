/*
 * The tappable ring of level one shows a tap tutorial on start. A tap punches its scale, disables
 * its collider so it takes only one tap, and plays a lever sound. Half a second later it plays the
 * door sound and completes the level, then shows the door tutorial.
 */
using System.Collections;
using DG.Tweening;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level001
{
	public class Level001Ring : MonoBehaviour, IPointerClickHandler
	{
		Collider2D _collider;
		Transform _transform;

		void Start()
		{
			_transform = transform;

			_collider = GetComponent<Collider2D>();

			UIManager.Instance.ShowTutorial("Level001TapOnRing");
		}

		#region IPointerClickHandler

		public void OnPointerClick(PointerEventData eventData)
		{
			_transform.DOPunchScale(Vector3.one * 0.3f, 0.3f, 0, 0.1f);

			_collider.enabled = false;
			
			AudioManager.Instance.PlaySound("Lever");

			StartCoroutine(CompleteLevel());
		}

		#endregion

		IEnumerator CompleteLevel()
		{
			yield return new WaitForSeconds(0.5f);
			AudioManager.Instance.PlaySound("OpenDoors");
			GameManager.Instance.CompleteLevel(() => { UIManager.Instance.ShowTutorial("Level001TapDoor"); });
		}
	}
}
