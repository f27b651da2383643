/*
 * Places level 70's box light path, triangle light path and spinning circle, then samples them
 * over four seconds of play. The box light must stay on its square and move at the rate its time
 * implies. The triangle light must return to its start after its 3 s period and the box light
 * after its 4 s period, and the circle must turn at its set speed.
 */
using Game.Levels.Level070;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level070Tests
    {
        [Fact]
        public void LightsLoopTheirPathsAndTheCircleSpins()
        {
            GameObject root = Kit.Level(70);
            Level070Box box = Obj<Level070Box>(root, "Box", 0, 0, false);
            box.radius = 1;
            box.time = 4;
            box.lightTransform = Kit.Child(box.gameObject, "Light").transform;
            Level070Triangle tri = Obj<Level070Triangle>(root, "Triangle", 2, 0, false);
            tri.radius = 1;
            tri.time = 3;
            tri.lightTransform = Kit.Child(tri.gameObject, "Light").transform;
            Obj<Level070Circle>(root, "Circle", -2, 0, false).speed = 90;
            Kit.Play(root, 70);

            Transform b = Kit.Live<Level070Box>("Box").lightTransform;
            Transform t = Kit.Live<Level070Triangle>("Triangle").lightTransform;
            Transform c = Kit.Live<Transform>("Circle");
            Vector3 b0 = b.localPosition, t0 = t.localPosition;
            float z0 = c.eulerAngles.z;
            Kit.Wait(1);
            // A speed of 90 over 1 s means 90 degrees. DeltaAngle keeps the check right when the
            // angle wraps past 360.
            Assert.Equal(90, Mathf.DeltaAngle(z0, c.eulerAngles.z), 2.0);
            // When the larger of |x| and |y| equals 1, the light lies on the square of half-width
            // radius 1.
            Assert.Equal(1, Mathf.Max(Mathf.Abs(b.localPosition.x), Mathf.Abs(b.localPosition.y)), 0.01);
            // That square's perimeter is 8, covered in 4 s, which is 2 units per second. After 1 s
            // the light has moved 2 units along its edges, seen as |dx| + |dy| = 2.
            Assert.Equal(2, Mathf.Abs(b.localPosition.x - b0.x) + Mathf.Abs(b.localPosition.y - b0.y), 0.05);
            Assert.True(Vector3.Distance(t0, t.localPosition) > 0.5f);
            Kit.Wait(2);
            // The total time is now 3 s, one full triangle period.
            Near(t0, t.localPosition, 0.05f);
            Kit.Wait(1);
            // The total time is now 4 s, one full box period.
            Near(b0, b.localPosition, 0.05f);
        }
    }
}
