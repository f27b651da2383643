/*
 * A slot in a sliding puzzle: clicking a cell that holds a symbol asks the minigame for a link to
 * an empty neighbour and moves the symbol there. Valid reports whether the slot holds its required
 * symbol.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level098
{
  public class Level098Cell : MonoBehaviour, IPointerClickHandler
  {
    public Level098Minigame.Symbol currentSymbol;
    public Level098Minigame.Symbol requiredSymbol;
    public Transform symbolTransform;
    public Level098Minigame controller;

    public void Activate(bool fastFlag)
    {
      // Empty cells, and cells whose symbol object has already left, cannot move.
      if (this.currentSymbol == Level098Minigame.Symbol.SymbolNone || this.symbolTransform == null)
        return;
      Level098Minigame.Link freeLink = this.controller.GetFreeLink(this);
      if (freeLink == null)
        return;
      this.controller.SwapCells(freeLink, fastFlag);
    }

    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
      if (!this.controller.enabled)
        return;
      this.Activate(false);
    }

    public bool Valid()
    {
      return this.currentSymbol == this.requiredSymbol;
    }
  }
}
