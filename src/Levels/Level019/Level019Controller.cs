/*
 * Matches the sprites shown by the buttons against required sprites, in any order. When all are
 * matched, it locks the buttons and raises the tip before completing the level.
 */
using System;
using DG.Tweening;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level019
{
    public class Level019Controller : MonoBehaviour
    {
        public Requirement[] requirements;
        public Level019Button[] buttons;
        public Transform tip;

        public void CheckCombination()
        {
            for (int i = 0; i < requirements.Length; i++)
            {
                requirements[i].considered = false;
            }

            // Each button claims the first unclaimed requirement with the same sprite.
            // Requirements [A, A, B] with buttons showing B, A, A are all claimed, but A, A, A
            // leaves B unclaimed.
            for (int i = 0; i < buttons.Length; i++)
            {
                ConsiderRequirement(buttons[i].GetState());
            }

            for (int i = 0; i < requirements.Length; i++)
            {
                // Buttons that matched nothing do not block success; only unclaimed requirements
                // do.
                if (!requirements[i].considered)
                {
                    return;
                }
            }

            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].TurnOff();
            }

            AudioManager.Instance.PlaySound("Puzzle");
            // After a 1 s delay the tip rises to y 8 over 2 s; Gears plays when it starts, and the
            // level completes when it ends.
            tip.DOLocalMoveY(8f, 2f).SetDelay(1f).SetEase(Ease.InBack).OnComplete(delegate
            {
                AudioManager.Instance.PlaySound("OpenDoors");
                GameManager.Instance.CompleteLevel();
            }).OnStart(delegate
            {
                AudioManager.Instance.PlaySound("Gears");
            });
        }

        private bool ConsiderRequirement(Sprite state)
        {
            for (int i = 0; i < requirements.Length; i++)
            {
                if (requirements[i].state.Equals(state) && !requirements[i].considered)
                {
                    requirements[i].considered = true;
                    return true;
                }
            }

            return false;
        }

        [Serializable]
        public class Requirement
        {
            public Sprite state;
            public bool considered;
        }
    }
}
