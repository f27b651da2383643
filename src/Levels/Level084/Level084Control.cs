/*
 * Moves power between two bottles on click, but only when no bottle is busy. It transfers as much
 * of the source's power as fits in the destination, then asks the controller to check the result
 * once the destination finishes filling.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level084 {

    public class Level084Control : CacheBehaviour, IPointerClickHandler {
        public Level084Bottle bottleSrc;
        public Level084Bottle bottleDst;
        public Level084Controller controller;

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData) {
            if (controller.Ready()) {
                AudioManager.Instance.PlaySound("Electricity");
                DOTween.Kill(_spriteRenderer);
                _spriteRenderer.color = Color.white;
                var freeSpace = bottleDst.GetFreeSpace();
                var sourcePower = bottleSrc.GetPower();
                var transferAmount = 0;
                // The amount is the smaller of the free space and the source power: with 5 free
                // slots and 3 units in the source, 3 units move.
                if (freeSpace < sourcePower) {
                    transferAmount = freeSpace;
                } else {
                    transferAmount = sourcePower;
                }
                bottleSrc.SetPower(bottleSrc.GetPower() - transferAmount, null);
                bottleDst.SetPower(bottleDst.GetPower() + transferAmount, () => {
                    controller.Check();
                });
                _spriteRenderer.DOFade(0f, 0.7f);
            }
        }
    }

}
