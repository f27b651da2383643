/*
 * Runs a line-drawing minigame: pressing near an Initial node starts a line from it, dragging
 * stretches the current node's line, and lifting the pointer wipes the attempt unless the puzzle
 * is already solved. Lines come from a pool of 64 prefab instances, and lines in use are tracked
 * so that release can return them all. Linked node pairs are forwarded to the cubes, and Check
 * completes the level once every cube is valid.
 */
using System.Collections.Generic;
using DG.Tweening;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level101
{
  public class Level101MiniGameController : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
  {
    public Level101MiniGameLine linePrefab;
    public Transform linesCacheGroup;
    public List<Level101MiniGameCube> cubes;
    public Collider2D buttonCollider;
    public GameObject activeCircle;
    private Queue<Level101MiniGameLine> _linesCache;
    private Queue<Level101MiniGameLine> _usedLinesQueue;
    private List<Level101MiniGameNode> _nodesList;
    private Level101MiniGameNode _currentNode;
    private bool _completed;

    private void Awake()
    {
      // All 64 lines are created up front and parked inactive under linesCacheGroup.
      int poolSize = 64;
      this._usedLinesQueue = new Queue<Level101MiniGameLine>();
      this._linesCache = new Queue<Level101MiniGameLine>();
      for (int index = 0; index < poolSize; ++index)
      {
        Level101MiniGameLine line = Object.Instantiate(this.linePrefab);
        line.gameObject.SetActive(false);
        this.EnqueueLine(line);
      }
      this._nodesList = new List<Level101MiniGameNode>();
      // Only direct children that carry a node component are gathered.
      for (int index = 0; index < this.transform.childCount; ++index)
      {
        Level101MiniGameNode node = this.transform.GetChild(index).GetComponent<Level101MiniGameNode>();
        if (node != null)
          this._nodesList.Add(node);
      }
    }

    public void Show()
    {
      AudioManager.Instance.PlaySound("Toggle");
      this.buttonCollider.enabled = false;
      this.gameObject.SetActive(true);
      this.transform.DOLocalMoveX(0.0f, 1f).SetEase(Ease.OutBack);
    }

    public void Check()
    {
      foreach (Level101MiniGameCube cube in this.cubes)
      {
        if (!cube.Valid())
          return;
      }
      // Setting _completed stops press, drag and release handling from altering the solved
      // drawing.
      this._completed = true;
      this.activeCircle.SetActive(true);
      AudioManager.Instance.PlaySound("Success");
      this.transform.DOLocalMoveX(10f, 1f).OnStart(() => AudioManager.Instance.PlaySound("Toggle")).SetDelay(1f).SetEase(Ease.InBack).OnComplete(() =>
      {
        this.gameObject.SetActive(false);
        AudioManager.Instance.PlaySound("OpenDoors");
        GameManager.Instance.CompleteLevel();
      });
    }

    public Level101MiniGameLine DequeueLine()
    {
      // Taking a line while the pool is empty makes Queue.Dequeue throw, so at most 64 lines can
      // be in use during one attempt.
      Level101MiniGameLine line = this._linesCache.Dequeue();
      line.gameObject.SetActive(true);
      // Recording the line here is what lets OnPointerUp return every line of the attempt to the
      // pool.
      this._usedLinesQueue.Enqueue(line);
      return line;
    }

    public void EnqueueLine(Level101MiniGameLine line)
    {
      this._linesCache.Enqueue(line);
      line.gameObject.SetActive(false);
      line.transform.SetParent(this.linesCacheGroup);
    }

    public void ActivateNode(Level101MiniGameNode node)
    {
      this._currentNode = node;
      this._currentNode.AppendLine();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
      this._currentNode = null;
      if (this._completed)
        return;
      // Nodes, lines and cubes are all reset, so each press starts from scratch.
      foreach (Level101MiniGameNode node in this._nodesList)
        node.Reset();
      while (this._usedLinesQueue.Count > 0)
        this.EnqueueLine(this._usedLinesQueue.Dequeue());
      foreach (Level101MiniGameCube cube in this.cubes)
        cube.Reset();
    }

    public void OnDrag(PointerEventData eventData)
    {
      if (this._completed || this._currentNode == null)
        return;
      this._currentNode.UpdateLineLength((Vector2) eventData.pointerCurrentRaycast.worldPosition);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
      if (this._completed)
        return;
      foreach (Level101MiniGameNode node in this._nodesList)
      {
        // Any Initial node within 0.4 world units of the press is activated; if several qualify,
        // the last one activated becomes current.
        if (node.type == Level101MiniGameNode.Type.Initial && Vector2.Distance((Vector2) node.transform.position, (Vector2) eventData.pointerCurrentRaycast.worldPosition) <= 0.4f)
        {
          this.ActivateNode(node);
          AudioManager.Instance.PlaySound("Click");
        }
      }
    }

    public void OnLinked(Level101MiniGameNode nodeLeft, Level101MiniGameNode nodeRight)
    {
      foreach (Level101MiniGameCube cube in this.cubes)
        cube.OnLinkActivated(nodeLeft, nodeRight);
    }
  }
}
