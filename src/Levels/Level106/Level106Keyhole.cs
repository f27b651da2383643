/*
 * A lock that opens when the key is dropped inside its collider while the key parts match its
 * required rotations. Opening fades its renderers out, and each finished fade asks the controller
 * to check whether every lock is now open.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level106
{
    public class Level106Keyhole : CacheBehaviour
    {
        [SerializeField] Level106KeyMinigame _key;
        [SerializeField] byte[] _requirements;
        [SerializeField] SpriteRenderer[] _renderers;
        [SerializeField] Level106Controller _controller;

        bool _locked;

        public override void Start()
        {
            base.Start();

            // Locked from Start on. A wrong combination plays an error sound and leaves it locked.
            _locked = true;
        }

        public void Try2Unlock(Vector2 keyPosition)
        {
            // _collider2D is inherited from CacheBehaviour. A drop outside it does nothing, not
            // even the error sound.
            if (_collider2D.OverlapPoint(keyPosition))
            {
                if (_key.CombinationCoinsides(_requirements))
                {
                    AudioManager.Instance.PlaySound("Unlock");

                    _locked = false;

                    Hide();
                }
                else
                {
                    AudioManager.Instance.PlaySound("Error");
                }
            }
        }

        void Hide()
        {
            for (var i = 0; i < _renderers.Length; i++)
            {
                _renderers[i].DOFade(0f, 0.5f).OnComplete(() => _controller.Check());
            }
        }

        public bool Unlocked()
        {
            return !_locked;
        }
    }
}
