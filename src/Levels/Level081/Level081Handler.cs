/*
 * Starts a spear-trap animation when the entity is used and exposes the steps that move the
 * spears. UnlockTrigger pulls the spears apart and completes the level when the right spear
 * arrives. LockTrigger closes the spears, hides the trigger object and re-enables the game
 * colliders once the right spear stops.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level081 {

    public class Level081Handler : EntityBehaviour {
        public Animator animator;
        public Transform spearsLeft;
        public Transform spearsRight;
        public Collider2D[] gameColliders;
        public GameObject trigger;

        public override void OnEntityUsed() {
            animator.SetTrigger("Activate");
            AudioManager.Instance.PlaySound("Wind");
        }

        public void PlayLeverSound() {
            AudioManager.Instance.PlaySound("Lever");
        }

        public void UnlockTrigger() {
            AudioManager.Instance.PlaySound("Trap");
            spearsLeft.DOLocalMoveX(-2.5f, 1f).SetEase(Ease.InExpo);
            spearsRight.DOLocalMoveX(4.5f, 1f).SetEase(Ease.InExpo).OnComplete(() => {
                AudioManager.Instance.PlaySound("OpenDoors");
                GameManager.Instance.CompleteLevel();
            });
        }

        public void LockTrigger() {
            AudioManager.Instance.PlaySound("Creak");
            AudioManager.Instance.PlaySound("Trap");
            trigger.SetActive(false);
            spearsLeft.DOLocalMoveX(-0.09516716f, 1f).SetEase(Ease.InExpo);
            spearsRight.DOLocalMoveX(2.75f, 1f).SetEase(Ease.InExpo).OnComplete(() => {
                // The colliders switch on only when the right spear's one-second move finishes.
                for (var id = 0; id < gameColliders.Length; id++) {
                    gameColliders[id].enabled = true;
                }
            });
        }
    }

}
