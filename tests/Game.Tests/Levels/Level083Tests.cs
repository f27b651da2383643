/*
 * Checks level 83's tip panel on its own. Show slides it from x 10 to 0, each Switch swaps the two
 * papers' z depths, and Hide slides it back to 10 and deactivates it, all without opening the
 * exit.
 */
using Game.Levels.Level083;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Level083Tests
    {
        [Fact]
        public void TheTipSlidesInSwitchesPapersAndSlidesOut()
        {
            GameObject root = Kit.Level(83);
            Level083Tip tip = Kit.Add<Level083Tip>(Kit.Child(root, "Tip", 10));
            tip.paperLeft = Kit.Child(tip.gameObject, "Left").transform;
            tip.paperRight = Kit.Child(tip.gameObject, "Right").transform;
            tip.gameObject.SetActive(false);
            Kit.Play(root, 83);

            tip = Kit.Live<Level083Tip>("Tip");
            tip.Show();
            Kit.Wait(0.7f);
            Assert.True(tip.gameObject.activeSelf);
            Assert.Equal(0, tip.transform.localPosition.x, 0.001);
            tip.Switch();
            // The first Switch puts the left paper at z -0.1 and the right at -0.5, and the second
            // Switch reverses them.
            Assert.Equal(-0.1f, tip.paperLeft.localPosition.z, 0.001);
            Assert.Equal(-0.5f, tip.paperRight.localPosition.z, 0.001);
            tip.Switch();
            Assert.Equal(-0.5f, tip.paperLeft.localPosition.z, 0.001);
            tip.Hide();
            Kit.Wait(0.7f);
            Assert.Equal(10, tip.transform.localPosition.x, 0.001);
            Assert.False(tip.gameObject.activeSelf);
            Kit.AssertExitClosed();
        }
    }
}
