/*
 * Holds a level's id, path and progress state, and stores the state as an int in PlayerPrefs under
 * the id padded to three digits. For example, id 7 uses "Level007.State". Complete and Open write
 * to storage at once.
 */
using UnityEngine;
using System;
namespace Game.Data
{
    [Serializable]
    public class LevelData
    {
        public enum State
        {
            Closed,
            Opened,
            Completed
        }

        public int id;
        public string path;
        public State state;

        public void Save()
        {
            PlayerPrefs.SetInt(string.Format("Level{0:D3}.State", id), (int)state);
        }
        public void Load()
        {
            int defaultState = (int)State.Closed;
            // With no saved state, level 1 starts Opened and every other level starts Closed.
            if(id == 1)
            {
                defaultState = (int)State.Opened;
            }
            state = (State)PlayerPrefs.GetInt(string.Format("Level{0:D3}.State", id), defaultState);
        }
        public void Complete() //Mark as completed
        {
            state = State.Completed;
            Save();
        }
        public void Open() //Mark as unlocked
        {
            // Only a Closed level moves to Opened, so opening a Completed level never downgrades
            // it, though it is still saved.
            if(state == State.Closed)
            {
                state = State.Opened;
            }
            Save();
        }
    }
}
