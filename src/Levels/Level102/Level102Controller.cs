/*
 * Steps through a list of presets one at a time. When a preset reports itself solved, the matching
 * lamp lights after that preset's delay. The preset is then hidden, and the next one is shown and
 * checked. After the last preset the whole panel slides away and the level is completed.
 */
using DG.Tweening;
using Game.Managers;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Levels.Level102
{
    public class Level102Controller : MonoBehaviour
    {
        int _currentPresetIndex;

        public List<Level102Preset> presets;
        public List<SpriteRenderer> lamps;
        public Sprite lampActiveSprite;

        void Start()
        {
            // Checking at start lets an already-solved first layout advance.
            presets[_currentPresetIndex].Check();
        }

        public void OnPresetActivated(float delay)
        {
            StartCoroutine(SwitchCoroutine(delay));
        }

        IEnumerator SwitchCoroutine(float delay)
        {
            yield return new WaitForSeconds(delay);

            // lamps is indexed like presets, so it needs at least as many entries.
            lamps[_currentPresetIndex].sprite = lampActiveSprite;
            AudioManager.Instance.PlaySound("Success");

            yield return new WaitForSeconds(0.5f);

            presets[_currentPresetIndex].gameObject.SetActive(false);

            _currentPresetIndex++;

            if (_currentPresetIndex < presets.Count)
            {
                presets[_currentPresetIndex].gameObject.SetActive(true);
                presets[_currentPresetIndex].Check();
            }
            else
            {
                // Steps back to the last preset so it stays visible while the panel slides 10
                // units along x and is then deactivated.
                _currentPresetIndex--;
                presets[_currentPresetIndex].gameObject.SetActive(true);

                transform.DOLocalMoveX(10f, 1f).OnComplete(() =>
                {
                    gameObject.SetActive(false);

                    AudioManager.Instance.PlaySound("OpenDoors");
                    GameManager.Instance.CompleteLevel();
                }).SetEase(Ease.InBack).SetDelay(0.2f).OnStart(() => {
                    AudioManager.Instance.PlaySound("Toggle");
                });
            }
        }
    }
}
