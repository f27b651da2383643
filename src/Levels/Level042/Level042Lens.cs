/*
 * A draggable lens that shows its overlay while held and keeps shifting the material's main
 * texture offset to follow the drag target.
 */
using Game.Behaviours;
using UnityEngine;

namespace Game.Levels.Level042 {
    public class Level042Lens : DragBehaviour {
        public Material lensMaterial;
        public GameObject lens;

        public override void OnPointerDownEvent() {
            UpdateLens();
            lens.SetActive(true);
        }

        public override void OnPointerUpEvent() {
            lens.SetActive(false);
        }

        public override void OnDragEvent() {
            UpdateLens();
        }

        private void UpdateLens() {
            // For example, a target at x 0.5, y 1.9 gives offset ((0.5 + 4.8 - 0.5) / 9.6, (1.9 +
            // 5 - 1.9) / 10) = (0.5, 0.5).
            lensMaterial.SetTextureOffset("_MainTex", new Vector2((dragTarget.position.x + 4.8f - 0.5f) / 9.6f, (dragTarget.position.y + 5f - 1.9f) / 10f));
        }
    }
}
