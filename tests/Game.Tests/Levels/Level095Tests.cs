/*
 * Builds level 95: a ball starting at point A, a fixed link from A to B, and a dynamic link from B
 * to C, where C is a child of a rotating hub. The test drags the ball upward and expects it to
 * stay in place. After one hub tap, two rightward drags carry the ball along A–B and B–C, and it
 * must end on C's position before the level completes.
 */
using Game.Levels.Level095;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;
using L = Game.Levels.Level095.Level095Controller.Link;

namespace Game.Tests
{
    public class Level095Tests
    {
        [Fact]
        public void BallRollsOntoTheTurnedHub()
        {
            var root = Kit.Level(95);
            var ctrl = Kit.Add<Level095Controller>(Off(Kit.Child(root, "Panel")));
            ctrl.buttonCollider = Kit.Box(Kit.Child(root, "Button", 3, 3));
            var a = Kit.Child(ctrl.gameObject, "A", -2, 0).transform;
            var b = Kit.Child(ctrl.gameObject, "B", 0, 0).transform;
            var hub = Obj<Level095Center>(ctrl.gameObject, "Hub", 2, 0);
            // C is parented to the hub, so its world position follows the hub's rotation.
            var c = Kit.Child(hub.gameObject, "C", 0, 1).transform;
            var ball = Obj<Level095Ball>(ctrl.gameObject, "Ball");
            ball.controller = hub.controller = ctrl;
            ctrl.ball = ball.transform;
            ctrl.rotatingPart = hub;
            ctrl.initialBallPoint = a;
            ctrl.requiredBallPoint = c;
            // The second link is dynamic with requiredRotation 1, matching the single hub tap made
            // before the ball is moved onto it.
            ctrl.links = new[] { new L { pointLeft = a, pointRight = b }, new L { pointLeft = b, pointRight = c, dynamic = true, requiredRotation = 1 } };
            Kit.Play(root, 95);
            Kit.Live<Level095Controller>("Panel").Show();
            Kit.Wait(1);
            var live = Live("Ball");
            var start = live.transform.position;

            Kit.Drag(live, start + Vector3.up);
            Kit.Wait(0.5f);
            // A drag along no link, straight up, leaves the ball within 0.01 of its start.
            Assert.True(Vector3.Distance(start, live.transform.position) < 0.01f);

            Kit.Tap(Live("Hub"));
            Kit.Wait(0.6f);
            Kit.Drag(live, start + Vector3.right);
            Kit.Wait(1.1f);
            // The second drag starts from the ball's new position at B, one unit right along the
            // B–C link.
            Kit.Drag(live, live.transform.position + Vector3.right);
            Kit.Wait(0.6f);
            Assert.True(Vector3.Distance(Live("C").transform.position, live.transform.position) < 0.01f);
            Kit.Wait(2.1f);
            Kit.AssertCompleted(95);
        }
    }
}
