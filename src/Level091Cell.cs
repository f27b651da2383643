/*
 * Holds one grid cell's index, column, row, local position, locked flag and the element occupying
 * it.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;
public class Level091Cell 
{
    public int id;
    public int x;
    public int y;
    
    public float posX;
    public float posY;
    public bool locked;
    public Level091Element element;
}
