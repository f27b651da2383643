using Game.Levels.Level001;
using UnityEngine;
using UnityEngine.EventSystems;
using Game.Behaviours;
using Game.Managers;
using DG.Tweening;

namespace Game.Levels.Level064 {
    /// <summary>
    /// Turning the handle to 100 degrees or more lights one lamp on the safe, once.
    /// </summary>
    public class Level064Handle : RotateBehaviour {
        public Level064Safe safe;

        public override void OnRotateEvent() {
            // The angle is read from limitZeroAngle in the range -180 to 180, so it takes a
            // counterclockwise turn of 100 degrees or more; a small turn the other way is negative.
            if(GetNormalizedAngle() >= 100) {
                enabled = false;
                safe.ActivateLight();
                _collider2D.enabled = false;
            }
        }
    }
}
