/*
 * Resizes a sprite line along its local y axis and keeps its width. The requested length is
 * clamped to 0.14–2 units, so a length of 0 still draws a 0.14 stub.
 */
using UnityEngine;

namespace Game.Levels.Level101
{
    public class Level101MiniGameLine : MonoBehaviour
    {
        SpriteRenderer _spriteComponent;

        void Awake()
        {
            _spriteComponent = GetComponent<SpriteRenderer>();
        }

        public void SetLength(float length)
        {
            _spriteComponent.size = new Vector2(_spriteComponent.size.x, Mathf.Clamp(length, 0.14f, 2f));
        }
    }
}
