/*
 * Models a field of sliding blocks 2 columns wide and 9 rows high, and reports when the golden
 * block reaches cell 1. GetFieldMask calls PerformFieldMask to rebuild an 18-entry occupancy
 * array, optionally leaving out the block being moved. In that array 0 means free, 2 marks four
 * fixed cells and 1 marks cells covered by blocks. Show and Check fade a shadow and slide the
 * field in and out, and Lock and Unlock toggle the block colliders. In the editor, the gizmo code
 * positions blocks from their cell IDs and draws the grid.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;

using UnityEngine;

namespace Game.Levels.Level086
{
    public class Level086Field : MonoBehaviour
    {
        public static readonly int FIELD_WIDTH = 2;
        public static readonly int FIELD_HEIGHT = 9;

        public Level086Block[] blocks;
        public Level086Block goldenBlock;
        public Collider2D[] blocksColliders;
        public SpriteRenderer shadowRenderer;
        public Collider2D buttonCollider;

        /// <summary>
        /// Indexed as row * FIELD_WIDTH + column. GetFieldMask returns this same array, so every
        /// later rebuild overwrites what callers hold.
        /// </summary>
        private int[] _fieldMask = new int[FIELD_WIDTH * FIELD_HEIGHT];

        void Start()
        {
        }

        public int[] GetFieldMask(Level086Block exclude)
        {
            PerformFieldMask(exclude);
            DebugPrintMask();
            return _fieldMask;
        }

        void FitBlocks()
        {
            for (int i = 0; i < blocks.Length; i++)
            {
                // For example, cellID 5 gives row 5 / 2 = 2 and column 5 - 4 = 1.
                int row = blocks[i].cellID / FIELD_WIDTH;
                int column = blocks[i].cellID - row * FIELD_WIDTH;
                // Column 0 lands at -0.75 block widths and column 1 at 0.25, while row 0 sits four
                // block heights below the origin.
                blocks[i].transform.localPosition = new Vector3(column * Level086Block.BLOCK_WIDTH - 0.75f * Level086Block.BLOCK_WIDTH, row * Level086Block.BLOCK_HEIGHT - 4f * Level086Block.BLOCK_HEIGHT, -0.1f);
            }
        }

        public void PerformFieldMask(Level086Block exclude)
        {
            for (int i = 0; i < _fieldMask.Length; i++)
            {
                _fieldMask[i] = 0;
                // Indices 0 and 2 are column 0 of rows 0 and 1, and indices 15 and 17 are column 1
                // of rows 7 and 8. These four are marked 2, distinct from the 1 used for block
                // cells.
                if (i == 0 || i == 2 || i == 15 || i == 17)
                {
                    _fieldMask[i] = 2;
                }
            }

            for (int i = 0; i < blocks.Length; i++)
            {
                // Leaving out the given block means its own cells read as free, so a move can be
                // tested without the block blocking itself.
                if (exclude != null && exclude.Equals(blocks[i]))
                {
                    continue;
                }
                _fieldMask[blocks[i].cellID] = 1;
                for (int j = 0; j < blocks[i].size; j++)
                {
                    // A block covers size cells stacked upward in its column from cellID, and the
                    // first pass repeats cellID. For example, size 2 at cellID 3 marks cells 3 and
                    // 5.
                    _fieldMask[blocks[i].cellID + FIELD_WIDTH * j] = 1;
                }
            }
        }

        public void Lock()
        {
            for (int i = 0; i < blocksColliders.Length; i++)
            {
                blocksColliders[i].enabled = false;
            }
        }

        public void Unlock()
        {
            for (int i = 0; i < blocksColliders.Length; i++)
            {
                blocksColliders[i].enabled = true;
            }
        }

        public void Show()
        {
            AudioManager.Instance.PlaySound(Level086SoundId.Toggle.ToString());

            buttonCollider.enabled = false;
            shadowRenderer.gameObject.SetActive(true);

            shadowRenderer.DOFade(1f, 1f).SetEase(Ease.OutBack);
            transform.DOLocalMoveY(0f, 1f).SetEase(Ease.OutBack);
        }

        public bool Check()
        {
            // Only cellID 1, which is row 0, column 1, solves the field.
            if (goldenBlock.cellID == 1)
            {
                shadowRenderer.DOFade(0f, 1f).SetEase(Ease.InBack).OnComplete(() => { shadowRenderer.gameObject.SetActive(false); });

                AudioManager.Instance.PlaySound(Level086SoundId.Unlock.ToString());

                // Returns true immediately, while the level completes only after the field has
                // slid up to y 8.5.
                transform.DOLocalMoveY(8.5f, 1f).SetEase(Ease.InBack).OnComplete(() =>
                {
                    AudioManager.Instance.PlaySound(Level086SoundId.OpenDoors.ToString());
                    GameManager.Instance.CompleteLevel();
                });
                return true;
            }
            return false;
        }

        void DebugPrintMask()
        {
        }

        void OnDrawGizmosSelected()
        {
            FitBlocks();

            Gizmos.color = Color.red;

            for (int r = 0; r < FIELD_HEIGHT; r++)
            {
                for (int c = 0; c < FIELD_WIDTH; c++)
                {
                    Gizmos.DrawWireCube(transform.position + new Vector3(c * Level086Block.BLOCK_WIDTH - 0.5f * Level086Block.BLOCK_WIDTH, r * Level086Block.BLOCK_HEIGHT - 4f * Level086Block.BLOCK_HEIGHT, 0f), new Vector3(Level086Block.BLOCK_WIDTH, Level086Block.BLOCK_HEIGHT, 0f));
                }
            }
        }
    }
}
