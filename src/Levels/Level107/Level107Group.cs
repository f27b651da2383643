/*
 * Groups a set of points: hides them together, and tells the minigame once every point is fully
 * visible; its points accept clicks only while the minigame is idle.
 */
using UnityEngine;

namespace Game.Levels.Level107 {

public class Level107Group: MonoBehaviour
{
	
	[SerializeField]
	private Level107Point[] _points;
	
	[SerializeField]
	private Level107Minigame _minigame;

	public void HidePoints()
	{
		for (int i = 0; i < _points.Length; i++) {
			_points[i].Hide();
		}
	}
	
	public void Check()
	{
		for (int i = 0; i < _points.Length; i++) {
			if (!_points[i].Visible()) {
				return;
			}
		}
		
		_minigame.GroupActivated();
	}
	
	public bool Ready()
	{
		return !_minigame.Busy();
	}
	
}

}
