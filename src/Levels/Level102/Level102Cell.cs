/*
 * A rotatable puzzle tile whose activity spreads along a tree of linked cells. A click on an
 * active cell locks its preset, switches its subtree off, turns the cell one step and then asks
 * the preset to re-check; inactive cells only wobble. CheckCell walks the tree from the root,
 * marks each correctly rotated cell activated and continues into its children. TurnOnLinkedCells
 * lights the sprites outward with a short delay per step.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level102
{
    /// <summary>
    /// Running in edit mode lets Awake apply the stored rotation in the editor as well.
    /// </summary>
    [ExecuteInEditMode]
    public class Level102Cell : MonoBehaviour, IPointerDownHandler
    {
        public float maxRotaions = 6f;
        public int[] validRotations;
        public Sprite inactiveStateSprite;
        public Sprite activeStateSprite;
        public bool active;
        public int rotation;
        public List<Level102Cell> linkedCells;
        public Level102Preset preset;

        float angle;
        bool _activated;

        SpriteRenderer _spriteRendererComponent;

        void Awake()
        {
            // Degrees per step: maxRotaions 6 gives 60, so rotation 2 is shown at 120 degrees.
            angle = 360f / maxRotaions;
            _spriteRendererComponent = GetComponent<SpriteRenderer>();

            transform.localEulerAngles = new Vector3(0, 0, rotation * angle);
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (!preset.Locked)
            {
                // Finishes any running tween first so a new rotation starts from a settled angle.
                transform.DOComplete();

                if (active)
                {
                    // The lock blocks further clicks in this preset until Check finds it unsolved
                    // and clears the lock. A solved preset stays locked.
                    preset.Locked = true;

                    AudioManager.Instance.PlaySound("Switch");

                    TurnOffLinkedCells();

                    // Wraps the step count: with 6 steps, rotation 5 becomes Repeat(6, 6) = 0.
                    rotation = Mathf.RoundToInt(Mathf.Repeat(rotation + 1, maxRotaions));
                    transform.DOLocalRotate(new Vector3(0, 0, rotation * angle), 0.3f).OnComplete(() =>
                    {
                        preset.Check();
                    });
                }
                else
                {
                    AudioManager.Instance.PlaySound("Creak");

                    transform.DOPunchRotation(new Vector3(0, 0, 10), 0.3f, 2, 1f);
                }
            }
        }

        public bool Activated()
        {
            return _activated;
        }

        /// <summary>
        /// True when rotation is one of validRotations. An empty array never matches.
        /// </summary>
        public bool Valid()
        {
            for (var i = 0; i < validRotations.Length; i++)
            {
                if (validRotations[i] == rotation)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Recurses into linkedCells with no record of visited cells, so the links must form a
        /// tree. An invalid cell switches off itself and everything below it, so one wrong cell
        /// cuts its whole subtree.
        /// </summary>
        public void CheckCell()
        {
            if (Valid())
            {
                _activated = true;

                foreach (var cell in linkedCells)
                {
                    cell.CheckCell();
                }
            }
            else
            {
                TurnOffLinkedCells();
            }
        }

        /// <summary>
        /// The children's coroutines run on this cell and start 0.1 seconds apart, so a chain of
        /// depth n lights up over about n tenths of a second.
        /// </summary>
        public IEnumerator TurnOnLinkedCells()
        {
            _spriteRendererComponent.sprite = activeStateSprite;

            yield return new WaitForSeconds(0.1f);

            foreach (var cell in linkedCells)
            {
                StartCoroutine(cell.TurnOnLinkedCells());
                yield return new WaitForSeconds(0.1f);
            }
        }

        public void TurnOffLinkedCells()
        {
            _activated = false;

            // With no inactive sprite assigned, the current sprite is left as it is.
            if (inactiveStateSprite != null)
            {
                _spriteRendererComponent.sprite = inactiveStateSprite;
            }
            
            foreach (var cell in linkedCells)
            {
                cell.TurnOffLinkedCells();
            }
        }
    }
}
