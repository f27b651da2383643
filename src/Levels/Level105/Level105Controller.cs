/*
 * A swipe puzzle. While the pointer is held, each cube the pointer passes over flips to its next
 * side once the pointer moves 0.5 units away from it. When every cube shows side 0, the panel
 * celebrates, slides away and completes the level. Releasing the pointer first counts as failure:
 * all cubes reset to their initial sides and this collider ignores input for a second.
 */
using DG.Tweening;
using Game.Managers;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level105
{
    public class Level105Controller : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
    {
        List<Level105Cube> _cubes;

        Level105Cube _currentCube;

        Collider2D _collider;

        /// <summary>
        /// Set on success so the following pointer release does not count as a failure.
        /// </summary>
        bool _completed;

        void Awake()
        {
            _cubes = new List<Level105Cube>();

            for (var i = 0; i < transform.childCount; i++)
            {
                var cube = transform.GetChild(i).GetComponent<Level105Cube>();

                if (cube != null)
                {
                    _cubes.Add(cube);
                }
            }

            _collider = GetComponent<Collider2D>();
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (_currentCube != null)
            {
                var length = Vector2.Distance(_currentCube.transform.position, eventData.pointerCurrentRaycast.worldPosition);

                if (length >= 0.5f)
                {
                    // Passing -1 advances the cube one side. Clearing the selection lets the next
                    // drag event pick another cube.
                    _currentCube.SwitchSide(-1, 0f);

                    AudioManager.Instance.PlaySound("Flip");

                    _currentCube = null;

                    Check();
                }
            }
            else
            {
                // The pointer is at least 0.5 away from the cube just flipped, which is beyond the
                // 0.4 pick radius. The same cube can be chosen again only after the pointer
                // returns to it.
                _currentCube = SearchForNearestCube(eventData.pointerCurrentRaycast.worldPosition);
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            AudioManager.Instance.PlaySound("Tap");

            _currentCube = SearchForNearestCube(eventData.pointerCurrentRaycast.worldPosition);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (!_completed)
            {
                // The puzzle must be finished in one stroke; any release before success resets it.
                Complete(false);
            }
        }

        void Complete(bool success)
        {
            _currentCube = null;

            _collider.enabled = false;

            if (success)
            {
                _completed = true;

                StartCoroutine(CompleteAction());
            }
            else
            {
                AudioManager.Instance.PlaySound("Error");

                for (var i = 0; i < _cubes.Count; i++)
                {
                    // Random delays of up to 0.8 seconds stagger the flips back to initialIndex.
                    _cubes[i].SwitchSide(_cubes[i].initialIndex, Random.Range(0f, 0.8f));
                }

                StartCoroutine(ActivateRoutine());
            }
        }

        void Check()
        {
            var valid = true;

            for (var i = 0; i < _cubes.Count; i++)
            {
                if (!_cubes[i].Valid())
                {
                    valid = false;
                }
            }

            if (valid)
            {
                Complete(true);
            }
        }

        /// <summary>
        /// Returns the first cube in child order within 0.4 units, which is not necessarily the
        /// nearest. Returns null when none is that close.
        /// </summary>
        Level105Cube SearchForNearestCube(Vector2 position)
        {
            for (var i = 0; i < _cubes.Count; i++)
            {
                var length = Vector2.Distance(_cubes[i].transform.position, position);

                const float minDistance = 0.4f;

                if (length <= minDistance)
                {
                    return _cubes[i];
                }
            }

            return null;
        }

        IEnumerator CompleteAction()
        {
            AudioManager.Instance.PlaySound("Success");
            yield return new WaitForSeconds(1f);

            AudioManager.Instance.PlaySound("Toggle");

            transform.DOLocalMoveX(10f, 1f).OnComplete(() =>
            {
                gameObject.SetActive(false);

                AudioManager.Instance.PlaySound("OpenDoors");
                GameManager.Instance.CompleteLevel();
            }).SetEase(Ease.InBack).SetDelay(0.2f);
        }

        /// <summary>
        /// Turns input back on after the reset animation has had time to run.
        /// </summary>
        IEnumerator ActivateRoutine()
        {
            yield return new WaitForSeconds(1f);
            _collider.enabled = true;
        }
    }
}
