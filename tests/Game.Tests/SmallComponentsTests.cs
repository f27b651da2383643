/*
 * xUnit tests that each drive one small game component through simulated frames, key presses, taps
 * and waits, then check what it left behind. Each test begins with Host.Reset or Kit.Boot, builds
 * fresh objects, and checks files, label text, camera values, shader properties, transforms or the
 * hierarchy. The Wake helper is used where a component needs its inspector fields filled before it
 * starts.
 */
using System;
using System.IO;
using Game.Behaviours;
using Game.Components;
using Game.Components.Effects;
using Game.Effects;
using Game.UI;
using Game.UI.Debug;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class SmallComponentsTests
    {
        // Adds the component to an inactive object, fills its inspector fields, then wakes it.
        static T Wake<T>(GameObject go, Action<T> set) where T : Component
        {
            // Unity delays Awake and OnEnable on an inactive object until it is activated, so the
            // setter's values are already there when they run.
            go.SetActive(false);
            T c = go.AddComponent<T>();
            set(c);
            go.SetActive(true);
            return c;
        }

        [Fact]
        public void SpaceSavesANewScreenshotEachTime()
        {
            Host.Reset();
            // The current directory points at a fresh temp folder, so the relative Screenshots
            // folder is created there; the finally block restores it and deletes the folder even
            // when an assert fails.
            string cwd = Environment.CurrentDirectory, dir = Directory.CreateTempSubdirectory().FullName;
            Environment.CurrentDirectory = dir;
            try
            {
                new GameObject("Shotter").AddComponent<ScreenShotter>();
                Input.PressKey("a");
                Host.Frame();
                // A key other than space must not even create the folder.
                Assert.False(Directory.Exists("Screenshots"));
                Input.PressKey("space");
                Host.Frame();
                string first = Assert.Single(Directory.GetFiles("Screenshots"));
                Assert.Matches(@"Screenshot\d{18}\.png$", first);
                Input.PressKey("space");
                Host.Frame();
                // Exactly one file differs from the first, so the second press wrote a new name
                // instead of overwriting.
                string second = Assert.Single(Directory.GetFiles("Screenshots"), shot => shot != first);
                Assert.Matches(@"Screenshot\d{18}\.png$", second);
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void FpsLabelShowsTheSmoothedRateAtMostTenTimesASecond()
        {
            Host.Reset();
            GameObject go = new GameObject("Fps");
            TextMeshProUGUI label = go.AddComponent<TextMeshProUGUI>();
            go.AddComponent<FPSLogger>();
            Host.Frame();
            Assert.Equal("600", label.text);
            // The text still reads 600 after five more frames, so the label is not rewritten every
            // frame; only after two seconds does it show the smoothed 60.
            Host.Frames(5);
            Assert.Equal("600", label.text);
            Kit.Wait(2);
            Assert.Equal("60", label.text);
        }

        [Fact]
        public void StretchCameraClampsTheAspectAndCoversTheTopOnlyWhenClamped()
        {
            Host.Reset();
            Camera camera = new GameObject("Main Camera").AddComponent<Camera>();
            foreach (float original in new[] { 0.45f, 0.75f })
            {
                camera.aspect = original;
                float m11 = camera.projectionMatrix.m11;
                AspectRatioFitter fitter = new GameObject("UI").AddComponent<AspectRatioFitter>();
                GameObject cover = new GameObject("HoverTop");
                // Each pass adds a new fitter, cover and StretchCamera to the same camera, so
                // results from the first aspect carry over into nothing checked in the second.
                Wake<StretchCamera>(new GameObject("Stretch"), s => { Kit.Set(s, "_guiAspectFitter", fitter); Kit.Set(s, "_hoverTop", cover); });
                // With 0.45 the aspect is raised to 0.56, m11 is scaled by 1 - 0.56 + 0.45 = 0.89
                // and the cover is shown; with 0.75 the aspect stays, the factor is 1 and the
                // cover stays hidden.
                float aspect = Math.Max(original, 0.56f);
                Assert.Equal(aspect, camera.aspect);
                Assert.Equal(aspect, fitter.aspectRatio);
                Assert.Equal(m11 * (1 - aspect + original), camera.projectionMatrix.m11, 5);
                Assert.Equal(original < 0.56f, cover.activeSelf);
            }
        }

        [Fact]
        public void ShaderDriversReachTheRenderer()
        {
            Host.Reset();
            SpriteRenderer waves = new GameObject("Waves").AddComponent<SpriteRenderer>();
            waves.gameObject.AddComponent<WavesEffect>();
            Kit.Wait(5);
            Assert.Equal(0.5f, waves.material.GetFloat("_EffectTime"), 2);
            Kit.Wait(6);
            // The value is 0.5 after five seconds but 0.1 after eleven, so it falls back rather
            // than growing without limit.
            Assert.Equal(0.1f, waves.material.GetFloat("_EffectTime"), 2);

            GameObject masked = new GameObject("Masked");
            SpriteRenderer renderer = masked.AddComponent<SpriteRenderer>();
            Sprite mask = Sprite.Create("Mask", 4, 4);
            // The mask is set before wake-up so MaskedSprite sees it when it starts.
            Wake<MaskedSprite>(masked, m => m.maskSprite = mask);
            SelectableSprite selectable = masked.AddComponent<SelectableSprite>();
            selectable.percentage = 0.3f;
            Host.Frame();
            MaterialPropertyBlock block = new MaterialPropertyBlock();
            // Both values are read from the renderer's property block, not its material.
            renderer.GetPropertyBlock(block);
            Assert.Same(mask.texture, block.GetTexture("_MaskTex"));
            Assert.Equal(0.3f, block.GetFloat("_WhitePercentage"));
        }

        [Fact]
        public void JellyClickPunchesTheScaleAndEndsAtTheOriginalAlsoWhenTappedAgain()
        {
            Kit.Boot();
            GameObject jelly = new GameObject("Jelly");
            Kit.Box(jelly);
            jelly.AddComponent<JellyClickEffect>();
            Kit.Tap(jelly);
            Kit.Wait(0.2f);
            Assert.NotEqual(Vector3.one, jelly.transform.localScale);
            // The second tap lands while the first punch is still running; the later wait checks
            // that the scale still settles exactly at one.
            Kit.Tap(jelly);
            Kit.Wait(0.2f);
            Assert.NotEqual(Vector3.one, jelly.transform.localScale);
            Kit.Wait(1);
            Assert.Equal(Vector3.one, jelly.transform.localScale);
        }

        [Fact]
        public void BezierMoveFollowsTheCurveAndStopsOnTheDestination()
        {
            Host.Reset();
            BezierMoveBehaviour bezier = new GameObject("Mover").AddComponent<BezierMoveBehaviour>();
            bezier.destPosition = new Vector2(4, 0);
            bezier.srcTangentPosition = new Vector2(0, 4);
            bezier.destTangentPosition = new Vector2(4, 4);
            bezier.Move(1);
            // The start is the origin, so at the curve's midpoint the cubic Bezier gives x =
            // 0.375*4 + 0.125*4 = 2 and y = 0.375*4 + 0.375*4 = 3.
            Host.Frames(31);
            Vector3 half = bezier.transform.localPosition;
            Assert.Equal(2, half.x, 3);
            Assert.Equal(3, half.y, 3);
            Assert.Equal(-1, half.z);
            Kit.Wait(1);
            Assert.Equal(new Vector3(4, 0, -1), bezier.transform.localPosition);
            // Moving the object after arrival must stick, which shows the mover has stopped.
            bezier.transform.localPosition = Vector3.zero;
            Host.Frame();
            Assert.Equal(Vector3.zero, bezier.transform.localPosition);
            // A zero duration puts the object on the destination after a single frame.
            bezier.Move(0);
            Host.Frame();
            Assert.Equal(new Vector3(4, 0, -1), bezier.transform.localPosition);
        }

        [Fact]
        public void PrefabBlockPutsItsPrefabInItsPlaceAndLevelDebuggerHidesItself()
        {
            Host.Reset();
            GameObject prefab = Kit.Prefab("Panel");
            Kit.Child(prefab, "Title");
            GameObject parent = new GameObject("Canvas");
            Wake<UIPrefabBlock>(Kit.Child(parent, "Block"), b => b.prefab = prefab);
            Host.Frame();
            // The Block child is gone and a clone of the prefab, with its Title child, hangs under
            // the same parent.
            Assert.Null(GameObject.Find("Block"));
            Transform panel = Assert.Single(parent.GetComponentsInChildren<Transform>(), t => t.name == "Panel(Clone)");
            Assert.Equal("Title", panel.GetChild(0).name);

            GameObject debug = new GameObject("Debugger");
            debug.AddComponent<LevelDebugger>();
            // LevelDebugger turns its own object off as soon as it is added.
            Assert.False(debug.activeSelf);
        }
    }
}
