/*
 * When anything enters the rope's trigger, the rope vanishes and the held box drops to local y
 * -3.38 in 0.3 s, then breaks and the opened box appears.
 */
using DG.Tweening;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level011
{
    public class Level011Rope : MonoBehaviour
    {
        public GameObject boxOpened;
        public Transform boxTransform;
        public Animator boxAnimator;

        private void OnTriggerEnter2D(Collider2D collider)
        {
            enabled = false;
            gameObject.SetActive(false);

            AudioManager.Instance.PlaySound("Snap");
            // Stopping the animator keeps it from driving the box transform while the drop tween
            // moves it.
            boxAnimator.enabled = false;

            boxTransform.DOLocalMoveY(-3.38f, 0.3f).SetEase(Ease.InExpo).OnComplete(delegate
            {
                AudioManager.Instance.PlaySound("BreakBox");
                boxOpened.SetActive(true);
            });
        }
    }
}
