/*
 * Drives a sliding block on a grid. On press, it measures how far the block can slide in each
 * direction from the field's occupancy mask. The first drag locks movement to one axis. On
 * release, the block snaps to the nearest cell, records its cell ID and asks the field to check
 * the layout; the field stays locked during the snap and is unlocked again unless the check
 * succeeds.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Helpers;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level086 {

    public class Level086Block : DragBehaviour {
        public static readonly float BLOCK_WIDTH = 1.36f;
        public static readonly float BLOCK_HEIGHT = 0.68f;

        public int size;
        public int cellID;
        public Level086Field field;

        private Vector2 _beginDragPosition;

        public override void OnPointerUpEvent() {
            field.Lock();
            // The grid origin sits at -0.75 block widths in x and -4 block heights in y. For
            // example, local x 1.36 gives (1.36 + 1.02) / 1.36 = 1.75, which rounds to column 2
            // and snaps back to x 1.70.
            var x = Mathf.RoundToInt((this.transform.localPosition.x + 0.75f * BLOCK_WIDTH) / BLOCK_WIDTH);
            var y = Mathf.RoundToInt((this.transform.localPosition.y + 4f * BLOCK_HEIGHT) / BLOCK_HEIGHT);
            cellID = y * Level086Field.FIELD_WIDTH + x;
            this.transform.DOLocalMoveY(y * BLOCK_HEIGHT - 4f * BLOCK_HEIGHT, 0.1f);
            this.transform.DOLocalMoveX(x * BLOCK_WIDTH - 0.75f * BLOCK_WIDTH, 0.1f).OnComplete(OnPlacingComplete);
            // Resetting to Both lets the next drag choose its axis again.
            dragDirection = Direction.Both;
        }

        private void OnPlacingComplete() {
            if (!field.Check()) {
                field.Unlock();
            }
        }

        public override void OnDragEvent() {
            if (dragDirection == Direction.Both) {
                // Subtracting the current position turns the stored press point into the vector
                // back toward it, and adding 180 degrees flips that vector into the direction of
                // travel.
                _beginDragPosition -= (Vector2) _transform.position;
                var angle = Mathf.Atan2(_beginDragPosition.y, _beginDragPosition.x) * Mathf.Rad2Deg + 180;
                var direction = MathHelper.AngleToDirection(angle);
                if (direction == MathHelper.SwipeDirection.LEFT | direction == MathHelper.SwipeDirection.RIGHT) {
                    dragDirection = Direction.Horizontal;
                } else {
                    dragDirection = Direction.Vertical;
                }
            }
        }

        public override void OnPointerDownEvent() {
            DOTween.Kill(this.transform);
            var mask = field.GetFieldMask(this);
            var y = cellID / Level086Field.FIELD_WIDTH;
            var x = cellID - y * Level086Field.FIELD_WIDTH;
            var places = 0;
            var lowerLimit = 0f;
            var upperLimit = 0f;

            //verticalLimits
            places = 0;
            // Counts the free (mask 0) cells directly below the block's bottom row, stopping at
            // the first occupied cell, to get the lowest allowed y.
            for (var id = y - 1; id >= 0; id--) {
                if (mask[id * Level086Field.FIELD_WIDTH + x] == 0) {
                    places++;
                } else {
                    break;
                }
            }
            lowerLimit = this.transform.localPosition.y - BLOCK_HEIGHT * places;

            places = 0;
            // The upward scan starts at row y + size, so size counts vertical cells here.
            for (var id = y + size; id < Level086Field.FIELD_HEIGHT; id++) {
                if (mask[id * Level086Field.FIELD_WIDTH + x] == 0) {
                    places++;
                } else {
                    break;
                }
            }
            upperLimit = this.transform.localPosition.y + BLOCK_HEIGHT * places;
            verticalLimits.x = lowerLimit;
            verticalLimits.y = upperLimit;
            
            //horizontalLimits
            places = 0;
            for (var id = x - 1; id >= 0; id--) {
                // Horizontal scans test row y only for size 1 and rows y and y + 1 for larger
                // blocks. The right scan starts at x + 1 in both cases.
                if (size < 2) {
                    if (mask[id + y * Level086Field.FIELD_WIDTH] == 0) {
                        places++;
                    } else {
                        break;
                    }
                } else {
                    if (mask[id + y * Level086Field.FIELD_WIDTH] == 0 && mask[id + (y + 1) * Level086Field.FIELD_WIDTH] == 0) {
                        places++;
                    } else {
                        break;
                    }
                }
            }
            lowerLimit = this.transform.localPosition.x - BLOCK_WIDTH * places;

            places = 0;
            for (int id = x + 1; id < Level086Field.FIELD_WIDTH; id++) {
                if (size < 2) {
                    if (mask[id + y * Level086Field.FIELD_WIDTH] == 0) {
                        places++;
                    } else {
                        break;
                    }
                } else {
                    if (mask[id + y * Level086Field.FIELD_WIDTH] == 0 && mask[id + (y + 1) * Level086Field.FIELD_WIDTH] == 0) {
                        places++;
                    } else {
                        break;
                    }
                }
            }
            upperLimit = this.transform.localPosition.x + BLOCK_WIDTH * places;
            horizontalLimits.x = lowerLimit;
            horizontalLimits.y = upperLimit;
            // The world-space press point is kept for the axis choice in OnDragEvent.
            _beginDragPosition = _transform.position;
        }
    }

}
