/*
 * Coordinates a jigsaw of draggable part groups. When two groups link up they merge, with the
 * smaller absorbed into the larger. Once only one active group is left, the parts glide to their
 * final layout and the letter becomes draggable. z is a shared depth counter that the groups lower
 * on each press.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level062
{
    public class Level062Controller : CacheBehaviour
    {
        public Vector3[] partsDelta;
        public Level062Group[] groups;
        public Level062Letter letterBehaviour;
        public Sprite codeFrame;
        public SpriteRenderer frameRanderer;
        public Collider2D frameCollider;
        public Collider2D keyboardCollider;
        public Transform letterTransform;
        public float z = -.75f;

        public void Show()
        {
            AudioManager.Instance.PlaySound("Wind");
            gameObject.SetActive(true);
            frameCollider.enabled = false;
            _transform.DOLocalMoveX(0f, 1f).SetEase(Ease.OutBack);
        }

        public void Hide()
        {
            AudioManager.Instance.PlaySound("Wind");
            letterTransform.DOLocalMoveX(10f, 1f).SetEase(Ease.InBack).OnComplete(delegate
            {
                letterBehaviour.gameObject.SetActive(false);
            });
            keyboardCollider.enabled = true;
        }

        public void MergeGroups(Level062Group leftGroup, Level062Group rightGroup)
        {
            // Makes leftGroup the group with fewer parts, so it is the one that gets absorbed. For
            // example, left with 3 parts and right with 1 are swapped; with equal counts left is
            // absorbed.
            if (rightGroup.parts.Count < leftGroup.parts.Count)
            {
                Level062Group temp = leftGroup;
                leftGroup = rightGroup;
                rightGroup = temp;
            }
            // The emptied group is deactivated, and Check counts active groups to detect
            // completion.
            leftGroup.gameObject.SetActive(false);
            for (int i = 0; i < leftGroup.parts.Count; i++)
            {
                rightGroup.parts.Add(leftGroup.parts[i]);
                leftGroup.parts[i].SetGroup(rightGroup);
            }
            leftGroup.parts.Clear();            
            AudioManager.Instance.PlaySound("Combine");
            rightGroup.Arrange();
            Check();
        }

        /// <summary>
        /// Goes on only when exactly one group is still active.
        /// </summary>
        public void Check()
        {
            int groupCount = 0;
            Level062Group group = null;
            for(int i = 0; i < groups.Length; i++)
            {
                if (groups[i].gameObject.activeSelf)
                {
                    groupCount++;
                    group = groups[i];
                }
            }
            if(groupCount > 1 || group == null)
            {
                return;
            }
            enabled = false;

            Sequence sequence = DOTween.Sequence();
            sequence.OnComplete(delegate
            {
                letterBehaviour.enabled = true;
                frameRanderer.sprite = codeFrame;
            });
            AudioManager.Instance.PlaySound("Success");
            for (int i = 0; i < group.parts.Count; i++)
            {
                // Parts are reparented to the controller so their targets are in its local space.
                group.parts[i].transform.SetParent(_transform);
                // Target is the part's layout offset shifted by x − 2.35 and y + 3, with z
                // flattened to 0. Join makes all parts move in parallel, and OnComplete fires
                // after the last move.
                Vector3 target = partsDelta[group.parts[i].id];
                target.x -= 2.35f;
                target.y += 3f;
                target.z = 0f;
                sequence.Join(group.parts[i].transform.DOLocalMove(target, 1f));
            }
        }
    }
}
