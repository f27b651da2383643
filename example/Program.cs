using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Game.Managers;
using Game.UI;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>
    /// The host's part of Unity: boots the scene, runs the player loop, passes taps typed on stdin
    /// ("tap NAME", "wait SECONDS", "quit") and prints what the screen shows after each. The game's log goes to stderr.
    /// </summary>
    public static class Program
    {
        static TextWriter _screen;

        public static void Main()
        {
            _screen = Console.Out;
            Console.SetOut(Console.Error);
            BootScene.Build();
            Host.Seconds(1);
            Print();
            string line;
            while (!Host.quitRequested && (line = Console.ReadLine()) != null)
            {
                string[] words = line.Trim().Split(new[] { ' ' }, 2);
                float seconds;
                if (words[0] == "quit")
                {
                    break;
                }
                else if (words[0] == "tap" && words.Length == 2)
                {
                    GameObject target = Find(words[1].Trim());
                    if (target == null)
                    {
                        _screen.WriteLine("nothing to tap named " + words[1]);
                        continue;
                    }
                    EventSystem.Click(target);
                    Host.Frame();
                }
                else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                {
                    Host.Seconds(seconds);
                }
                else
                {
                    _screen.WriteLine(line.Trim().Length > 0 ? "commands: tap <name>, wait <seconds>, quit" : "");
                    continue;
                }
                Print();
            }
            // Unity writes the preferences when the application quits.
            PlayerPrefs.Save();
        }

        /// <summary>
        /// The scene's active objects in draw order: the world (the level), then the canvas.
        /// </summary>
        static List<Transform> Drawn()
        {
            Transform canvas = Object.FindObjectOfType<Canvas>().transform;
            List<Transform> world = new List<Transform>(), ui = new List<Transform>();
            foreach (Transform t in Object.FindObjectsOfType<Transform>())
            {
                (t.IsChildOf(canvas) ? ui : world).Add(t);
            }
            world.AddRange(ui);
            return world;
        }

        /// <summary>
        /// The topmost object with that name (or else with a label of that text) that no hover or closed gates cover.
        /// </summary>
        static GameObject Find(string name)
        {
            List<Transform> drawn = Drawn();
            int top = 0;
            for (int i = 0; i < drawn.Count; i++)
            {
                UIGates gates = drawn[i].GetComponent<UIGates>();
                if (drawn[i].GetComponent<UIHover>() != null || (gates != null && gates.enabled))
                {
                    top = i;
                }
            }
            for (int pass = 0; pass < 2; pass++)
            {
                for (int i = drawn.Count - 1; i >= top; i--)
                {
                    TMP_Text label = drawn[i].GetComponent<TMP_Text>();
                    if (pass == 0 ? drawn[i].name == name : label != null && label.text == name)
                    {
                        return drawn[i].gameObject;
                    }
                }
            }
            return null;
        }

        static void Print()
        {
            UIManager ui = UIManager.Instance;
            List<string> dialogs = new List<string>(), labels = new List<string>(), objects = new List<string>();
            ui.GetOpenDialogs().ForEach(d => dialogs.Add(d.type.ToString()));
            foreach (Transform t in Drawn())
            {
                TMP_Text label = t.GetComponent<TMP_Text>();
                Collider2D collider = t.GetComponent<Collider2D>();
                if (label != null && label.enabled && !string.IsNullOrEmpty(label.text))
                {
                    labels.Add(label.text.Replace('\n', ' '));
                }
                if (collider != null && collider.enabled)
                {
                    objects.Add(t.name);
                }
            }
            UIScreen screen = ui.GetCurrentScreen();
            _screen.WriteLine("[{0}] dialogs: {1} | gates: {2} | objects: {3}", screen != null ? screen.GetScreenType().ToString() : "-",
                dialogs.Count > 0 ? string.Join(", ", dialogs) : "none", ui.GetGates().gateTop.gameObject.activeSelf ? "closed" : "open",
                objects.Count > 0 ? string.Join(", ", objects) : "none");
            _screen.WriteLine("  " + string.Join(" | ", labels));
        }
    }
}
