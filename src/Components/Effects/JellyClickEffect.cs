/*
 * Plays a wobbling punch-scale on each click. A tween that is still running is completed first, so
 * its scale settles before the new 0.8 second punch with 5 vibrations starts.
 */
using Game.Behaviours;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace Game.Components.Effects
{
    public class JellyClickEffect : CacheBehaviour, IPointerClickHandler
    {
        private Tween _tween;
        
        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            if (_tween != null)
            {
                _tween.Complete();
            }

            _tween = _transform.DOPunchScale(new Vector3(0.1f, -0.2f, 0f), 0.8f, 5);
        }
    }
}
