/*
 * On the first click, turns off the collider, tilts the picture 30 degrees about z over one second
 * and plays a creak; with the collider off it reacts only once.
 */
using Game.Levels.Level001;
using UnityEngine;
using UnityEngine.EventSystems;
using Game.Behaviours;
using Game.Managers;
using DG.Tweening;

namespace Game.Levels.Level064 {
    public class Level064Picture : CacheBehaviour, IPointerClickHandler {
        void IPointerClickHandler.OnPointerClick(PointerEventData eventData) {
            _collider2D.enabled = false;
            _transform.DOLocalRotate(new Vector3(0, 0, 30), 1, RotateMode.Fast);
            AudioManager.Instance.PlaySound("Creak");
        }
    }
}
