/*
 * Checks a set of planets after each click and acts once every planet sits at its required
 * position. It then disables the planets, fades them out after 2.5 seconds and plays an exit
 * animation that completes the level. Show slides the panel in and disables the opening button's
 * collider.
 */
using Game.Behaviours;
using Game.Managers;

using DG.Tweening;

using UnityEngine;

namespace Game.Levels.Level090
{
    public class Level090Controller : CacheBehaviour
    {
        public Level090Planet[] planets;
        public Collider2D buttonCollider;



        public void Show()
        {
            AudioManager.Instance.PlaySound(Level090SoundId.Toggle.ToString());
            buttonCollider.enabled = false;
            gameObject.SetActive(true);
            _transform.DOLocalMoveX(0f, 1f).SetEase(Ease.OutBack);
        }

        public void Check()
        {
            // Returns at the first planet that is out of place. With an empty array the check
            // passes at once.
            for (int i = 0; i < planets.Length; i++)
            {
                if (!planets[i].Valid())
                {
                    return;
                }
            }

            // Colliders are disabled before any animation, so no click can shift a planet during
            // the exit.
            for (int i = 0; i < planets.Length; i++)
            {
                planets[i].Disable();
            }

            for (int i = 0; i < planets.Length; i++)
            {
                planets[i].Fade(2.5f);
            }

            AudioManager.Instance.PlaySound(Level090SoundId.Success.ToString());

            // After a 0.2 second delay and a one-second shake, the panel scales to 3 over 3
            // seconds. Its sprite starts fading 1.5 seconds after that, and the level completes
            // when the fade ends.
            _transform.DOShakePosition(1f, 0.1f).SetDelay(0.2f).OnComplete(() =>
            {
                _transform.DOScale(3f, 3.0f);
                AudioManager.Instance.PlaySound(Level090SoundId.Toggle.ToString());

                _spriteRenderer.DOFade(0f, 1f).SetDelay(1.5f).OnComplete(() =>
                {
                    gameObject.SetActive(false);
                    AudioManager.Instance.PlaySound(Level090SoundId.OpenDoors.ToString());
                    GameManager.Instance.CompleteLevel();
                });
            });
        }
    }
}
