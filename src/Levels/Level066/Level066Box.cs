/*
 * When an entity is used on the box, it switches to the broken sprite, then shows the nails
 * entity, starts it and calls Pickup with false.
 */
using Game.Behaviours;
using UnityEngine;
using DG.Tweening;
using Game.Managers;
using Game.Components;

namespace Game.Levels.Level066 {
    public class Level066Box : EntityBehaviour {
        public Sprite brokenBoxSprite;
        public Entity nails;

        public override void OnEntityUsed() {
            _spriteRenderer.sprite = brokenBoxSprite;
            nails.gameObject.SetActive(true);
            // Start is called directly so the entity is set up before Pickup runs in the same
            // frame.
            nails.Start();
            nails.Pickup(false);
        }
    }
}
