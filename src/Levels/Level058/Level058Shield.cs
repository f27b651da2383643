/*
 * Drops the shield once both swords have been pulled out. It shows the key container and plays a
 * bounce with a single hit sound.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level058
{
    public class Level058Shield : CacheBehaviour
    {
        public Level058Sword swordLeft;
        public Level058Sword swordRight;
        public GameObject keyContainer;

        private Tweener _tweener;
        private bool _hitSoundPlayed;

        public void RemoveSword()
        {
            // Each sword calls this after disabling itself, so only the second removal passes this
            // test.
            if (!swordLeft.enabled && !swordRight.enabled)
            {
                AudioManager.Instance.PlaySound("Creak");
                keyContainer.SetActive(true);
                _tweener = _transform.DOLocalMoveY(-1.3f, 1f).SetEase(Ease.OutBounce).OnUpdate(delegate
                {
                    // The callback runs every frame of the bounce. The flag makes the hit sound
                    // play just once, on the first frame at or after 0.3 s.
                    if(_tweener.Elapsed() >= 0.3f && !_hitSoundPlayed)
                    {
                        _hitSoundPlayed = true;
                        AudioManager.Instance.PlaySound("Hit");
                    }
                });
            }
        }
    }
}
