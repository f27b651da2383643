/*
 * Coordinates the bottle puzzle. It fills the starting bottle to 8 on wake and reports ready only
 * while no bottle is animating. The level completes once each bottle's power equals its required
 * value, after the panel slides away.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;

namespace Game.Levels.Level084 {

    public class Level084Controller : CacheBehaviour {
        public Level084Bottle bottle;
        public Level084Bottle[] bottles;
        public int[] requiredPower;

        public override void Awake() {
            base.Awake();
            bottle.SetPower(8, null);
        }

        public bool Ready() {
            for (var id = 0; id < bottles.Length; id++) {
                if (bottles[id].Locked()) {
                    return false;
                }
            }
            return true;
        }

        public void Check() {
            for (var id = 0; id < bottles.Length; id++) {
                // requiredPower is indexed in step with bottles, so it needs at least as many
                // entries as there are bottles.
                if (bottles[id].GetPower() != requiredPower[id]) {
                    return;
                }
            }
            Hide();
        }

        private void Hide() {
            AudioManager.Instance.PlaySound("Success");
            _transform.DOLocalMoveX(10f, 1f).SetEase(Ease.InBack).OnComplete(() => {
                gameObject.SetActive(false);
                AudioManager.Instance.PlaySound("OpenDoors");
                GameManager.Instance.CompleteLevel();
            });
        }
    }

}
