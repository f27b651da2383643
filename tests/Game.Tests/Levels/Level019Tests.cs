using Game.Levels.Level019;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level019Tests
    {
        [Fact]
        public void ButtonsShowingTheRequiredSymbolsRaiseTheTip()
        {
            // Builds level 19 with two buttons that each start on the first of three shared
            // sprites. The controller's two requirements name the second and third sprites. A
            // wrong combination keeps the buttons live. The right one locks Button1, shows
            // Button0's active border, raises the tip from y 3 to 8 and solves the level.
            var root = Kit.Level(19);
            var states = new[] { Sprite(), Sprite(), Sprite() };
            var controller = Kit.Add<Level019Controller>(Kit.Child(root, "Controller"));
            controller.requirements = new[]
            {
                new Level019Controller.Requirement { state = states[1] },
                new Level019Controller.Requirement { state = states[2] }
            };
            controller.tip = Kit.Child(root, "Tip", 0, 3).transform;
            controller.buttons = new Level019Button[2];
            for (int i = 0; i < 2; i++)
            {
                var go = Kit.Child(root, "Button" + i, i * 2 - 1, 0);
                Kit.Box(go);
                // Each button starts on states[0], which neither requirement names.
                Kit.Add<SpriteRenderer>(go).sprite = states[0];
                var b = controller.buttons[i] = Kit.Add<Level019Button>(go);
                b.states = states;
                b.controller = controller;
                var border = Kit.Child(go, "Border" + i);
                b.activeBorder = Kit.Add<SpriteRenderer>(border);
                b.activeBorder.color = new Color(1, 1, 1, 0);
                border.SetActive(false);
            }
            Kit.Play(root, 19);

            var b0 = Kit.Live<Level019Button>("Button0");
            var b1 = Kit.Live<Level019Button>("Button1");
            Kit.Tap(b0);
            Kit.Tap(b1);
            // After one tap each, the combination is still wrong. Even past three seconds, Puzzle
            // must not play and Button1 must stay tappable.
            Kit.Wait(3.1f);
            Assert.Equal(0, Played("Puzzle"));
            Assert.True(b1.GetComponent<Collider2D>().enabled);

            // A second tap on Button1 makes the combination right, and its collider turns off at
            // once.
            Kit.Tap(b1);
            Assert.False(b1.GetComponent<Collider2D>().enabled);
            Assert.True(b0.activeBorder.gameObject.activeSelf);
            Kit.Wait(3.1f);
            Assert.Equal(8f, Kit.Live<Transform>("Tip").localPosition.y, 3);
            Kit.AssertCompleted(19);
        }
    }
}
