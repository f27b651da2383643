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
            // localEulerAngles.z is read in the range 0 to 360, so a turn past 100 in either
            // direction can satisfy this.
            if(_transform.localEulerAngles.z >= 100) {
                enabled = false;
                safe.ActivateLight();
                _collider2D.enabled = false;
            }
        }
    }
}
