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
      // Builds a fixed pool of 64 lines up front. DequeueLine throws once all are in use within
      // one drag.
      int num = 64;
      this._usedLinesQueue = new Queue<Level101MiniGameLine>();
      this._linesCache = new Queue<Level101MiniGameLine>();
      for (int index = 0; index < num; ++index)
      {
        Level101MiniGameLine level101MiniGameLine = Object.Instantiate<Level101MiniGameLine>(this.linePrefab);
        level101MiniGameLine.gameObject.SetActive(false);
        this.EnqueueLine(level101MiniGameLine);
      }
      this._nodesList = new List<Level101MiniGameNode>();
      // Only direct children carrying a node component become nodes.
      for (int index = 0; index < this.transform.childCount; ++index)
      {
        Level101MiniGameNode component = this.transform.GetChild(index).GetComponent<Level101MiniGameNode>();
        if ((Object) component != (Object) null)
          this._nodesList.Add(component);
      }
    }

    public void Show()
    {
      AudioManager.Instance.PlaySound("Toggle");
      this.buttonCollider.enabled = false;
      this.gameObject.SetActive(true);
      this.transform.DOLocalMoveX(0.0f, 1f).SetEase<Tweener>(Ease.OutBack);
    }

    public void Check()
    {
      foreach (Level101MiniGameCube cube in this.cubes)
      {
        if (!cube.Valid())
          return;
      }
      this._completed = true;
      this.activeCircle.SetActive(true);
      AudioManager.Instance.PlaySound("Success");
      this.transform.DOLocalMoveX(10f, 1f).OnStart<Tweener>((TweenCallback) (() => AudioManager.Instance.PlaySound("Toggle"))).SetDelay<Tweener>(1f).SetEase<Tweener>(Ease.InBack).OnComplete<Tweener>((TweenCallback) (() =>
      {
        this.gameObject.SetActive(false);
        AudioManager.Instance.PlaySound("OpenDoors");
        GameManager.Instance.CompleteLevel();
      }));
    }

    public Level101MiniGameLine DequeueLine()
    {
      Level101MiniGameLine level101MiniGameLine = this._linesCache.Dequeue();
      level101MiniGameLine.gameObject.SetActive(true);
      this._usedLinesQueue.Enqueue(level101MiniGameLine);
      return level101MiniGameLine;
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

    /// <summary>
    /// Releasing the pointer before completion discards the whole attempt: nodes and cubes reset
    /// and every used line goes back to the pool.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
      this._currentNode = (Level101MiniGameNode) null;
      if (this._completed)
        return;
      foreach (Level101MiniGameNode nodes in this._nodesList)
        nodes.Reset();
      while (this._usedLinesQueue.Count > 0)
        this.EnqueueLine(this._usedLinesQueue.Dequeue());
      foreach (Level101MiniGameCube cube in this.cubes)
        cube.Reset();
    }

    public void OnDrag(PointerEventData eventData)
    {
      if (this._completed || !((Object) this._currentNode != (Object) null))
        return;
      this._currentNode.UpdateLineLength((Vector2) eventData.pointerCurrentRaycast.worldPosition);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
      if (this._completed)
        return;
      foreach (Level101MiniGameNode nodes in this._nodesList)
      {
        // The drag starts only within 0.4 world units of an Initial node. If several are that
        // close, the last one checked becomes current.
        if (nodes.type == Level101MiniGameNode.Type.Initial && (double) Vector2.Distance((Vector2) nodes.transform.position, (Vector2) eventData.pointerCurrentRaycast.worldPosition) <= 0.4f)
        {
          this.ActivateNode(nodes);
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
