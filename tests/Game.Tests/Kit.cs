using Example;
using Game.Components;
using Game.Data;
using Game.Managers;
using Game.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Shared test steps: boot the example's scene, build level prefabs, play them with pointer input.
    /// </summary>
    public static class Kit
    {
        /// <summary>
        /// No test reaches outside this machine: every boot's privacy check meets a closed local port.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void KeepRequestsLocal()
        {
            UnityEngine.Networking.UnityWebRequest.hostOverrides["privacy.example"] = "http://127.0.0.1:1/";
        }

        /// <summary>
        /// A fresh game at the menu: privacy agreed, gates opened.
        /// </summary>
        public static void Boot()
        {
            Host.Reset();
            BootScene.Build();
            Wait(1);
            Tap(GameObject.Find("Agree"));
            OpenGates();
        }

        /// <summary>
        /// Waits for the gates to unlock, taps them open and waits for them to open.
        /// </summary>
        public static void OpenGates()
        {
            Wait(1);
            Tap(UIManager.Instance.GetGates());
            Wait(1);
        }

        public static UIDialog.Type? TopDialog()
        {
            var open = UIManager.Instance.GetOpenDialogs();
            return open.Count > 0 ? open[open.Count - 1].type : (UIDialog.Type?)null;
        }

        public static UIScreen.Type CurrentScreen() => UIManager.Instance.GetCurrentScreen().GetScreenType();

        public static GameObject Prefab(string name) => Host.NewPrefab(name);

        public static GameObject Child(GameObject parent, string name, float x = 0, float y = 0) => BootScene.Child(parent, name, x, y);

        public static T Add<T>(GameObject go) where T : Component => go.AddComponent<T>();

        public static BoxCollider2D Box(GameObject go, float w = 1, float h = 1)
        {
            BoxCollider2D box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(w, h);
            return box;
        }

        public static void Set(object target, string field, object value) => BootScene.Set(target, field, value);

        /// <summary>
        /// Boots a fresh game, then makes the level's prefab root (LevelController, exit "Exit") to build on.
        /// </summary>
        public static GameObject Level(int id)
        {
            Boot();
            return BootScene.Level(id);
        }

        /// <summary>
        /// Loads the level as the Levels dialog does and opens the gates on it.
        /// </summary>
        public static void Play(GameObject levelPrefab, int id)
        {
            LevelData level = GameManager.Instance.levels[id - 1];
            Resources.Register(level.path, levelPrefab);
            EventsManager.Instance.TriggerEvent(new LoadLevelEvent { level = level });
            OpenGates();
        }

        public static void Tap(GameObject go)
        {
            EventSystem.Click(go);
            Host.Frame();
        }

        public static void Tap(Component c) => Tap(c.gameObject);

        public static void Drag(GameObject go, Vector3 worldTo, int steps = 6)
        {
            Press(go, go.transform.position);
            MoveTo(go, worldTo, steps);
            Lift(go);
        }

        /// <summary>
        /// One press on go at the first world point, dragged through the others; released at the last one
        /// unless release is false (then Lift releases it).
        /// </summary>
        public static void Stroke(GameObject go, bool release, params Vector3[] points)
        {
            Press(go, points[0]);
            for (int i = 1; i < points.Length; i++)
            {
                MoveTo(go, points[i], 5);
            }
            if (release)
            {
                Lift(go);
            }
        }

        /// <summary>
        /// Presses go's rim at angle a (degrees) and drags the pointer round its pivot to angle b in steps
        /// of at most 10 degrees, then releases.
        /// </summary>
        public static void Turn(GameObject go, float a, float b)
        {
            Vector3 pivot = go.transform.position;
            System.Func<float, Vector3> rim = d => pivot + Quaternion.Euler(0, 0, d) * Vector3.right;
            int n = Mathf.CeilToInt(Mathf.Abs(b - a) / 10f);
            Press(go, rim(a));
            for (int i = 1; i <= n; i++)
            {
                MoveTo(go, rim(a + (b - a) * i / n), 1);
            }
            Lift(go);
        }

        public static void Lift(GameObject go)
        {
            EventSystem.Release(go, _pointer);
            Host.Frame();
        }

        // Where the pressed pointer is, in screen pixels.
        static Vector2 _pointer;

        static void Press(GameObject go, Vector3 world)
        {
            EventSystem.Press(go, _pointer = Camera.main.WorldToScreenPoint(world));
            Host.Frame();
        }

        // Drags the pressed pointer in a straight line to the world point, a frame after each of the steps.
        static void MoveTo(GameObject go, Vector3 world, int steps)
        {
            Vector2 from = _pointer, to = Camera.main.WorldToScreenPoint(world);
            for (int i = 1; i <= steps; i++)
            {
                EventSystem.Drag(go, _pointer = Vector2.Lerp(from, to, (float)i / steps));
                Host.Frame();
            }
        }

        public static void Wait(float seconds) => Host.Seconds(seconds);

        /// <summary>
        /// The exit is open; tapping it leaves the level saved Completed and the next one Opened.
        /// </summary>
        public static void AssertCompleted(int id)
        {
            Corridor exit = Exit();
            Assert.True(exit.enabled && exit.GetComponent<Collider2D>().enabled);
            Tap(exit);
            Assert.Equal((int)LevelData.State.Completed, PlayerPrefs.GetInt(string.Format("Level{0:D3}.State", id)));
            if (id < GameManager.Instance.maxLevelId)
            {
                Assert.NotEqual((int)LevelData.State.Closed, PlayerPrefs.GetInt(string.Format("Level{0:D3}.State", id + 1)));
            }
        }

        /// <summary>
        /// The level is not solved yet: its exit is off and cannot be tapped.
        /// </summary>
        public static void AssertExitClosed()
        {
            Corridor exit = Exit();
            Assert.False(exit.enabled || exit.GetComponent<Collider2D>().enabled);
        }

        static Corridor Exit() => GameManager.Instance.GetCurrentLevelController().corridor;

        /// <summary>
        /// The object of that name in the running level (null when there is none).
        /// </summary>
        public static T Live<T>(string name) where T : Component
        {
            foreach (Transform t in GameManager.Instance.GetCurrentLevelController().GetComponentsInChildren<Transform>(true))
            {
                if (t.name == name)
                {
                    return t.GetComponent<T>();
                }
            }
            return null;
        }
    }
}
