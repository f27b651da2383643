/*
 * Builds level 64: the Safe object with four lamps, a button, a turning handle, a keypad accepting
 * 482, a lock that needs a pin, and a door whose key sits inside the Safe. The test lights lamps
 * with the button, the handle and the code, then slides the Safe and uses the pin on the lock. A
 * second slide removes the Safe, and the key is taken and used on the door.
 */
using Game.Behaviours;
using Game.Components;
using Game.Levels.Level064;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level064Tests
    {
        [Fact]
        public void FourLampsOpenTheSafeAndItsKeyTheDoor()
        {
            var root = Kit.Level(64);
            var safe = Obj<Level064Safe>(root, "Safe", 0, 3);
            safe.dragTarget = safe.transform;
            safe.dragDirection = DragBehaviour.Direction.Horizontal;
            safe.horizontalLimits = new Vector2(-1, 1);
            safe.frames = new[] { Kit.Child(root, "F0", 0, 3), Off(Kit.Child(root, "F1", 0, 3)) };
            var lamps = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                // Lamps sit at x = -1.5, -0.5, 0.5 and 1.5, y = 4.5, and all start off.
                lamps[i] = Off(Kit.Child(root, "Lamp" + i, i - 1.5f, 4.5f));
            }
            // One lamp array serves as lights, lightsLeft and lightsRight.
            safe.lights = safe.lightsLeft = safe.lightsRight = lamps;
            var opened = Kit.Child(root, "Opened", 0, 3);
            var key = Item(opened, "Key");
            safe.openedFrame = Off(opened);
            var button = Obj<Level064Button>(root, "Btn", -2, 0);
            button.safe = safe;
            button.buttons = new GameObject[0];
            var handle = Obj<Level064Handle>(root, "Handle", 2, 0);
            handle.safe = safe;
            handle.direction = RotateBehaviour.Direction.Any;
            Obj<Level064Keyboard>(root, "Pad", -2, -2).safe = safe;
            var theLock = Obj<Level064Lock>(root, "Lock", 0, 1);
            theLock.safe = safe;
            theLock.entities = Items(Item(root, "Pin", 2, -4));
            var door = Obj<Level064Door>(root, "Door", 0, -2);
            door.stand = Kit.Child(root, "Stand", 0, -2).transform;
            door.keyEntity = key;
            door.entities = Items(key);
            var loader = Kit.Add<KeyboardLoader>(Kit.Child(root, "Loader"));
            loader.prefab = Keypad(Kit.Prefab("Pad"), null).gameObject;
            loader.validPassword = "482";
            Kit.Play(root, 64);

            Kit.Tap(Live("Btn"));
            // Turning only to -10 degrees does not light Lamp1; the next turn, from -10 to 140,
            // does.
            Kit.Turn(Live("Handle"), 0, -10);
            Assert.False(On("Lamp1"));
            Kit.Turn(Live("Handle"), -10, 140);
            Assert.True(On("Lamp1"));
            Kit.Tap(Live("Pad"));
            Kit.Wait(1);
            foreach (char c in "482")
            {
                // The code is entered by tapping Key4, Key8 and Key2 on the loaded keypad.
                Tap("Key" + c, 1, 0.3f);
            }
            Kit.Wait(0.3f);
            // After the code, Lamp2 is on and Lamp3 is still off.
            Assert.True(Live("Lamp2").activeSelf && !Live("Lamp3").activeSelf);
            var safeGo = Live("Safe");
            Kit.Drag(safeGo, safeGo.transform.position + Vector3.right * 0.7f);
            Pick("Pin");
            Use(0, "Lock");
            // With the lock opened the Safe is still active, so a second slide is needed before it
            // disappears.
            Assert.True(safeGo.activeSelf);
            Kit.Drag(safeGo, safeGo.transform.position + Vector3.right * 0.7f);
            Assert.False(safeGo.activeSelf);
            Pick("Key");
            Kit.Wait(1);
            // After the key is taken, the stand moves to x = 4.
            Assert.Equal(4f, Live("Stand").transform.localPosition.x, 3);
            Use(1, "Door");
            Kit.Wait(1.1f);
            Kit.AssertCompleted(64);
        }
    }
}
