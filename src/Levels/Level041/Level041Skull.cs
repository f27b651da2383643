/*
 * When OnEntityUsed runs, the skull reveals the chain and disables its collider so it stops taking
 * pointer input.
 */
using DG.Tweening;
using Game.Behaviours;
using UnityEngine;

namespace Game.Levels.Level041 {
    public class Level041Skull : EntityBehaviour {
        public GameObject chain;
        public override void OnEntityUsed() {
            chain.SetActive(true);
            _collider2D.enabled = false;
        }
    }
}
