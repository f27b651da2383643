/*
 * Keeps a per-cube counter that starts at defaultValue and drops by one for each listed node pair
 * that a caller reports as linked. The cube is solved only when the counter is exactly zero. Every
 * change rewrites the TextMeshPro label, and Reset restores the start value.
 */
using Game.Managers;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace Game.Levels.Level101
{
    public class Level101MiniGameCube : MonoBehaviour
    {
        /// <summary>
        /// Node pairs that count for this cube. The order of the two nodes does not matter when
        /// matching.
        /// </summary>
        public List<Link> links;
        public int defaultValue;

        TextMeshPro _textMeshComponent;

        int _value;

        void Awake()
        {
            _textMeshComponent = GetComponent<TextMeshPro>();
            
            // Reset runs here so the label shows defaultValue before any link is drawn. It needs
            // the text component fetched just above.
            Reset();
        }

        public void DecreaseValue()
        {
            _value--;

            OnValueChanged();

            AudioManager.Instance.PlaySound("Digit");
        }

        public bool Valid()
        {
            return _value == 0;
        }

        public void Reset()
        {
            _value = defaultValue;

            OnValueChanged();
        }

        /// <summary>
        /// A pair listed twice decreases the value twice. Example: with defaultValue 2, one
        /// matching link gives 1, a second gives 0 and "OK", and a third gives -1 and "X".
        /// </summary>
        public void OnLinkActivated(Level101MiniGameNode nodeLeft, Level101MiniGameNode nodeRight)
        {
            foreach (var link in links)
            {
                if ((link.nodeLeft.Equals(nodeLeft) && link.nodeRight.Equals(nodeRight)) ||
                    (link.nodeLeft.Equals(nodeRight) && link.nodeRight.Equals(nodeLeft)))
                {
                    DecreaseValue();
                }
            }
        }

        void OnValueChanged()
        {
            if (_value > 0)
            {
                _textMeshComponent.text = $"{_value}";
            }
            else if (_value < 0)
            {
                _textMeshComponent.text = $"X";
            }
            else
            {
                _textMeshComponent.text = $"OK";
            }
        }

        [System.Serializable]
        public class Link
        {
            public Level101MiniGameNode nodeLeft;
            public Level101MiniGameNode nodeRight;
        }
    }
}
