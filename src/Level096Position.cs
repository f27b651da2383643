/*
 * Holds one slot's current and required type and the figure it holds.
 */
using Game.Behaviours;
using UnityEngine;

public class Level096Position : MonoBehaviour
{
    public Level096Controller.Type currentType;
    public Level096Controller.Type requiredType;
    public Transform figure;
}
