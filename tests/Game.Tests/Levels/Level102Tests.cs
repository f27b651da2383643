/*
 * Builds level 102: two presets, each with an active root cell linked to one target cell, plus one
 * lamp per preset; only preset 0 starts active. Tapping the target T0 plays Creak, leaves its
 * rotation at 0 and keeps preset 0 unlocked. One tap on R0 activates T0 and gives Lamp0 the lit
 * sprite. Two taps on R1 then solve the second preset, and the level completes.
 */
using System.Collections.Generic;
using Game.Levels.Level102;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level102Tests
    {
        [Fact]
        public void TurningThePipesPowersEachPresetInTurn()
        {
            var root = Kit.Level(102);
            var ctrl = Kit.Add<Level102Controller>(Kit.Child(root, "Ctrl"));
            ctrl.presets = new List<Level102Preset>();
            ctrl.lamps = new List<SpriteRenderer>();
            ctrl.lampActiveSprite = Sprite("Lit");
            for (int p = 0; p < 2; p++)
            {
                var preset = Kit.Add<Level102Preset>(Kit.Child(ctrl.gameObject, "P" + p));
                // The root's valid rotation is p + 1, so R0 needs 1 and R1 needs 2, matching one
                // tap on R0 and two on R1.
                var r = Cell(preset, "R" + p, true, p + 1);
                // Targets are inactive and have valid rotation 0.
                var t = Cell(preset, "T" + p, false, 0);
                r.linkedCells.Add(t);
                preset.rootCell = r;
                preset.targetCells = new List<Level102Cell> { t };
                preset.controller = ctrl;
                preset.activationRequired = true;
                ctrl.presets.Add(preset);
                ctrl.lamps.Add(Renderer(Kit.Child(root, "Lamp" + p)));
                // P1 starts inactive, and the test taps R1 only after P0 is solved.
                preset.gameObject.SetActive(p == 0);
            }
            Kit.Play(root, 102);

            var t0 = Kit.Live<Level102Cell>("T0");
            Kit.Tap(t0);
            Kit.Wait(0.4f);
            Assert.Equal("Creak", LastSound());
            // T0 keeps rotation 0 after being tapped.
            Assert.Equal(0, t0.rotation);
            Assert.False(t0.preset.Locked);

            Tap("R0");
            Kit.Wait(1);
            Assert.True(t0.Activated());
            Assert.Same(ctrl.lampActiveSprite, Kit.Live<SpriteRenderer>("Lamp0").sprite);
            for (int i = 0; i < 2; i++)
            {
                Tap("R1");
                Kit.Wait(0.4f);
            }
            Kit.Wait(2.2f);
            Kit.AssertCompleted(102);
        }

        /// <summary>
        /// Creates a drawn cell under the preset with a single valid rotation and an empty link
        /// list, and points it back at its preset.
        /// </summary>
        static Level102Cell Cell(Level102Preset preset, string name, bool active, int valid)
        {
            var c = Drawn<Level102Cell>(preset.gameObject, name);
            c.active = active;
            c.validRotations = new[] { valid };
            c.linkedCells = new List<Level102Cell>();
            c.preset = preset;
            return c;
        }
    }
}
