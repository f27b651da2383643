/*
 * Checks button presses against an ordered sequence and lights each correct one, completing the
 * level when the last is pressed; a wrong press resets the whole sequence.
 */
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level022
{
    public class Level021Controller : MonoBehaviour
    {
        public Level021Button[] sequence;

        /// <summary>
        /// Index of the next expected button in sequence.
        /// </summary>
        private int _currentButtonID;

        public void EnterButton(Level021Button button)
        {
            AudioManager.Instance.PlaySound("Button");

            // With sequence [A, B, C], pressing A gives index 1. Pressing C next does not match B,
            // so the index returns to 0 and all lights go out.
            if (sequence[_currentButtonID].Equals(button))
            {
                _currentButtonID++;
                
                button.TurnOn();

                if (_currentButtonID == sequence.Length)
                {
                    AudioManager.Instance.PlaySound("OpenDoors");
                    
                    for (int i = 0; i < sequence.Length; i++)
                    {
                        sequence[i].enabled = false;
                    }
                    
                    GameManager.Instance.CompleteLevel();
                }
            }
            else
            {
                AudioManager.Instance.PlaySound("Error");

                _currentButtonID = 0;

                for (int i = 0; i < sequence.Length; i++)
                {
                    sequence[i].TurnOff();
                }
            }
        }
    }
}
