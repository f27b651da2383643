/*
 * A DragBehaviour that can show the "Level002Drag" tutorial on start. On release it tweens its
 * local Y back to verticalLimits.y. If the release point counts as Bottom, it plays "Unlock",
 * disables itself and completes the level a second later.
 */
using Game.Behaviours;
using Game.Managers;
using Game.Components;
using System.Collections;
using UnityEngine;
using DG.Tweening;

namespace Game.Levels.Level002
{
    public class Level002Chain : DragBehaviour
    {
        public bool showTutorial = true;

        public override void Start()
		{
			base.Start();

            if(showTutorial)
            {
                UIManager.Instance.ShowTutorial("Level002Drag");
            }
		}
		public override void OnPointerDownEvent()
		{
            // Stops any running return tween so it does not fight the drag.
            DOTween.Kill(_transform);
        }
		public override void OnPointerUpEvent()
		{
			DOTween.Kill(_transform);
			_transform.DOLocalMoveY(verticalLimits.y, 0.4f);
			// The position is read at release, before the tween has moved the object back up.
			if(GetVerticalPosition().Equals(Position.Bottom))
			{
                AudioManager.Instance.PlaySound("Unlock");
				this.enabled = false;
				// The coroutine keeps running after enabled is set false, because disabling a
				// component does not stop coroutines already started.
				StartCoroutine(CompleteLevel());
			}
		}

		private IEnumerator CompleteLevel()
		{
			yield return new WaitForSeconds(1f);
			AudioManager.Instance.PlaySound("OpenDoors");
			GameManager.Instance.CompleteLevel(null);
		}
	}
}
