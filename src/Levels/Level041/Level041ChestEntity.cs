/*
 * When OnEntityUsed runs, the chest shows its opened sprite and the ring. It turns off its
 * collider and Level041Chest so it can no longer be clicked or dragged, then slides to a fixed
 * local X.
 */
using DG.Tweening;
using Game.Behaviours;
using UnityEngine;

namespace Game.Levels.Level041 {
    public class Level041ChestEntity : EntityBehaviour {
        public Sprite openedSprite;

        public GameObject ring;
        public override void OnEntityUsed() {
            _spriteRenderer.sprite               = openedSprite;
            ring.SetActive(true);
            _collider2D.enabled = false;
            gameObject.GetComponent<Level041Chest>().enabled = false;
            _transform.DOLocalMoveX(2.663033f, 1f);
        }
    }
}
