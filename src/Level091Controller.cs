/*
 * Builds a 6 by 6 grid of cells in Awake, marks a fixed set of them as locked, and answers grid
 * lookups by column and row for the elements. Show slides the panel into view and disables the
 * button collider that opened it. After each element move, CheckPuzzle tests whether the cells at
 * indices 0, 6 and 12 hold elements whose names start with "Yellow". If they do, it disables every
 * element collider, slides the panel away and completes the level.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;
public class Level091Controller :  MonoBehaviour
{
    public Level091Cell[] cells;
    public Collider2D[] elementsColliders;
    public Collider2D buttonCollider;
    public void Show()
    {
        AudioManager.Instance.PlaySound(Level091SoundId.Toggle.ToString());

        buttonCollider.enabled = false;
        gameObject.SetActive(true);

        transform.DOLocalMoveX(0f, 1f).SetEase(Ease.OutBack);
    }

    private void Awake()
    {
        cells = new Level091Cell[6 * 6];
        for (int i = 0; i < cells.Length; i++)
        {
            cells[i] = new Level091Cell();
            cells[i].id = i;
            // Cells are laid out row by row: for i = 14, y = 14 / 6 = 2 and x = 14 - 12 = 2.
            cells[i].y = i / 6;
            cells[i].x = i - cells[i].y * 6;
            // Cells are 0.53 units apart, so column 0 sits at -1.23 and column 5 at 5 * 0.53 -
            // 1.23 = 1.42.
            cells[i].posX = cells[i].x * 0.53f - 1.23f;
            cells[i].posY = cells[i].y * 0.53f - 1.28f;
            cells[i].locked = false;
        }
        cells[1].locked = true;
        cells[7].locked = true;
        cells[9].locked = true;
        cells[10].locked = true;
        cells[15].locked = true;
        cells[16].locked = true;
        cells[19].locked = true;
        cells[27].locked = true;
        cells[29].locked = true;
        cells[31].locked = true;
        cells[35].locked = true;
    }

    public void CheckPuzzle()
    {
        AudioManager.Instance.PlaySound("Tap");
        // Indices 0, 6 and 12 are column 0 of rows 0, 1 and 2. An empty cell at any of them fails
        // the check.
        if (cells[0].element != null && cells[0].element.gameObject.name.StartsWith("Yellow"))
        {
            if (cells[6].element != null && cells[6].element.gameObject.name.StartsWith("Yellow"))
            {
                if (cells[12].element != null && cells[12].element.gameObject.name.StartsWith("Yellow"))
                {
                    for (int i = 0; i < elementsColliders.Length; i++)
                    {
                        elementsColliders[i].enabled = false;
                    }

                    AudioManager.Instance.PlaySound(Level091SoundId.Success.ToString());

                    // The slide-out starts after a one second delay, and OnStart plays the toggle
                    // sound only when it actually begins.
                    transform.DOLocalMoveX(10f, 1f).SetEase(Ease.InBack).OnComplete(() =>
                    {
                        gameObject.SetActive(false);
                        AudioManager.Instance.PlaySound(Level091SoundId.OpenDoors.ToString());
                        GameManager.Instance.CompleteLevel();
                    }).SetDelay(1f).OnStart(() => { AudioManager.Instance.PlaySound(Level091SoundId.Toggle.ToString()); });
                }
            }
        }
    }

    public Level091Cell GetCellByPosition(int x, int y)
    {
        // Out-of-range coordinates return null, and MoveToCell treats null as a blocked move.
        if (x < 6 && y < 6 && x >= 0 && y >= 0)
        {
            return cells[y * 6 + x];
        }
        return null;
    }
}
