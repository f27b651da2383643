/*
 * Runs a one-stroke line puzzle: pressing on a dot starts a stroke, dragging onto the next dot of
 * a group walks that group's line and lowers its colour, and releasing before every line is Blue
 * plays an error and resets them all. While dragging, a dotted line stretches from the current dot
 * to the pointer. When all child lines reach Blue the puzzle locks, slides out and completes the
 * level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;

namespace Game.Levels.Level109 {
	
public class Level109Minigame: CacheBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
	
    [System.Serializable]
    public class Group
    {
        public Level109Dot dotSrc;
        public Level109Dot dotDst;
        public Level109Line line;
    }

	public Color[] colors;
    public Group[] groups;
	
	public Transform dottedLineTransform;
	public SpriteRenderer dottedLineRenderer;

	private bool _completed;
    private List<Level109Dot> _dots;
    private List<Level109Line> _lines;

	private Level109Dot _currentDot;

    private Vector2 _dottedLineSize = new Vector2(0f, 0.12f);
	private Vector3 _dottedLineRotation = new Vector3(0f, 0f, 0f);
	
	public override void Start()
	{
		base.Start();
		
		_completed = false;
		
        _dots = new List<Level109Dot>();
        _lines = new List<Level109Line>();

		// Dots and lines are gathered from direct children only; Check tests every gathered line,
		// not only those in groups.
		for(int i = 0; i < _transform.childCount; i++) {
		    Level109Dot dot = _transform.GetChild(i).GetComponent<Level109Dot>();
		    if (dot != null) {
		        _dots.Add(dot);
		    }

		    Level109Line line = _transform.GetChild(i).GetComponent<Level109Line>();
		    if (line != null) {
		        _lines.Add(line);
		    }
		}
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		Level109Dot dot = FindDotAtPosition(eventData.pointerCurrentRaycast.worldPosition);
		if (dot != null) {
		    SetDot(dot);
		}
    }
	
    public void OnPointerUp(PointerEventData eventData)
    {
    	_currentDot = null;
    
		// Once completed, the lines keep their colours; the dotted line is collapsed in every
		// case.
		if (!_completed) {
			AudioManager.Instance.PlaySound("Error");
			for(int i = 0; i < _lines.Count; i++) {
				_lines[i].ResetColor();
			}
		}
		
		_dottedLineSize.x = 0f;
		dottedLineRenderer.size = _dottedLineSize;
    }
    
    public void OnDrag(PointerEventData eventData)
    {
		if (_completed) {
			return;
		}

		// Dragging uses a tighter 0.3 radius than the 0.5 used when pressing.
		Level109Dot dot = FindDotAtPosition(eventData.pointerCurrentRaycast.worldPosition, 0.3f);
		
		if (_currentDot != null) {
			_dottedLineSize.x = Vector2.Distance(_currentDot.transform.position, eventData.pointerCurrentRaycast.worldPosition);
			dottedLineRenderer.size = _dottedLineSize;
			
			Vector2 dir = _currentDot.transform.position - eventData.pointerCurrentRaycast.worldPosition;
			
			// dir points from the pointer back to the dot, so 180 degrees is added to aim at the
			// pointer; e.g. a pointer to the right of the dot gives dir (-d, 0), atan2 = 180,
			// total 360, which is 0.
			_dottedLineRotation.z = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg + 180f;
			dottedLineTransform.localEulerAngles = _dottedLineRotation;
		}
		
		if (dot != null && _currentDot != null) {
			Group group = GetGroup(_currentDot, dot);
			
			// A missing or used-up line leaves the stroke on the current dot.
			if (group == null || group.line.color == Level109Line.LineColor.Blue) {
				return;	
			}
			
			group.line.DecreaseColor();
			
			SetDot(dot);
			Check();
		}
    }
	
	private void SetDot(Level109Dot dot)
	{
		AudioManager.Instance.PlaySound("Tap");
		_currentDot = dot;
		
		// z = -0.2 keeps the dotted line in front, and its length restarts at zero from the new
		// dot.
		dottedLineTransform.localPosition = new Vector3(dot.transform.localPosition.x, dot.transform.localPosition.y, -0.2f);
		
		_dottedLineSize.x = 0f;
		dottedLineRenderer.size = _dottedLineSize;
	}
	
	private Level109Dot FindDotAtPosition(Vector2 position, float distance = 0.5f)
	{
	    for(int i = 0; i < _dots.Count; i++) {
	        if (_dots[i].OverlapsPoint(position, distance)) {
	            return _dots[i];
	        }
	    }
	    
	    return null;
	}
	
    private Group GetGroup(Level109Dot sourceDot, Level109Dot destinationDot)
    {
		for(int i = 0; i < groups.Length; i++) {
		    // Matching is ordered, so a line is walked only from its dotSrc to its dotDst.
		    if (groups[i].dotSrc.Equals(sourceDot) &&
		       groups[i].dotDst.Equals(destinationDot)) {
		        return groups[i];
		    }
		}
		
		return null;
    }
    
    public Color GetColorByValue(Level109Line.LineColor color)
	{
		// colors is indexed by the enum value, so it needs entries for Blue, White and Red at 0, 1
		// and 2.
		return colors[(int)color];
	}
	
	private void Check()
	{
		for(int i = 0; i < _lines.Count; i++) {
			if (_lines[i].color != Level109Line.LineColor.Blue) {
				return;
			}
		}
		
		_completed = true;
		
		StartCoroutine(CompleteAction());
	}

	private IEnumerator CompleteAction()
	{
		AudioManager.Instance.PlaySound("Success");

		yield return new WaitForSeconds(0.5f);
		
		AudioManager.Instance.PlaySound("Toggle");

		transform.DOLocalMoveX(10f, 1f)
			.SetEase(Ease.InBack)
			.OnComplete(()=>
			{
				gameObject.SetActive(false);
				AudioManager.Instance.PlaySound("OpenDoors");
				GameManager.Instance.CompleteLevel();
			});
		
	}
	
}

}
