/*
 * Opens the level once every keyhole reports itself unlocked. Each stick fades out and is
 * deactivated, then the success sound plays, and 0.7 seconds later the level is completed.
 */
using DG.Tweening;
using UnityEngine;
using Game.Behaviours;
using Game.Managers;
using System.Collections;

namespace Game.Levels.Level106
{
    public class Level106Controller : MonoBehaviour
    {
        public SpriteRenderer[] _sticks;
        public Level106Keyhole[] _locks;

        public void Check()
        {
            // Returns at the first locked keyhole, so nothing happens until the last one opens. An
            // empty _locks counts as all open.
            foreach (var keyhole in _locks)
            {
                if (!keyhole.Unlocked())
                {
                    return;
                }
            }

            foreach (var stick in _sticks)
            {
                stick.DOFade(0f, 0.5f).OnComplete(() => stick.gameObject.SetActive(false));
            }

            StartCoroutine(OpenCoroutine());
        }

        IEnumerator OpenCoroutine()
        {
            AudioManager.Instance.PlaySound("Success");

            yield return new WaitForSeconds(0.7f);

            AudioManager.Instance.PlaySound("OpenDoors");
            GameManager.Instance.CompleteLevel();
        }
    }
}
