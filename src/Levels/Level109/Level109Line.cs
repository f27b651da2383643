/*
 * A line whose colour counts its remaining uses: each step lowers Red to White to Blue, clamped at
 * Blue, and a reset restores the colour it had in Start.
 */
using UnityEngine;
using Game.Behaviours;

namespace Game.Levels.Level109 {
public class Level109Line: CacheBehaviour
{
	
    public enum LineColor { Blue, White, Red }

    public LineColor color;
    public Level109Minigame controller;

    private LineColor _defaultColor;

    public override void Start()
    {
		base.Start();
		
        _defaultColor = color;
    }

	public void DecreaseColor()
    {
		color = (LineColor)Mathf.Clamp((int)color - 1, 0, 2);
        _spriteRenderer.color = controller.GetColorByValue(color);
    }
    
	public void ResetColor()
	{
		color = _defaultColor;
       _spriteRenderer.color = controller.GetColorByValue(color);
	}
	
}

}
