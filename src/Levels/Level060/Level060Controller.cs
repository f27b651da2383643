/*
 * Scrambles the two rings at start and detects the solved state. When solved, it locks the
 * buttons, fades the shadow and slides away to complete the level.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level060
{
    public class Level060Controller : CacheBehaviour
    {
        public Level060Circle[] circles;
        public Collider2D[] buttons;
        public SpriteRenderer shadow;

        public override void Start()
        {
            // Fixed scramble: ring 0 turns six times and ring 1 three times, in this order. Each
            // call works only because Check re-enabled the controller after the one before.
            circles[0].Rotate(true);
            circles[0].Rotate(true);
            circles[1].Rotate(true);
            circles[0].Rotate(true);
            circles[1].Rotate(true);
            circles[1].Rotate(true);
            circles[0].Rotate(true);
            circles[0].Rotate(true);
            circles[0].Rotate(true);
        }

        public void Check()
        {
            for(int i = 0; i < circles.Length; i++)
            {
                if(!circles[i].Valid())
                {
                    enabled = true;
                    return;
                }
            }
            // Disables every button so that no further turns start during the exit animation.
            for(int i = 0; i < buttons.Length; i++)
            {
                buttons[i].enabled = false;
            }
            AudioManager.Instance.PlaySound("Complete");
            shadow.DOFade(0, 1f).SetEase(Ease.InBack);
            _transform.DOLocalMoveY(8f, 1f).SetEase(Ease.InBack).OnComplete(delegate
            {
                AudioManager.Instance.PlaySound("OpenDoors");
                GameManager.Instance.CompleteLevel();
            });
        }
    }
}
