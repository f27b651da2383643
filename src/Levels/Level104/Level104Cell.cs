/*
 * A two-state pipe tile. A click squashes it, swaps to the other configuration and its view,
 * expands it again and asks the controller to re-check the circuit. Each configuration lists the
 * sides open to a connection. links holds the grid neighbours that the controller fills in at
 * start.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level104
{
    public class Level104Cell : MonoBehaviour, IPointerDownHandler
    {
        public List<Configuration> configurations;

        public List<GameObject> configurationViews;
        public Level104Controller controller;

        /// <summary>
        /// Flipped between 0 and 1 only, so configurations and configurationViews need two entries
        /// each.
        /// </summary>
        int _currentConfigurationIndex;
        bool _active = true;

        public List<Link> links = new List<Link>();

        public Configuration CurrentConfiguration { get { return configurations[_currentConfigurationIndex]; } }

        public void OnPointerDown(PointerEventData eventData)
        {
            // Ignoring clicks while the tile tweens keeps one flip from starting inside another.
            // TurnOff blocks clicks for good after a win.
            if (!DOTween.IsTweening(transform) && _active)
            {
                transform.DOScaleX(0.2f, 0.25f).OnComplete(() =>
                {
                    SwitchConfiguration();
                    AudioManager.Instance.PlaySound("Flip");

                    transform.DOScaleX(1f, 0.25f).OnComplete(() =>
                    {
                        controller.Check();
                    });
                });
            }
        }

        public void SwitchConfiguration()
        {
            configurationViews[_currentConfigurationIndex].SetActive(false);

            _currentConfigurationIndex ^= 1;

            configurationViews[_currentConfigurationIndex].SetActive(true);
        }

        public bool DirectionOpened(Direction direction)
        {
            if (CurrentConfiguration.openedDirections.Contains(direction))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// incomeDirection is the direction travelled to reach this cell, so the opposite side must
        /// be open. Arriving by moving Right requires this cell's Left side to be open.
        /// </summary>
        public bool CanConnectFromDirection(Direction incomeDirection)
        {
            if (CurrentConfiguration.openedDirections.Contains(GetReverseDirection(incomeDirection)))
            {
                return true;
            }

            return false;
        }

        public static Direction GetReverseDirection(Direction direction)
        {
            // Adds two sides around the four-value cycle: Top (0) becomes Bottom (2), and Left (3)
            // gives Repeat(5, 4) = 1, which is Right.
            return (Direction)Mathf.Repeat((int)direction + 2, 4); 
        }

        public void TurnOff()
        {
            _active = false;
        }

        [System.Serializable]
        public struct Configuration
        {
            public List<Direction> openedDirections;
        }

        public enum Direction
        {
            Top,
            Right,
            Bottom,
            Left,
        }

        /// <summary>
        /// Not serializable, because links are only built at runtime.
        /// </summary>
        public struct Link
        {
            public Direction direction;
            public Level104Cell cell;
        }
    }
}
