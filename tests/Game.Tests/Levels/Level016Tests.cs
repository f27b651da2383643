using Game.Levels.Level016;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level016Tests
    {
        [Fact]
        public void ButtonsShowingTheirValuesOpenTheDoor()
        {
            // Builds level 16 with three buttons. Each button cycles through three sprites and has
            // required index 0, 1 or 2. The door stays shut until every button is valid; then all
            // buttons turn off and the level completes.
            var root = Kit.Level(16);
            var controller = Kit.Add<Level016Controller>(Kit.Child(root, "Controller"));
            controller.buttons = new Level016Button[3];
            for (int i = 0; i < 3; i++)
            {
                var b = controller.buttons[i] = Drawn<Level016Button>(root, "Button" + i, i - 1, 0);
                b.values = new[] { Sprite(), Sprite(), Sprite() };
                b.requiredIndex = i;
                b.controller = controller;
            }
            Kit.Play(root, 16);

            var buttons = new Level016Button[3];
            for (int i = 0; i < 3; i++)
            {
                buttons[i] = Kit.Live<Level016Button>("Button" + i);
            }
            // Making Button1 invalid first keeps at least one button wrong. That way, tapping
            // Button0 next cannot finish the puzzle, whatever values the buttons started with.
            if (buttons[1].Valid())
            {
                Kit.Tap(buttons[1]);
            }
            Kit.Tap(buttons[0]);
            Assert.True(buttons[0].enabled);
            Kit.AssertExitClosed();
            foreach (var b in buttons)
            {
                // With three values per button, at most three taps reach the valid one. The loop
                // stops as soon as the button is valid.
                for (int n = 0; !b.Valid() && n < 3; n++)
                {
                    Kit.Tap(b);
                }
            }
            Assert.All(buttons, b => Assert.False(b.enabled));
            Kit.AssertCompleted(16);
        }
    }
}
