/*
 * Sends percentage to the sprite's shader as _WhitePercentage every frame through a property
 * block, so changes show at once. The block is read first each frame, so other values set on it
 * are kept.
 */
using UnityEngine;

namespace Game.Components
{
    public class SelectableSprite : MonoBehaviour
    {
        public float percentage;
		
        private SpriteRenderer _renderer;
        private MaterialPropertyBlock _materialPropertyBlock;

        private void Awake()
        {
            _renderer = GetComponent<SpriteRenderer>();
            _materialPropertyBlock = new MaterialPropertyBlock();
        }

        private void Update()
        {
            _renderer.GetPropertyBlock(_materialPropertyBlock);
            _materialPropertyBlock.SetFloat("_WhitePercentage", percentage);
            _renderer.SetPropertyBlock(_materialPropertyBlock);
        }
    }
}
