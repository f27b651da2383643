/*
 * When an entity is used on the lock, it adds one light to the safe and turns off its own collider
 * so it counts only once.
 */
using Game.Behaviours;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using Game.Components;
using Game.Managers;

namespace Game.Levels.Level064 {
    public class Level064Lock : EntityBehaviour {
        public Level064Safe safe;

        public override void OnEntityUsed() {
            safe.ActivateLight();
            _collider2D.enabled = false;
            AudioManager.Instance.PlaySound("Unlock");
        }
    }
}
