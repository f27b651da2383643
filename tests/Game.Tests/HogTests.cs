/*
 * Plays a hidden-object round on a location built in code: twelve drawn HOGObject entries on a
 * grid, a tappable background and a hint prefab, registered under every location's path. Tests
 * enter through the locations dialog, wait out the get-ready message, then tap objects or the
 * background and read the HOG screen's timer, multiplier and hint labels, the floating score texts
 * and the objects list. The helpers read only what the player would see: the current screen, the
 * active list links, their labels and the notification texts.
 */
using System.Linq;
using Game.Data;
using Game.HOG;
using Game.Managers;
using Game.UI;
using Game.UI.Dialogs;
using Game.UI.Hog;
using Game.UI.Screens;
using TMPro;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class HogTests
    {
        const string Keys = "Banana Bell Bone Hat Lamp Map Gem Sun Mask Book Cup Flag";

        // Boots, registers a location prefab of 12 objects under each type's path, sets Maya's saved score.
        static void Boot(int mayaScore = 0)
        {
            Kit.Boot();
            var root = Kit.Prefab("Location");
            var c = Kit.Add<HOGController>(root);
            Kit.Add<HOGBackground>(Kit.Box(Kit.Child(root, "Background"), 5, 9).gameObject).controller = c;
            string[] keys = Keys.Split(' ');
            c.objects = keys.Select((k, i) =>
            {
                // Places object i on a 3 by 4 grid: x is i % 3 - 1 and y is i / 3 * 2 - 3, so
                // index 4 sits at (0, -1) and index 11 at (1, 3).
                var h = LevelKit.Drawn<HOGObject>(root, k, i % 3 - 1, i / 3 * 2 - 3);
                h.translationKey = k;
                return h;
            }).ToArray();
            var hint = Kit.Prefab("Hint");
            Kit.Add<SpriteRenderer>(hint);
            c.hintParticlePrefab = Kit.Add<HogHint>(hint);
            foreach (var d in HOGManager.Instance.locations)
            {
                // Every location path maps to the same root, so whichever location is entered
                // loads these twelve objects.
                Resources.Register(d.path, root);
            }
            HOGManager.Instance.locations[0].score = mayaScore;
        }

        static UILocationButton[] OpenLocations()
        {
            Kit.Tap(GameObject.Find("HiddenObjects"));
            Kit.Wait(1);
            return Object.FindObjectsOfType<UILocationButton>();
        }

        // Enters the location through its button and waits out the get-ready message.
        static void Enter(int type = 0)
        {
            Kit.Tap(OpenLocations()[type]);
            // 3.5 seconds outlasts the get-ready message; after it no dialog is open and the clock
            // shows 01:59.
            Kit.Wait(3.5f);
        }

        static UIHogScreen Screen => (UIHogScreen)UIManager.Instance.GetCurrentScreen();
        static UIObjectsList.ObjectLink[] Listed => UIManager.Instance.GetObjectsListController().links.Where(l => l.active).ToArray();
        static string[] Names => Listed.Select(l => l.label.text).ToArray();
        /// <summary>
        /// Each find spawns a floating score text under the notifications controller; this collects
        /// their texts.
        /// </summary>
        static string[] Floating => UIManager.Instance.GetNotificationsController().GetComponentsInChildren<TextMeshProUGUI>().Select(l => l.text).ToArray();

        [Fact]
        public void LocationsShowStarsOrLockAndLoadIntoTheHogScreen()
        {
            Boot(5200);
            var b = OpenLocations();
            // A saved 5200 of 8000 gives a star fill of about 0.613, not 5200 / 8000 = 0.65, so
            // the fill is not the plain score ratio.
            Assert.Equal("5200/8000", b[0].pointsLabel.text);
            Assert.Equal(0.6133f, b[0].starsView.fillAmount, 3);
            Assert.Equal("0/1000", b[1].pointsLabel.text);
            // The third location is locked: it shows a message instead of points and a tinted
            // background, and tapping it keeps the locations dialog open.
            Assert.True(b[2].messageLabel.gameObject.activeSelf);
            Assert.False(b[2].pointsLabel.gameObject.activeSelf);
            Assert.NotEqual(Color.white, b[2].backgroundImageView.color);
            Kit.Tap(b[2]);
            Assert.Equal(UIDialog.Type.HogLocations, Kit.TopDialog());
            Kit.Tap(b[1]);
            Assert.Equal(UIDialog.Type.HogMessage, Kit.TopDialog());
            Assert.Equal("Get ready!", Object.FindObjectOfType<UIHogMessageDialog>().foregroundMessageLabel.text);
            Kit.Wait(3.5f);
            Assert.Null(Kit.TopDialog());
            Assert.Equal(UIScreen.Type.Hog, Screen.GetScreenType());
            Assert.Equal(HOGLocationData.LocationType.England, Object.FindObjectOfType<HOGController>().GetData().type);
            Assert.Equal("01:59", Screen.levelTimerLabel.text);
        }

        [Fact]
        public void FindsScoreWithARisingMultiplierAndRefillTheList()
        {
            Boot();
            Enter();
            var english = Keys.Split(' ').Select(k => LanguageManager.Instance.GetValue("HOG" + k)).ToArray();
            Assert.Equal(4, Names.Length);
            Assert.Subset(english.ToHashSet(), Names.ToHashSet());
            var unlisted = Object.FindObjectsOfType<HOGObject>().First(o => !Listed.Any(l => l.searchableObject == o));
            Kit.Tap(unlisted);
            Assert.Empty(Floating);
            var first = Names[0];
            // The first find floats 50 and raises the multiplier to x2; the second, at x2, floats
            // 100 and raises it to x3, so a find scores 50 times the multiplier in force.
            Kit.Tap(Listed[0].searchableObject);
            Assert.Equal(new[] { "50" }, Floating);
            Assert.Equal("x2", Screen.multiplierIndicatorLabel.text);
            Kit.Tap(Listed[1].searchableObject);
            Assert.Contains("100", Floating);
            Assert.Equal("x3", Screen.multiplierIndicatorLabel.text);
            Kit.Wait(1);
            Assert.Equal(4, Names.Length);
            Assert.DoesNotContain(first, Names);
            Kit.Wait(2);
            Assert.Equal("", Screen.multiplierIndicatorLabel.text);
            Kit.Wait(10);
            // The clock read 01:59 after the get-ready wait; the 1 + 2 + 10 seconds waited since
            // bring it to 01:46.
            Assert.Equal("01:46", Screen.levelTimerLabel.text);
        }

        [Fact]
        public void MissesResetTheMultiplierShowCrossesAndTheFifthRests()
        {
            Boot();
            Enter();
            var bg = Object.FindObjectOfType<HOGBackground>();
            Kit.Tap(Listed[0].searchableObject);
            Kit.Tap(bg);
            Assert.Equal("", Screen.multiplierIndicatorLabel.text);
            Assert.Single(Object.FindObjectsOfType<HogCross>(), x => x.renderer2d.enabled);
            // Four more misses, five in all, open the rest message with a 3-second countdown.
            for (int i = 0; i < 4; i++)
            {
                Kit.Tap(bg);
            }
            Assert.Equal(UIDialog.Type.HogMessage, Kit.TopDialog());
            var rest = Object.FindObjectOfType<UIHogMessageDialog>();
            Assert.Equal("Paused!", rest.foregroundMessageLabel.text);
            Assert.Equal("3", rest.foregroundTimerLabel.text);
            var time = Screen.levelTimerLabel.text;
            Kit.Wait(2);
            // The round clock stands still while the rest message shows and runs again once it
            // closes after 3.5 seconds.
            Assert.Equal(time, Screen.levelTimerLabel.text);
            Kit.Wait(1.5f);
            Assert.Null(Kit.TopDialog());
            Kit.Wait(2);
            Assert.NotEqual(time, Screen.levelTimerLabel.text);
        }

        [Fact]
        public void HintPointsAtAListedObjectThenCoolsDown()
        {
            Boot();
            Enter();
            Kit.Tap(GameObject.Find("Hint"));
            var hint = Object.FindObjectOfType<HogHint>();
            // The hint sits on a listed object's position with z lowered by 2.
            Assert.Contains(Listed, l => l.searchableObject.transform.position + new Vector3(0, 0, -2) == hint.transform.position);
            Kit.Wait(5.5f);
            // 5.5 seconds after the hint, the cooldown reads 10; a tap during cooldown spawns
            // nothing and the label counts down to 9.
            Assert.Equal("10", Screen.hintTimerLabel.text);
            Kit.Tap(GameObject.Find("Hint"));
            Kit.Wait(1);
            Assert.Equal("9", Screen.hintTimerLabel.text);
            Assert.Null(Object.FindObjectOfType<HogHint>());
            Kit.Wait(10);
            Assert.False(Screen.hintTimerGroup.gameObject.activeSelf);
            Kit.Tap(GameObject.Find("Hint"));
            Assert.NotNull(Object.FindObjectOfType<HogHint>());
        }

        [Fact]
        public void TimeoutFailsThenReplayRestartsAndContinueLeaves()
        {
            Boot();
            Enter();
            Kit.Tap(Listed[0].searchableObject);
            // 121 seconds outlast the two-minute clock, so it stops at 00:00 and the failed dialog
            // opens.
            Kit.Wait(121);
            Assert.Equal("00:00", Screen.levelTimerLabel.text);
            Assert.Equal(UIDialog.Type.HogFailed, Kit.TopDialog());
            // Replay reloads the round: after the get-ready wait the clock is back at 01:59, four
            // names are listed and all twelve objects exist again.
            Kit.Tap(GameObject.Find("Replay"));
            Kit.Wait(3.5f);
            Assert.Null(Kit.TopDialog());
            Assert.Equal("01:59", Screen.levelTimerLabel.text);
            Assert.Equal(4, Names.Length);
            Assert.Equal(12, Object.FindObjectsOfType<HOGObject>().Length);
            Kit.Wait(121);
            Kit.Tap(GameObject.Find("Continue"));
            Kit.Wait(1);
            Assert.Equal(UIScreen.Type.Menu, Kit.CurrentScreen());
            Assert.Null(Object.FindObjectOfType<HOGController>());
            Assert.Empty(Listed);
        }

        [Fact]
        public void CompletionCountsTheScoreFillsStarsAndSaves()
        {
            Boot(600);
            Enter();
            // Ten finds complete the round; frames run until each found object deactivates so the
            // next listed object is current.
            for (int i = 0; i < 10; i++)
            {
                var o = Listed[0].searchableObject;
                Kit.Tap(o);
                while (o.gameObject.activeSelf)
                {
                    Host.Frame();
                }
            }
            Assert.Equal(UIDialog.Type.HogCompleted, Kit.TopDialog());
            var d = Object.FindObjectOfType<UIHogCompletedDialog>();
            // The completed dialog starts at the saved 600, a fill of about 0.12 and a score of 0;
            // a tap before the count ends does not close it.
            Assert.Equal(0.12f, d.starsImage.fillAmount, 2);
            Assert.Equal("0", d.scoreLabel.text);
            Kit.Tap(d.buttonBackgroundImage);
            Assert.Equal(UIDialog.Type.HogCompleted, Kit.TopDialog());
            Kit.Wait(2);
            // Two seconds later the round's 2000 is counted in: 600 + 2000 = 2600 is saved and the
            // fill reaches 0.408.
            Assert.Equal("2000", d.scoreLabel.text);
            Assert.Equal(0.408f, d.starsImage.fillAmount, 3);
            Assert.Equal("Next star in 2400 points", d.nextStarScoreLabel.text);
            Assert.Equal(2600, PlayerPrefs.GetInt("HOGLocationMaya.Score"));
            Kit.Tap(d.buttonBackgroundImage);
            Kit.Wait(1);
            var menu = (UIMenuScreen)UIManager.Instance.GetCurrentScreen();
            Assert.Equal("Stars: 2/20", menu.hogProgressLabel.text);
        }

        [Fact]
        public void PauseFreezesTheRoundWithoutRestartOrSkip()
        {
            Boot();
            Enter();
            Kit.Tap(GameObject.Find("Pause"));
            var pause = Object.FindObjectOfType<UIPauseDialog>();
            Assert.Equal(UIDialog.Type.Pause, Kit.TopDialog());
            // Pausing locks the HOG manager and hides restart and skip; the clock holds still
            // until Continue.
            Assert.True(HOGManager.Instance.Locked());
            Assert.False(pause.restartButton.activeSelf || pause.skipButton.activeSelf);
            var time = Screen.levelTimerLabel.text;
            Kit.Wait(3);
            Assert.Equal(time, Screen.levelTimerLabel.text);
            Kit.Tap(GameObject.Find("Continue"));
            Kit.Wait(2);
            Assert.NotEqual(time, Screen.levelTimerLabel.text);
            Kit.Tap(GameObject.Find("Pause"));
            Kit.Tap(GameObject.Find("Menu"));
            Kit.Wait(1);
            Assert.Equal(UIScreen.Type.Menu, Kit.CurrentScreen());
            Assert.Null(Object.FindObjectOfType<HOGController>());
        }
    }
}
