/*
 * Runs a counting puzzle in which each digit shows how many arrows currently point at it, taken
 * from each arrow's affectedCells. Start snaps every arrow into place and does a first count.
 * After that, each arrow calls UpdateDigits when its turn ends, which recounts and then checks.
 * When every count equals its required value, the panel slides out and the level completes. Show
 * slides the panel in and disables the button collider that opened it.
 */
using DG.Tweening;
using Game.Managers;
using TMPro;
using UnityEngine;

namespace Game.Levels.Level097
{
  public class Level097Controller : MonoBehaviour
  {
    public Level097Arrow[] arrows;
    public Level097Controller.DigitData[] digits;
    public Collider2D buttonCollider;

    private void Start()
    {
      for (int index = 0; index < this.arrows.Length; ++index)
        this.arrows[index].UpdateRotation(true);
      this.UpdateDigits();
    }

    public void Show()
    {
      AudioManager.Instance.PlaySound("Toggle");
      this.buttonCollider.enabled = false;
      this.gameObject.SetActive(true);
      this.transform.DOLocalMoveX(0.0f, 1f).SetEase(Ease.OutBack);
    }

    public void UpdateDigits()
    {
      // Counts are rebuilt from zero on every call, so they depend only on the arrows' present
      // rotations.
      for (int index = 0; index < this.digits.Length; ++index)
        this.digits[index].value = 0;
      for (int arrowIndex = 0; arrowIndex < this.arrows.Length; ++arrowIndex)
      {
        int[] affectedCells = this.arrows[arrowIndex].GetAffectedCells();
        // Example: arrows pointing at cells {0, 2} and {2} give digit 0 the value 1 and digit 2
        // the value 2. A cell index outside the digits array throws.
        for (int cellIndex = 0; cellIndex < affectedCells.Length; ++cellIndex)
          this.digits[affectedCells[cellIndex]].value++;
      }
      for (int index = 0; index < this.digits.Length; ++index)
        this.digits[index].textMesh.text = string.Format("{0}", this.digits[index].value);
      this.Check();
    }

    /// <summary>
    /// Any digit that differs from its required value leaves the puzzle open. On success the arrow
    /// colliders are disabled so nothing can change mid-exit, and later checks do nothing.
    /// </summary>
    public void Check()
    {
      if (!this.enabled)
        return;
      for (int index = 0; index < this.digits.Length; ++index)
      {
        if (this.digits[index].value != this.digits[index].requiredValue)
          return;
      }
      for (int index = 0; index < this.arrows.Length; ++index)
        this.arrows[index].GetComponent<Collider2D>().enabled = false;
      this.enabled = false;
      AudioManager.Instance.PlaySound("Success");
      // After a one-second delay, the panel slides to x = 10 over one second, with the toggle
      // sound as it starts. Only when the slide finishes is the level completed.
      this.transform.DOLocalMoveX(10f, 1f).OnStart(() => AudioManager.Instance.PlaySound("Toggle")).SetDelay(1f).SetEase(Ease.InBack).OnComplete(() =>
      {
        this.gameObject.SetActive(false);
        AudioManager.Instance.PlaySound("OpenDoors");
        GameManager.Instance.CompleteLevel();
      });
    }

    [System.Serializable]
    public class DigitData
    {
      public int value;
      public int requiredValue;
      public TextMeshPro textMesh;
    }
  }
}
