/*
 * Data for one frame: its size, its open side and its cell.
 */
using Game.Behaviours;

namespace Game.Levels.Level110 {

public class Level110Frame: CacheBehaviour
{
	
    public enum Side { Left, Top, Right, Bottom, None }

    public int size;
    public Side openedSide;

    public Level110Cell cell;
    
}

}
