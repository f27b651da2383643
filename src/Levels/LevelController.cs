using Game.Components;
using Game.Data;
using UnityEngine;

namespace Game.Levels
{
    /// <summary>
    /// The root of a level prefab: holds the level's data, handed in by GameManager, and its exit,
    /// which stays shut until the level is completed.
    /// </summary>
    public class LevelController : MonoBehaviour
    {
        public Corridor corridor;

        private LevelData _levelData;

        private void Awake()
        {
            corridor.Disable();
        }

        public LevelData GetLevelData()
        {
            return _levelData;
        }

        public void SetLevelData(LevelData levelData)
        {
            _levelData = levelData;
        }
    }
}
