/*
 * Sets up level 35's tip paper above the view at y = 10, with its shadow and a button. It checks
 * that the button slides the paper down, that a tap on the paper sends it back up and hides it,
 * and that the button can show it again.
 */
using Game.Levels.Level035;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level035Tests
    {
        [Fact]
        public void TheTipButtonShowsThePaperAndATapHidesIt()
        {
            var root = Kit.Level(35);
            var tip = Kit.Child(root, "Tip", 0, 10);
            Kit.Box(tip, 4, 6);
            Kit.Add<Level035Tip>(tip).shadow = Kit.Child(root, "Shadow", 0, -6).transform;
            Obj<Level035TipButton>(root, "TipButton", 3, -3).tip = tip.GetComponent<Level035Tip>();
            Kit.Play(root, 35);

            var btn = Kit.Live<Level035TipButton>("TipButton");
            var paper = btn.tip;
            Assert.False(paper.gameObject.activeSelf);
            Kit.Tap(btn);
            Kit.Wait(0.5f);
            // The second tap lands mid-animation, and the Paper sound is still counted only once.
            Kit.Tap(btn);
            Assert.Equal(1, Played("Paper"));
            Kit.Wait(0.6f);
            Assert.Equal(0f, paper.transform.localPosition.y, 3);
            Assert.Equal(-3.3f, paper.shadow.localPosition.y, 3);

            Kit.Tap(paper);
            Kit.Wait(1.1f);
            Assert.False(paper.gameObject.activeSelf);
            // After hiding, the paper is back at its starting y of 10, so the next show starts
            // from the same place.
            Assert.Equal(10f, paper.transform.localPosition.y, 3);
            Kit.Tap(btn);
            Assert.True(paper.gameObject.activeSelf);
            // Showing and hiding the tip does not open the exit.
            Kit.AssertExitClosed();
        }
    }
}
