/*
 * One layout of the Level102 puzzle. Check spreads activation from rootCell and unlocks the cells
 * for input if any target cell is still off. Once every target is on, it optionally plays the
 * power-up run and tells the controller, passing its activationDelay. An empty targetCells counts
 * as solved.
 */
using Game.Managers;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Levels.Level102
{
    public class Level102Preset : MonoBehaviour
    {
        public bool Locked { get; set; }
        public Level102Cell rootCell;
        public List<Level102Cell> targetCells;
        public Level102Controller controller;
        public bool activationRequired;
        public float activationDelay;

        public void Check()
        {
            rootCell.CheckCell();

            foreach (var cell in targetCells)
            {
                if (!cell.Activated())
                {
                    Locked = false;
                    return;
                }
            }

            if (activationRequired)
            {
                AudioManager.Instance.PlaySound("Electricity");
                StartCoroutine(rootCell.TurnOnLinkedCells());
            }
            
            controller.OnPresetActivated(activationDelay);
        }
    }
}
