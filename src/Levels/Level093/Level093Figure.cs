/*
 * Holds a figure's weight, which the weigher reads, and swaps its sprite through the
 * SpriteRenderer fetched in Awake.
 */
using Game.Behaviours;
using UnityEngine;

namespace Game.Levels.Level093
{
    public class Level093Figure : MonoBehaviour
    {
        public float weight = 0;
        
        private SpriteRenderer _renderer;

        void Awake()
        {
            _renderer = GetComponent<SpriteRenderer>();
        }

        public void SetSprite(Sprite view)
        {
            _renderer.sprite = view;
        }
    }
}
