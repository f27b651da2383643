using Game.Behaviours;
using Game.Levels.Level018;
using UnityEngine;
using Xunit;
using static Game.Tests.LevelKit;

namespace Game.Tests
{
    public class Level018Tests
    {
        [Fact]
        public void ChainFreesTheKeyAndTorchRaisesTheShield()
        {
            // Builds level 18 with a key whose collider starts off, a chain linked to a hover
            // point and the key, and a torch linked to a shield. Only a full chain pull counts.
            // Turning the torch raises the shield and leaves the torch at 180 degrees. After both,
            // the key can be tapped into cell 0.
            var root = Kit.Level(18);
            var key = Item(root, "Key", 2, 2);
            key.GetComponent<Collider2D>().enabled = false;
            var chain = Obj<Level018Chain>(root, "Chain", -2, 0);
            chain.dragTarget = chain.transform;
            chain.dragDirection = DragBehaviour.Direction.Vertical;
            chain.verticalLimits = new Vector2(-2, 0);
            chain.hoverTransform = Kit.Child(root, "Hover", 2, 1).transform;
            chain.keyCollider = key.GetComponent<Collider2D>();
            Obj<Level018Torch>(root, "Torch", 0, -2).shieldTransform = Kit.Child(root, "Shield", 0, -3).transform;
            Kit.Play(root, 18);

            var liveChain = Kit.Live<Level018Chain>("Chain");
            // A half pull to y -1 springs back to 0 and must leave the key's collider off.
            Kit.Drag(liveChain.gameObject, new Vector3(-2, -1, 0));
            Kit.Wait(1.1f);
            Assert.Equal(0f, liveChain.transform.localPosition.y, 2);
            Assert.False(liveChain.keyCollider.enabled);

            Kit.Drag(liveChain.gameObject, new Vector3(-2, -2, 0));
            Kit.Wait(2);
            Assert.False(liveChain.enabled);
            Assert.Equal(4f, liveChain.hoverTransform.localPosition.y, 3);

            var liveTorch = Kit.Live<Level018Torch>("Torch");
            // Turns the torch 50 degrees downward, from 90 to 40, in five 10-degree steps.
            Kit.Turn(liveTorch.gameObject, 90, 40);
            Kit.Wait(1);
            Assert.False(liveTorch.enabled);
            Assert.Equal(2f, liveTorch.shieldTransform.localPosition.y, 3);
            Assert.Equal(180f, liveTorch.transform.localEulerAngles.z, 2);

            Kit.Tap(liveChain.keyCollider);
            Assert.Equal(liveChain.keyCollider.GetComponent<Game.Components.Entity>(), Cell(0).GetEntity());
            Kit.AssertExitClosed();
        }
    }
}
