/*
 * Sets up level 73 with a flute, a basket that accepts it, a snake object and a hidden
 * closed-basket object. Tapping the basket empty-handed is expected to leave the snake showing and
 * the basket's z rotation back at 0 after 1.2 s. Tapping while holding the flute hides the snake,
 * shows the closed basket and completes the level.
 */
using Game.Components;
using Game.Levels.Level073;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level073Tests
    {
        [Fact]
        public void UsingTheFluteOnTheBasketOpensTheExit()
        {
            GameObject root = Kit.Level(73);
            Entity flute = Item(root, "Flute", -2);
            Level073Basket b = Obj<Level073Basket>(root, "Basket", 1);
            b.entities = Items(flute);
            b.removeEntityOnUse = true;
            b.snake = Kit.Child(root, "Snake");
            b.basket = Kit.Child(root, "Closed");
            b.basket.SetActive(false);
            Kit.Play(root, 73);

            b = Kit.Live<Level073Basket>("Basket");
            Kit.Tap(b);
            Kit.Wait(1.2f);
            Assert.True(b.snake.activeSelf);
            Assert.Equal(0, b.transform.localEulerAngles.z, 0.01);
            Take("Flute");
            Kit.Tap(b);
            Kit.Wait(1.2f);
            Assert.False(b.snake.activeSelf);
            Assert.True(b.basket.activeSelf);
            Kit.AssertCompleted(73);
        }
    }
}
