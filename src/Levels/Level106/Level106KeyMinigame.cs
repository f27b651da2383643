/*
 * The panel where the key's parts are rotated. Show slides it in and disables the key's collider
 * so the key cannot be used meanwhile. Hide slides it out and re-enables the collider once the
 * panel is gone. Keyholes compare the parts against their required rotations.
 */
using DG.Tweening;
using Game.Behaviours;
using UnityEngine;
using Game.Managers;

namespace Game.Levels.Level106
{
    public class Level106KeyMinigame : CacheBehaviour
    {
        public Collider2D _keyCollider;
        [SerializeField] Level106KeyPart[] _parts;

        public void Show()
        {
            AudioManager.Instance.PlaySound("Toggle");

            _keyCollider.enabled = false;
            gameObject.SetActive(true);
            transform.DOLocalMoveX(0f, 1f).SetEase(Ease.OutBack);
        }

        public void Hide()
        {
            AudioManager.Instance.PlaySound("Toggle");

            transform.DOLocalMoveX(10f, 1f).SetEase(Ease.InBack).OnComplete(() =>
            {
                _keyCollider.enabled = true;
                gameObject.SetActive(false);
            });
        }

        /// <summary>
        /// Compares part i with entry i for every entry in combination, so _parts needs at least
        /// that many entries. An empty combination always matches.
        /// </summary>
        public bool CombinationCoinsides(byte[] combination)
        {
            for (var i = 0; i < combination.Length; i++)
            {
                if (_parts[i].Rotation() != combination[i])
                {
                    return false;
                }
            }

            return true;
        }
    }
}
