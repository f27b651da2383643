using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level039 {
    /// <summary>
    /// Completes the level once every picture part has been placed.
    /// </summary>
    public class Level039Controller : MonoBehaviour {
        public Level039PicturePart[] parts;

        public void CheckPicture() {
            for (int i = 0; i < parts.Length; i++) {
                if (!parts[i].Placed()) {
                    return;
                }
            }

            AudioManager.Instance.PlaySound("OpenDoors");
            GameManager.Instance.CompleteLevel();
        }
    }
}
