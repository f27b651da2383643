/*
 * Completes the level once every handle is past its threshold at the same moment, freezing all
 * handles first.
 */
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level014
{
    public class Level014Controller : MonoBehaviour
    {
        public Level014Handle[] handles;
        
        public void CheckHandles()
        {
            // The first handle that is not activated stops the check; with an empty array the
            // level completes at once.
            for (int i = 0; i < handles.Length; i++)
            {
                if (!handles[i].Activated())
                {
                    return;
                }
            }

            for (int i = 0; i < handles.Length; i++)
            {
                handles[i].TurnOff();
            }
            
            AudioManager.Instance.PlaySound("OpenDoors");
            GameManager.Instance.CompleteLevel();
        }
    }
}
