/*
 * Tags a cube with one colour; Undefined is what empty cells report.
 */
using UnityEngine;

namespace Game.Levels.Level108 {

public class Level108Cube: MonoBehaviour
{
	
	public enum Color { Blue, Red, White, Yellow, Undefined }
	
	[SerializeField]
	private Color _color;
	
	public Color GetColor()
	{
		return _color;
	}
	
}

}
