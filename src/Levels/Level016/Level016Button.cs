/*
 * A button that cycles through sprites on each click, starting at a random one, and asks the
 * controller to check the combination after every change.
 */
using Game.Behaviours;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level016
{
    public class Level016Button : CacheBehaviour, IPointerClickHandler
    {
        public Sprite[] values;
        public int requiredIndex;
        public Level016Controller controller;

        private int _currentValueIndex;

        public override void Start()
        {
            base.Start();
            // int Random.Range excludes the upper bound, so the start index lies in 0 to Length-1;
            // values must not be empty.
            _currentValueIndex = Random.Range(0, values.Length);
            UpdateState();
        }

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            _currentValueIndex++;
            
            UpdateState();
            
            AudioManager.Instance.PlaySound("Button");
            
            controller.Check();
        }

        private void UpdateState()
        {
            // Wraps past the last sprite: with three sprites, a click from index 2 gives 3, which
            // becomes 0.
            if (_currentValueIndex >= values.Length)
            {
                _currentValueIndex = 0;
            }
            
            _spriteRenderer.sprite = values[_currentValueIndex];
        }

        public bool Valid()
        {
            return _currentValueIndex == requiredIndex;
        }
        
        public void TurnOff()
        {
            enabled = false;
        }
    }
}
