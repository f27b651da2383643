/*
 * Moves a target transform with the pointer in world space, keeps it inside horizontal and
 * vertical local limits, and can lock it to one axis. Pointer down records the world tap point and
 * the target's starting local position. Each drag adds the pointer's travel since the tap to that
 * start, clamps the result and writes it back. A configured drag sound has its move speed set from
 * how far the target moved between drag events, and that speed goes to zero on pointer up or
 * disable. Subclasses hook in through the four virtual event methods.
 */
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Behaviours
{
    public abstract class DragBehaviour : CacheBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
    {
        public enum Position {
	
		    Left,
		    Right,
		    Top,
		    Bottom,
		    Middle
	    }

	    public enum Direction {
		    Vertical,
		    Horizontal,
		    Both
	    }
	
	    /// <summary>
	    /// x is the lowest and y the highest allowed local y of the target; horizontalLimits holds
	    /// the same for local x.
	    /// </summary>
	    public Vector2 verticalLimits;
	    public Vector2 horizontalLimits;
	    /// <summary>
	    /// Margin used by GetHorizontalPosition and GetVerticalPosition, so a target within this
	    /// distance of a limit counts as being at that edge.
	    /// </summary>
	    public float deltaPosition = 0.1f;
	    public Transform dragTarget;
	    public Direction dragDirection;
	
	    protected Vector3 _tapPosition;
	    protected Vector3 _targetInitialPosition;
	    protected Vector3 _dragPosition;
	    protected Vector3 _targetPosition;
	    protected Vector3 _previousPosition;
	    private Camera _camera;

	    public string onDragSound;
	    private AudioManager.SoundController _dragSoundController;

	    public float dragSoundSpeedMultiply = 20f;
        
	    public override void Start ()
	    {
		    base.Start ();
		    _camera = Camera.main;

		    _targetPosition = new Vector3 ();

		    if (onDragSound != null && onDragSound.Length > 0)
		    {
			    _dragSoundController = AudioManager.Instance.PerformSoundController(onDragSound);

			    if (_dragSoundController != null)
			    {
				    _dragSoundController.SetPlayOnMove(true);
			    }
		    }
	    }
        
	    public override void OnDisable()
	    {
		    if (_dragSoundController != null)
		    {
			    _dragSoundController.SetMoveSpeed(0f);
			    _dragSoundController.ResetOnMoveComplete();
		    }
	    }

	    #region IPointerDownHandler Interface
	    public void OnPointerDown (PointerEventData eventData)
	    {
		    OnPointerDownEvent ();

		    // Only the x and y of the tap and drag points are used, and z is taken from the
		    // target's starting local position.
		    _tapPosition = _camera.ScreenToWorldPoint (eventData.position);
		    _targetInitialPosition = dragTarget.localPosition;
		    _previousPosition = dragTarget.position;

		    OnPointerDownLateEvent ();
	    }
	    #endregion

	    #region IDragHandler Interface
	    public void OnDrag (PointerEventData eventData)
	    {
		    _dragPosition = _camera.ScreenToWorldPoint (eventData.position);

		    // Example: start x 1, tap at world x 2, pointer now at 3.5 gives 1 + 3.5 - 2 = 2.5,
		    // which becomes 2 when horizontalLimits is (0, 2).
		    _targetPosition.x = Mathf.Clamp (_targetInitialPosition.x + _dragPosition.x - _tapPosition.x,
			    horizontalLimits.x, horizontalLimits.y);
		    _targetPosition.y = Mathf.Clamp (_targetInitialPosition.y + _dragPosition.y - _tapPosition.y,
			    verticalLimits.x, verticalLimits.y);
		    _targetPosition.z = _targetInitialPosition.z;

		    // Both keeps both clamped axes, while Vertical and Horizontal put the locked axis back
		    // to its start value and undo its clamp.
		    switch (dragDirection) {
		    case Direction.Vertical:
			    _targetPosition.x = _targetInitialPosition.x;
			    break;
		    case Direction.Horizontal:
			    _targetPosition.y = _targetInitialPosition.y;
			    break;
		    }

		    if (_dragSoundController != null)
		    {
			    // Measured before the new position is applied, so the speed reflects the step made
			    // by the previous drag event, e.g. 0.05 units times 20 gives a speed of 1.
			    float speed = Vector2.Distance(_previousPosition, dragTarget.position) * dragSoundSpeedMultiply;
			    _previousPosition = dragTarget.position;

			    _dragSoundController.SetMoveSpeed(speed);
		    }
		
		    dragTarget.localPosition = _targetPosition;

		    OnDragEvent ();
	    }
	    #endregion

	    /// <summary>
	    /// Example: limits (-2, 2) and deltaPosition 0.1 give Left at x &lt;= -1.9, Right at x
	    /// &gt;= 1.9 and Middle otherwise; Left is tested first, so it wins if both ranges overlap.
	    /// </summary>
	    public Position GetHorizontalPosition()
	    {
		    Position currentPosition = Position.Middle;

		    if (dragTarget.localPosition.x <= horizontalLimits.x + deltaPosition) {
			    currentPosition = Position.Left;
		    } else if (dragTarget.localPosition.x >= horizontalLimits.y - deltaPosition) {
			    currentPosition = Position.Right;
		    }

		    return currentPosition;
	    }

	    public Position GetVerticalPosition()
	    {
		    Position currentPosition = Position.Middle;

		    if (dragTarget.localPosition.y <= verticalLimits.x + deltaPosition) {
			    currentPosition = Position.Bottom;
		    } else if (dragTarget.localPosition.y >= verticalLimits.y - deltaPosition) {
			    currentPosition = Position.Top;
		    }

		    return currentPosition;
	    }

	    #region IPointerUpHandler Interface
	    void IPointerUpHandler.OnPointerUp (PointerEventData eventData)
	    {
		    OnPointerUpEvent ();

		    if (_dragSoundController != null)
		    {
			    _dragSoundController.SetMoveSpeed(0f);
		    }
	    }
	    #endregion

	    public virtual void OnPointerUpEvent() { }
	    public virtual void OnPointerDownEvent() { }
	    public virtual void OnPointerDownLateEvent() { }
	    public virtual void OnDragEvent() { }
    }
}
