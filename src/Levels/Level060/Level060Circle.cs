/*
 * One of two linked rotating rings that share a middle piece. Each quarter turn carries the
 * current middle piece along on this ring. The piece in the newly aligned slot then becomes the
 * linked ring's middle piece, so pieces pass back and forth between the rings. The controller's
 * enabled flag locks input from each turn until Check runs.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level060
{
    public class Level060Circle : CacheBehaviour
    {
        public Level060Circle linkedCircle;
        public Transform[] dynamicElements;
        public Transform[] requiredElements;
        public Transform middleElement;
        public Level060Controller controller;

        private int rotation;

        public void Rotate(bool fast = false)
        {
            if (controller.enabled)
            {
                controller.enabled = false;
                // Reparents the shared piece so that it turns with this ring.
                middleElement.SetParent(_transform);
                // Wraps the turn count: 3 + 1 gives 0.
                rotation = (int)Mathf.Repeat(rotation + 1f, 4f);
                // The linked ring writes this piece into its own slot for its own current
                // rotation.
                linkedCircle.SetMiddleElement(dynamicElements[rotation]);
                if (!fast)
                {
                    AudioManager.Instance.PlaySound("Click");
                    AudioManager.Instance.PlaySound("Rotate");
                    _transform.DOLocalRotate(new Vector3(0f, 0f, 90f * rotation), 0.6f).SetEase(Ease.InOutBack).OnComplete(delegate
                    {
                        controller.Check();
                    });
                }
                else
                {
                    // The fast path snaps the ring and checks at once. The controller uses it to
                    // scramble the rings at start.
                    _transform.localRotation = Quaternion.Euler(0f, 0f, 90f * rotation);
                    controller.Check();
                }
            }
        }

        public void SetMiddleElement(Transform element)
        {
            dynamicElements[rotation] = element;
            middleElement = element;
        }

        /// <summary>
        /// Solved only when the ring is unturned and every slot holds its required piece, compared
        /// index by index.
        /// </summary>
        public bool Valid()
        {
            if(rotation != 0)
            {
                return false;
            }
            for(int i = 0; i < dynamicElements.Length; i++)
            {
                if(!dynamicElements[i].Equals(requiredElements[i]))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
