/*
 * Runs a sliding-symbol puzzle: cells hold symbols, empty slots hold SymbolNone, and links join
 * pairs of cells along a drawn path. A click finds a link to an empty neighbour, swaps the symbols
 * and moves the symbol object along that path. The minigame is disabled during the move, which
 * blocks clicks, and is then re-enabled and checked. When every cell holds its required symbol,
 * the panel slides out and the level completes.
 */
using DG.Tweening;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level098
{
  public class Level098Minigame : MonoBehaviour
  {
    public Level098Minigame.Link[] links;
    public Level098Cell[] cells;
    public Collider2D buttonCollider;

    private void Start()
    {
      // These fast moves set up the starting layout. Each one moves a symbol only if it has an
      // empty neighbour at that moment, so the order of the calls decides the layout.
      this.cells[5].Activate(true);
      this.cells[1].Activate(true);
      this.cells[2].Activate(true);
      this.cells[6].Activate(true);
      this.cells[7].Activate(true);
      this.cells[3].Activate(true);
      this.cells[8].Activate(true);
      this.cells[4].Activate(true);
      this.cells[0].Activate(true);
    }

    public void Show()
    {
      AudioManager.Instance.PlaySound("Toggle");
      this.buttonCollider.enabled = false;
      this.gameObject.SetActive(true);
      this.transform.DOLocalMoveX(0.0f, 1f).SetEase(Ease.OutBack);
    }

    public Level098Minigame.Link GetFreeLink(Level098Cell cell)
    {
      for (int index = 0; index < this.links.Length; ++index)
      {
        // A link qualifies when the given cell is on one side and the other side is empty; the
        // first such link in array order is used.
        if (this.links[index].cellItemRight.Equals(cell) && this.links[index].cellItemLeft.currentSymbol == Level098Minigame.Symbol.SymbolNone || this.links[index].cellItemLeft.Equals(cell) && this.links[index].cellItemRight.currentSymbol == Level098Minigame.Symbol.SymbolNone)
          return this.links[index];
      }
      return null;
    }

    public void SwapCells(Level098Minigame.Link link, bool fast)
    {
      Level098Cell source = null;
      Level098Cell destination = null;
      bool reversed = false;
      // The filled side is the source. reversed marks a right-to-left move, which needs the cached
      // left-to-right path reversed.
      if (link.cellItemLeft.currentSymbol != Level098Minigame.Symbol.SymbolNone)
      {
        source = link.cellItemLeft;
        destination = link.cellItemRight;
        reversed = false;
      }
      else
      {
        source = link.cellItemRight;
        destination = link.cellItemLeft;
        reversed = true;
      }
      Level098Minigame.Symbol currentSymbol = source.currentSymbol;
      // The destination was empty, so after the swap the source holds SymbolNone.
      source.currentSymbol = destination.currentSymbol;
      destination.currentSymbol = currentSymbol;
      // The moving object now belongs to the destination, and the source has none until another
      // symbol arrives.
      destination.symbolTransform = source.symbolTransform;
      source.symbolTransform = null;
      if (fast)
      {
        destination.symbolTransform.position = destination.transform.position;
      }
      else
      {
        AudioManager.Instance.PlaySound("Switch");
        Vector3[] fullPath = link.GetFullPath();
        if (reversed)
        {
          // A new array is built so that the shared cached path keeps its left-to-right order for
          // later moves.
          Vector3[] reversedPath = new Vector3[fullPath.Length];
          int reversedIndex = 0;
          for (int index = fullPath.Length - 1; index >= 0; --index)
          {
            reversedPath[reversedIndex] = fullPath[index];
            ++reversedIndex;
          }
          fullPath = reversedPath;
        }
        Debug.Log("Path ---");
        for (int index = 0; index < fullPath.Length; ++index)
          Debug.Log(fullPath[index]);
        Debug.Log("Endof path ---");
        // Cells ignore clicks while this is disabled, so no second move can start mid-animation.
        this.enabled = false;
        destination.symbolTransform.DOLocalPath(fullPath, 0.5f).OnComplete(() =>
        {
          this.enabled = true;
          this.Check();
        });
      }
    }

    public void Check()
    {
      for (int index = 0; index < this.cells.Length; ++index)
      {
        if (!this.cells[index].Valid())
          return;
      }
      // Staying disabled blocks further clicks while the panel leaves.
      this.enabled = false;
      AudioManager.Instance.PlaySound("Success");
      this.transform.DOLocalMoveX(10f, 1f).OnStart(() => AudioManager.Instance.PlaySound("Toggle")).SetDelay(1f).SetEase(Ease.InBack).OnComplete(() =>
      {
        this.gameObject.SetActive(false);
        AudioManager.Instance.PlaySound("OpenDoors");
        GameManager.Instance.CompleteLevel();
      });
    }

    [System.Serializable]
    public class Link
    {
      public Transform cellLeft;
      public Transform cellRight;
      public Level098Cell cellItemLeft;
      public Level098Cell cellItemRight;
      public Vector3[] path;
      private Vector3[] _fullPathCache;

      public Vector3[] GetFullPath()
      {
        // Built once on first use as the left cell position, the intermediate points, then the
        // right cell position, so two path points give four entries. Later changes to path or to
        // the cell positions are not picked up.
        if (this._fullPathCache == null)
        {
          this._fullPathCache = new Vector3[this.path.Length + 2];
          this._fullPathCache[0] = this.cellLeft.localPosition;
          for (int index = 0; index < this.path.Length; ++index)
            this._fullPathCache[index + 1] = this.path[index];
          this._fullPathCache[this.path.Length + 1] = this.cellRight.localPosition;
        }
        return this._fullPathCache;
      }
    }

    public enum Symbol
    {
      SymbolA,
      SymbolD,
      SymbolE,
      SymbolM,
      SymbolO,
      SymbolP,
      SymbolY,
      SymbolZ,
      SymbolNone,
    }
  }
}
