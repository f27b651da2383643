/*
 * Sets up level 42 with keypad code 1234, a box holding a hidden lens item, a disabled lens and a
 * keyboard trigger. Taking the lens item must enable the lens, and dragging the lens changes its
 * texture offset. A wrong code plays an error and keeps the exit closed. The right code uses up
 * the lens item, disables the trigger and completes the level.
 */
using Game.Behaviours;
using Game.Levels.Level042;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level042Tests
    {
        [Fact]
        public void TheLensRevealsTheCodeThatOpensTheDoor()
        {
            var root = Kit.Level(42);
            Keypad(root, "1234");
            var box = Obj<Level042Box>(root, "Box", -2, -3);
            // The box's x positions are -2 when closed and -1 when opened.
            box.closedPosition = -2;
            box.openedPosition = -1;
            box.lensEntity = Item(box.gameObject, "LensItem");
            box.lensEntity.gameObject.SetActive(false);
            var lensGo = Kit.Child(root, "Lens", 0, 1);
            Kit.Box(lensGo).enabled = false;
            var lens = Kit.Add<Level042Lens>(lensGo);
            lens.dragTarget = lensGo.transform;
            lens.dragDirection = DragBehaviour.Direction.Both;
            lens.horizontalLimits = lens.verticalLimits = new Vector2(-4, 4);
            lens.lensMaterial = new Material();
            lens.lens = Kit.Child(lensGo, "Glass");
            lens.lens.SetActive(false);
            var act = Kit.Add<Level042LensActivator>(Kit.Child(root, "Activator"));
            act.lensEntity = box.lensEntity;
            act.lensCollider = lensGo.GetComponent<Collider2D>();
            Obj<Level042Keyboard>(root, "Trigger", 3, 0).lensEntity = box.lensEntity;
            Kit.Play(root, 42);

            Tap("Box");
            Kit.Wait(0.4f);
            var cell = Take("LensItem");
            var liveLens = Kit.Live<Level042Lens>("Lens");
            Assert.True(liveLens.GetComponent<Collider2D>().enabled);
            // After the item is taken, the box reads x = -2, its closed position.
            Assert.Equal(-2f, Kit.Live<Transform>("Box").localPosition.x, 3);
            Kit.Drag(liveLens.gameObject, new Vector3(0.5f, 1.9f, 0));
            // The lens dropped at (0.5, 1.9) reads a texture offset of (0.5, 0.5).
            Near(new Vector2(0.5f, 0.5f), liveLens.lensMaterial.GetTextureOffset("_MainTex"));

            var kb = Kit.Live<Level042Keyboard>("Trigger");
            Kit.Tap(kb);
            Type("9999");
            // After 3 s the wrong code has produced exactly one KeyboardError sound.
            Kit.Wait(3);
            Assert.Equal(1, Played("KeyboardError"));
            Kit.AssertExitClosed();
            Type("1234");
            Kit.Wait(0.6f);
            // The correct code uses up the lens item from its inventory cell.
            Assert.Null(cell.GetEntity());
            Assert.False(kb.enabled);
            Kit.AssertCompleted(42);
        }
    }
}
