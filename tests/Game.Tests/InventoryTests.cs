/*
 * Checks the inventory bar on levels built in code: items are placed with LevelKit, the level is
 * played, and taps on items, cells and scene objects are followed by checks of the cells, icons,
 * selection marks, sounds and events. Count<T> subscribes a counter to an event type, so counts
 * start at the point it is called. The last test drives a keypad spawned by a loader through a
 * wrong and a right code.
 */
using System;
using Game.Components;
using Game.Levels.Level041;
using Game.Managers;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class InventoryTests
    {
        // How often T has been raised since the call.
        static Func<int> Count<T>() where T : IEvent
        {
            // The closure captures n, so the returned function reads the current count; the
            // listener is never removed.
            int n = 0;
            EventsManager.Instance.AddListener<T>(e => n++);
            return () => n;
        }

        [Fact]
        public void TappingAnItemFliesItsIconIntoTheFirstFreeCellUntilAllAreFull()
        {
            var root = Kit.Level(1);
            for (int i = 6; i >= 0; i--)
            {
                // Items go at x = i - 3, from 3 for Item6 down to -3 for Item0; Item1 gets a 200
                // by 200 icon, the others 260 by 100.
                Item(root, "Item" + i, i - 3).inventoryIconDrawable = i == 1 ? UnityEngine.Sprite.Create("Square", 200, 200) : UnityEngine.Sprite.Create("Wide", 260, 100);
            }
            Kit.Play(root, 1);
            var picked = Count<EntityPickedEvent>();
            var item = Kit.Live<Entity>("Item0");
            var icon = Cell(0).entityIconComponent;
            Kit.Tap(item);
            // The tap hides the item and fills cell 0 at once, but the picked event fires only
            // after the icon's flight, checked two seconds later.
            Assert.False(item.gameObject.activeSelf);
            Assert.Same(item, Cell(0).GetEntity());
            Assert.True(icon.enabled);
            Assert.Equal("Wide", icon.sprite.name);
            Assert.Equal(0, picked());
            Kit.Wait(2);
            Assert.Equal(1, picked());
            // The icon is scaled to fit 130 keeping its shape: 260 by 100 times 0.5 gives 130 by
            // 50, and 200 by 200 times 0.65 gives 130 by 130.
            Assert.Equal(new Vector2(130, 50), icon.rectTransform.sizeDelta);
            Near(Vector3.zero, icon.transform.localPosition);
            Assert.Equal(1, Played("Pickup"));

            // Six cells take Item0 to Item5; Item6 finds no free cell and stays in the scene.
            Pick("Item1", "Item2", "Item3", "Item4", "Item5", "Item6");
            Assert.Equal(new Vector2(130, 130), Cell(1).entityIconComponent.rectTransform.sizeDelta);
            Assert.Same(Kit.Live<Entity>("Item5"), Cell(5).GetEntity());
            Assert.True(Kit.Live<Entity>("Item6").gameObject.activeSelf);
        }

        [Fact]
        public void TappingAFilledCellSelectsItAndTappingAgainDeselects()
        {
            var root = Kit.Level(1);
            Item(root, "Key", 0);
            Kit.Play(root, 1);
            var selected = Count<SelectCellEvent>();
            var deselected = Count<DeselectCellEvent>();
            Tap("Key");
            // Tapping a cell while its icon is still flying, or an empty cell, selects nothing.
            Kit.Tap(Cell(0));
            Kit.Wait(2);
            Kit.Tap(Cell(1));
            Assert.Equal(0, selected());
            Assert.Null(UIManager.Instance.GetInventoryController().SelectedCell());

            Kit.Tap(Cell(0));
            Assert.True(Cell(0).selectionView.activeSelf);
            Assert.Equal(1, selected());
            Kit.Tap(Cell(0));
            Assert.False(Cell(0).selectionView.activeSelf);
            Assert.Equal(1, deselected());
        }

        [Fact]
        public void TwoItemsThatCombineAreUsedUpAndTheirResultPickedSilently()
        {
            var root = Kit.Level(1);
            Entity a = Item(root, "A", -2), b = Item(root, "B", 0), r = Item(root, "R", 2);
            Item(root, "C", 1);
            a.combineWith = new[] { b };
            b.combineWith = new[] { a };
            a.combineResult = b.combineResult = r;
            r.silenPickupSound = "Combine";
            r.gameObject.SetActive(false);
            Kit.Play(root, 1);
            Pick("A", "B", "C");
            var picked = Count<EntityPickedEvent>();
            Kit.Tap(Cell(0));
            // With A selected, tapping C, which does not combine, moves the selection to C and
            // keeps A.
            Kit.Tap(Cell(2));
            Assert.False(Cell(0).selectionView.activeSelf);
            Assert.True(Cell(2).selectionView.activeSelf);
            Assert.False(Cell(0).Empty());

            Kit.Tap(Cell(0));
            // Selecting A and tapping B puts R in cell 0, empties cell 1, clears the selection,
            // raises one picked event and plays R's own sound.
            Kit.Tap(Cell(1));
            Assert.Same(Kit.Live<Entity>("R"), Cell(0).GetEntity());
            Assert.True(Cell(1).Empty());
            Assert.False(Cell(1).entityIconComponent.enabled);
            Assert.Equal(1, picked());
            Assert.Equal(1, Played("Combine"));
            Assert.Null(UIManager.Instance.GetInventoryController().SelectedCell());
        }

        [Fact]
        public void TheRightSelectedItemIsUsedOnAnEntityBehaviour()
        {
            var root = Kit.Level(1);
            var key = Item(root, "Key", -1);
            Item(root, "Stone", 1);
            var skull = Obj<Level041Skull>(root, "Skull", 0, 2);
            skull.chain = Kit.Child(root, "Chain");
            skull.chain.SetActive(false);
            skull.entities = Items(key);
            skull.removeEntityOnUse = true;
            skull.onUseSound = "Unlock";
            Kit.Play(root, 1);
            Pick("Key", "Stone");
            skull = Kit.Live<Level041Skull>("Skull");
            Kit.Tap(skull);
            Kit.Tap(Cell(1));
            Kit.Tap(skull);
            Assert.False(skull.chain.activeSelf);
            Assert.False(Cell(1).Empty());

            // With the key selected, the skull shows its chain, removes the key from cell 0
            // because removeEntityOnUse is set, and plays its sound once.
            Kit.Tap(Cell(0));
            Kit.Tap(skull);
            Assert.True(skull.chain.activeSelf);
            Assert.True(Cell(0).Empty());
            Assert.False(Cell(0).entityIconComponent.enabled);
            Assert.Equal(1, Played("Unlock"));
        }

        [Fact]
        public void TheKeypadTakesTheRightCodeAfterAWrongOne()
        {
            var root = Kit.Level(1);
            var loader = Kit.Add<KeyboardLoader>(Kit.Child(root, "Loader"));
            loader.prefab = Keypad(Kit.Prefab("Pad"), null).gameObject;
            loader.validPassword = "123";
            Kit.Play(root, 1);
            var ok = Count<KeyboardSuccessEvent>();
            var error = Count<KeyboardErrorEvent>();
            var hidden = Count<KeyboardHideEvent>();
            var pad = Kit.Live<KeyboardController>("Keypad(Clone)");
            pad.Show();
            Type("x");
            Kit.Wait(1);
            Assert.Equal(15, pad.transform.localPosition.y, 3);
            Assert.Equal(1, hidden());
            pad.Show();
            Kit.Wait(1);
            Assert.Equal(0, pad.transform.localPosition.y, 3);

            // The error is raised once 19c24 is typed, before the 3; the text stays 124, shows
            // ERROR after 0.7 seconds and is cleared 3 seconds later.
            Type("19c24");
            Assert.Equal(1, error());
            Type("3");
            Assert.Equal("124", pad.textMesh.text);
            Kit.Wait(0.7f);
            Assert.Equal("ERROR", pad.textMesh.text);
            Kit.Wait(3);
            Assert.Equal("", pad.textMesh.text);

            Type("123");
            Kit.Wait(2);
            Assert.Equal(1, ok());
            Assert.Equal(2, hidden());
            Assert.Equal(15, pad.transform.localPosition.y, 3);
        }
    }
}
