/*
 * Event carrying a LevelData reference and a skip flag.
 */
using Game.Managers;
using Game.Data;

namespace Game
{
	public class LoadLevelEvent : IEvent
	{
		public LevelData level;
		public bool skip;
    }
}
