/*
 * Builds level 62's part-joining puzzle: two draggable groups, each holding one part and linked to
 * each other, plus a frame, a hidden note, a locked keypad and a disabled letter. Dropping group
 * G1 one unit right of P0 joins the parts and leaves G0 inactive. The frame then shows the code
 * sprite, dragging the letter reveals the note, and Hide enables the keypad collider.
 */
using Game.Behaviours;
using Game.Levels.Level062;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level062Tests
    {
        [Fact]
        public void JoinedPartsFreeTheLetterAndTheKeypad()
        {
            var root = Kit.Level(62);
            var ctrl = Kit.Add<Level062Controller>(Kit.Child(root, "Ctrl", 5, 0));
            // partsDelta places part 1 one unit right of part 0, which is where the second drag
            // puts G1.
            ctrl.partsDelta = new[] { Vector3.zero, Vector3.right };
            ctrl.codeFrame = Sprite("Code");
            ctrl.frameRanderer = Obj<SpriteRenderer>(root, "Frame", 0, 3);
            ctrl.frameCollider = ctrl.frameRanderer.GetComponent<Collider2D>();
            ctrl.keyboardCollider = Kit.Box(Kit.Child(root, "Keypad", 2, 3));
            ctrl.keyboardCollider.enabled = false;
            ctrl.letterTransform = Off(Kit.Child(root, "Note", 0, -3)).transform;
            var letter = ctrl.letterBehaviour = Obj<Level062Letter>(Kit.Child(root, "Desk", 0, -3), "Letter");
            letter.dragTarget = letter.transform;
            letter.dragDirection = DragBehaviour.Direction.Horizontal;
            letter.horizontalLimits = new Vector2(-1, 1);
            letter.letterTransform = ctrl.letterTransform;
            letter.enabled = false;
            // G0 starts at (-1, 0) and G1 at (1.5, -1.5).
            var p0 = Part(ctrl, 0, -1, 0);
            var p1 = Part(ctrl, 1, 1.5f, -1.5f);
            p0.links = new[] { new Level062Part.Link { part = p1, position = DragBehaviour.Position.Left } };
            p1.links = new[] { new Level062Part.Link { part = p0, position = DragBehaviour.Position.Right } };
            ctrl.groups = new[] { p0.group, p1.group };
            Off(ctrl.gameObject);
            Kit.Play(root, 62);

            var live = Kit.Live<Level062Controller>("Ctrl");
            live.Show();
            Kit.Wait(1.1f);
            var at = Live("P0").transform.position;
            // One unit left of P0 is the wrong side, so G0 stays active.
            Kit.Drag(Live("G1"), at + Vector3.left);
            Assert.True(live.groups[0].gameObject.activeSelf);
            Kit.Drag(Live("G1"), at + Vector3.right);
            Assert.False(live.groups[0].gameObject.activeSelf);
            Kit.Wait(1.1f);
            Assert.Same(ctrl.codeFrame, live.frameRanderer.sprite);
            // The letter started disabled; after the join, dragging it one unit right reveals the
            // note.
            Kit.Drag(Live("Letter"), Live("Letter").transform.position + Vector3.right);
            Kit.Wait(0.4f);
            Assert.True(live.letterTransform.gameObject.activeSelf);
            // Hide turns on the keypad collider that setup disabled.
            live.Hide();
            Assert.True(live.keyboardCollider.enabled);
        }

        /// <summary>
        /// Creates group "G"+id at (x, y) that drags on both axes within -5..5 and holds a single
        /// part "P"+id, whose id and group point back to the group.
        /// </summary>
        private static Level062Part Part(Level062Controller ctrl, int id, float x, float y)
        {
            var g = Obj<Level062Group>(ctrl.gameObject, "G" + id, x, y);
            g.dragTarget = g.transform;
            g.dragDirection = DragBehaviour.Direction.Both;
            g.horizontalLimits = g.verticalLimits = new Vector2(-5, 5);
            g.controller = ctrl;
            var p = Kit.Add<Level062Part>(Kit.Child(g.gameObject, "P" + id));
            p.id = id;
            p.group = g;
            g.parts = new System.Collections.Generic.List<Level062Part> { p };
            return p;
        }
    }
}
