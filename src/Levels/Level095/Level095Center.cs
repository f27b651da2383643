using Game.Behaviours;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace Game.Levels.Level095
{
    /// <summary>
    /// Rotates the centre piece 90° per click, ignoring clicks while it is tweening or the
    /// controller is disabled. The controller reads the step count, 0 to 3, to decide which dynamic
    /// links are open.
    /// </summary>
    public class Level095Center : CacheBehaviour, IPointerClickHandler
    {
        public Level095Controller controller;

        private int _rotation;

        public int GetRotation()
        {
            return _rotation;
        }

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            if (!DOTween.IsTweening(_transform) && controller.enabled) {
                AudioManager.Instance.PlaySound("Rotate");
                _rotation = (int)Mathf.Repeat(++_rotation, 4);
                _transform.DOLocalRotate(new Vector3(0, 0, _rotation * 90), 0.5f).SetEase(Ease.InBack);
            }
        }
    }
}
