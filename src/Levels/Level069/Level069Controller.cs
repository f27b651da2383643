/*
 * Check returns at the first cell that is not valid. Once all cells are valid, it disables the
 * controller, and Hide slides the panel to local x 10 after half a second, then deactivates it and
 * completes the level.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;

namespace Game.Levels.Level069
{
	public class Level069Controller : CacheBehaviour
	{
		public Level069Cell[] cells;

		private void Hide()
		{
			AudioManager.Instance.PlaySound("Success");
			_transform
				.DOLocalMoveX(10f, 2)
				.SetEase(Ease.InBack)
				.OnComplete(() =>
				{
					gameObject.SetActive(false);
					AudioManager.Instance.PlaySound("OpenDoors");
					GameManager.Instance.CompleteLevel();
				})
				.SetDelay(0.5f)
				.OnStart(() =>
				{
					AudioManager.Instance.PlaySound("Toggle");
				});
		}

		public void Check()
		{
			for (int i = 0; i < cells.Length; i++)
				if (!cells[i].Valid())
					return;

			enabled = false;
			Hide();
		}
	}
}
