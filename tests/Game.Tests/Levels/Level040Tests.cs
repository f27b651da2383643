/*
 * Builds a level 40 field: a centre cell ringed by four always-powered source cells, each holding
 * an item opened only toward the centre. A draggable item in a tray cell is opened in those same
 * four directions. Dropping the tray item on an occupied source cell must send it back to the
 * tray. Dropping it on the empty centre must reparent it there and disable its collider, and once
 * the field has moved, the level completes.
 */
using Game.Behaviours;
using Game.Levels.Level040;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;
using D = Game.Levels.Level040.Level040Cell.Direction;

namespace Game.Tests
{
    public class Level040Tests
    {
        [Fact]
        public void ThePieceInTheCentreConnectsEverySource()
        {
            var root = Kit.Level(40);
            var fieldGo = Kit.Child(root, "Field");
            var items = new System.Collections.Generic.List<Level040Item>();
            System.Func<string, float, float, Level040Cell> cell = (n, x, y) =>
            {
                var go = Kit.Child(fieldGo, n, x, y);
                Renderer(go);
                return Kit.Add<Level040Cell>(go);
            };
            System.Func<Level040Cell, D[], Level040Item> item = (c, dirs) =>
            {
                var go = Kit.Child(c.gameObject, "Item" + c.name);
                // Items sit 0.1 in front of their cell, which is why the tray item's resting world
                // z is -0.1.
                go.transform.localPosition = Vector3.back * 0.1f;
                var it = c.item = Kit.Add<Level040Item>(go);
                it.cell = c;
                it.openedDirections = dirs;
                items.Add(it);
                return it;
            };
            var centre = cell("C", 0, 0);
            // Each tuple gives a direction from the centre and the source cell's x and y in that
            // direction.
            foreach (var s in new[] { (D.Top, 0f, 0.8f), (D.Bottom, 0f, -0.8f), (D.LeftTop, -0.7f, 0.4f), (D.RightBottom, 0.7f, -0.4f) })
            {
                var src = cell("S" + s.Item1, s.Item2, s.Item3);
                src.state = Level040Cell.PowerState.AlwaysTurnedOn;
                centre.links[(int)s.Item1] = src;
                // The source's link back to the centre uses the direction index three steps on,
                // modulo 6.
                var back = (D)(((int)s.Item1 + 3) % 6);
                src.links[(int)back] = centre;
                item(src, new[] { back });
            }
            var x = item(cell("Tray", 3, -3), new[] { D.Top, D.Bottom, D.LeftTop, D.RightBottom });
            Kit.Box(x.gameObject, 0.5f, 0.5f);
            x.dragTarget = x.transform;
            x.dragDirection = DragBehaviour.Direction.Both;
            x.horizontalLimits = x.verticalLimits = new Vector2(-5, 5);
            var field = Kit.Add<Level040Field>(fieldGo);
            field.itemsColliders = new[] { x.GetComponent<Collider2D>() };
            field.shadowRenderer = Renderer(Kit.Child(root, "Shadow"));
            items.ForEach(it => it.field = field);
            Kit.Play(root, 40);

            var live = Kit.Live<Level040Item>("ItemTray");
            // (0, 0.8) is the Top source cell, which already holds an item, so the tray item ends
            // up back under Tray at (3, -3, -0.1).
            Kit.Drag(live.gameObject, new Vector3(0, 0.8f, 0));
            Assert.Equal("Tray", live.transform.parent.name);
            Near(new Vector3(3, -3, -0.1f), live.transform.position);

            Kit.Drag(live.gameObject, Vector3.zero);
            Assert.Equal("C", live.transform.parent.name);
            Assert.False(live.GetComponent<Collider2D>().enabled);
            Kit.Wait(1.6f);
            // After the 1.6 s wait, the field has moved to local y = 15.
            Assert.Equal(15f, live.field.transform.localPosition.y, 3);
            Kit.AssertCompleted(40);
        }
    }
}
