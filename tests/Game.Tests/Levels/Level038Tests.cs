/*
 * Builds level 38: a lens whose item lies elsewhere, a hidden fire, a blackness overlay and a
 * floor tile whose collider starts disabled. Dragging the lens does nothing until the lens item
 * has been taken. After that, the drag lights the fire, uses up the item and later clears the
 * blackness, and tapping the tile then completes the level.
 */
using Game.Levels.Level038;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level038Tests
    {
        [Fact]
        public void TheLensLightsTheFireAndTheTileOpensTheDoor()
        {
            var root = Kit.Level(38);
            var tileGo = Kit.Child(root, "Tile", 2, -3);
            // The tile collider starts disabled; the tap on it comes only after the fire has been
            // lit.
            Kit.Box(tileGo).enabled = false;
            Renderer(tileGo);
            Kit.Add<Level038Tile>(tileGo).downSprite = Sprite();
            var lens = Obj<Level038Lens>(root, "Lens", 0, 1);
            lens.entity = Item(root, "LensItem", -3, -3);
            lens.lensTransform = Kit.Child(root, "LensView").transform;
            lens.lensTransform.gameObject.SetActive(false);
            lens.rayRenderer = Renderer(Kit.Child(lens.gameObject, "Ray"));
            lens.blackness = Renderer(Kit.Child(root, "Blackness"));
            lens.fire = Kit.Child(lens.gameObject, "Fire");
            lens.fire.SetActive(false);
            lens.fireEffect = Kit.Child(lens.gameObject, "FireEffect");
            lens.tileCollider = tileGo.GetComponent<Collider2D>();
            Kit.Play(root, 38);

            var live = Kit.Live<Level038Lens>("Lens");
            // Without the lens item in the inventory, this drag leaves both the fire and the lens
            // view off.
            Kit.Drag(live.gameObject, new Vector3(1, -1, 0));
            Assert.False(live.fire.activeSelf);
            Assert.False(live.lensTransform.gameObject.activeSelf);

            var cell = Take("LensItem");
            Kit.Drag(live.gameObject, new Vector3(1, -1, 0));
            Assert.True(live.fire.activeSelf);
            Assert.False(live.fireEffect.activeSelf);
            // Once used, the lens item is gone from the inventory cell that Take returned.
            Assert.Null(cell.GetEntity());
            Kit.Wait(2.1f);
            // The blackness is switched off within 2.1 s of the fire starting.
            Assert.False(live.blackness.gameObject.activeSelf);

            Kit.Tap(live.tileCollider);
            Kit.Wait(0.6f);
            Assert.Same(live.tileCollider.GetComponent<Level038Tile>().downSprite, live.tileCollider.GetComponent<SpriteRenderer>().sprite);
            Kit.AssertCompleted(38);
        }
    }
}
