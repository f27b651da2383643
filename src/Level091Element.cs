/*
 * Lets the player drag a tile one grid step at a time, pulling any connected tiles behind it like
 * a chain. OnPointerDown records the press position. Once the pointer has moved more than 45
 * pixels from that position, OnDrag picks a direction from the angle, calls MoveToCell and then
 * rebases the reference position. MoveToCell moves only into an existing, empty, unlocked cell
 * from the controller. It shifts each follower into the cell vacated ahead of it, then asks the
 * controller to check the solution.
 */
using Game.Helpers;
using UnityEngine;

public class Level091Element :  
    MonoBehaviour, UnityEngine.EventSystems.IPointerDownHandler, UnityEngine.EventSystems.IDragHandler
{
    public Level091Cell cell;
    public Level091Controller controller;
    public int defaultCellId;
    
    private Vector2 tapPosition;
    private float angle;

    public Level091Element[] connectedElements;

    void Start()
    {
        // Only a positive defaultCellId places the tile, so Start cannot place a tile in cell 0.
        if (defaultCellId > 0)
        {
            SetCell(controller.cells[defaultCellId]);
        }
    }

    /// <summary>
    /// Clears the old cell's back-reference before taking the new cell, so a cell never keeps
    /// pointing at a tile that has left it.
    /// </summary>
    public void SetCell(Level091Cell targetCell)
    {
        if (cell != null)
        {
            cell.element = null;
        }

        cell = targetCell;
        cell.element = this;
        transform.localPosition = new Vector3(cell.posX, cell.posY, -1f);
    }

    public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
    {
        tapPosition = eventData.position;
    }

    public void OnDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (Vector2.Distance(tapPosition, eventData.position) > 45f)
        {
            // tapPosition becomes start minus current, the reverse of the drag, and adding 180
            // degrees maps the angle to 0..360. A drag straight right gives atan2(0, negative) =
            // 180, plus 180 = 360. That value falls to the else branch and moves the tile right.
            tapPosition -= eventData.position;
            angle = Mathf.Atan2(tapPosition.y, tapPosition.x) * Mathf.Rad2Deg + 180f;
            if (angle >= 45f && angle <= 135f)
            {
                MoveToCell(cell.x, cell.y + 1);
            }
            else if (angle > 135f && angle <= 225f)
            {
                MoveToCell(cell.x - 1, cell.y);
            }
            else if (angle > 225f && angle <= 315f)
            {
                MoveToCell(cell.x, cell.y - 1);
            }
            else
            {
                MoveToCell(cell.x + 1, cell.y);
            }
            // Rebasing here means each further 45-pixel stretch of the same drag triggers another
            // step.
            tapPosition = eventData.position;
        }
    }

    private void MoveToCell(int x, int y)
    {
        Level091Cell targetCell = controller.GetCellByPosition(x, y);

        if (targetCell != null && targetCell.element == null && !targetCell.locked)
        {
            Game.Managers.AudioManager.Instance.PlaySound("Tick");

            Level091Cell followerCell = null;
            Level091Cell vacatedCell = this.cell;
            // Followers shift in array order: the first takes this tile's old cell, the second
            // takes the first follower's old cell, and so on.
            for (int i = 0; i < connectedElements.Length; i++)
            {
                followerCell = connectedElements[i].cell;
                connectedElements[i].SetCell(vacatedCell);
                vacatedCell = followerCell;
            }

            // When a follower now holds the old cell, the field is cleared first so that SetCell
            // does not empty it; a lone tile keeps it, so SetCell frees its old cell.
            if (connectedElements.Length > 0)
            {
                this.cell = null;
            }
            SetCell(targetCell);

            // The check runs only after a successful move.
            controller.CheckPuzzle();
        }
    }
}
