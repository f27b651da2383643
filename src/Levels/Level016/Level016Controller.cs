/*
 * Completes the level once every button shows its required value, turning off all buttons first.
 */
using UnityEngine;
using Game.Managers;

namespace Game.Levels.Level016
{
    public class Level016Controller : MonoBehaviour
    {
        public Level016Button[] buttons;

        public void Check()
        {
            // The first invalid button ends the check; an empty array completes at once.
            for (int i = 0; i < buttons.Length; i++)
            {
                if (!buttons[i].Valid())
                {
                    return;
                }
            }

            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].TurnOff();
            }
            
            AudioManager.Instance.PlaySound("OpenDoors");
            GameManager.Instance.CompleteLevel();
        }
    }
}
