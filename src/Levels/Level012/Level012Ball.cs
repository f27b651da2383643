/*
 * Once the linked item is placed, a click lights the ball's shine and plays four lightning
 * flashes. The last flash also drops and fades the lock, and when that fade ends the level
 * completes.
 */
using System.Collections;
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level012
{
    public class Level012Ball : CacheBehaviour, IPointerClickHandler
    {
        public Level012Item item;
        public SpriteRenderer shine;
        public GameObject lighting;
        public SpriteRenderer lockRenderer;

        public Vector3[] lightingRotations;
        public Vector3[] lightingPositions;
        private int lightingIndex = 0;

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            // Clicks made before the item's move tween has finished do nothing, because Placed
            // turns true only when that tween completes.
            if (item.Placed())
            {
                shine.gameObject.SetActive(true);

                shine.DOFade(1f, .5f);

                enabled = false;

                StartCoroutine(LightingCoroutine());
            }
        }

        private IEnumerator LightingCoroutine()
        {
            // Runs four steps, for indices 0 to 3, so both pose arrays need at least four entries.
            // Each step lasts 0.6 s: 0.5 s shown and 0.1 s hidden.
            while (lightingIndex < 4)
            {
                lighting.transform.localPosition = lightingPositions[lightingIndex];
                lighting.transform.localRotation = Quaternion.Euler(lightingRotations[lightingIndex]);

                // The fourth step starts about 1.8 s in. The lock slides 2 units down and fades
                // over 1 s, so the level completes roughly 2.8 s after the click, after the last
                // flash has ended.
                if (lightingIndex == 3)
                {
                    AudioManager.Instance.PlaySound("Chain");

                    lockRenderer.transform.DOLocalMoveY(lockRenderer.transform.localPosition.y - 2f, 1f).SetEase(Ease.InExpo);
                    lockRenderer.DOFade(0f, 1f).SetEase(Ease.InExpo).OnComplete(delegate
                    {
                        AudioManager.Instance.PlaySound("OpenDoors");
                        GameManager.Instance.CompleteLevel();
                    });
                }

                lighting.SetActive(true);
                AudioManager.Instance.PlaySound("Zap");
                yield return new WaitForSeconds(.5f);

                lighting.SetActive(false);
                yield return new WaitForSeconds(.1f);
                lightingIndex++;
            }
        }
    }
}
