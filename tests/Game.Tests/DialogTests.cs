/*
 * Drives the game's dialogs end to end: each test boots through Kit, opens a dialog by tapping a
 * named object, presses buttons found by object name, then checks the top dialog, the screen, the
 * level id and saved PlayerPrefs. Kit.Wait or Kit.OpenGates is called before checking anything
 * that follows an animation or a level load. The helpers read the current level id, report whether
 * a hover blocker exists, and tap a named child of the first dialog of a type.
 */
using System.Linq;
using Ads;
using Example;
using Game.Components;
using Game.Levels.Level001;
using Game.Managers;
using Game.UI;
using Game.UI.Dialogs;
using Game.UI.Tutorial;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class DialogTests
    {
        /// <summary>
        /// Only valid while a level is loaded: with no level controller this throws, so the
        /// menu-side checks use Assert.Null on the controller instead.
        /// </summary>
        static int LevelId => GameManager.Instance.GetCurrentLevelController().GetLevelData().id;
        /// <summary>
        /// The tests expect a UIHover object while a dialog is open and none once it has closed.
        /// </summary>
        static bool Hover => Object.FindObjectOfType<UIHover>() != null;

        static void Play1() => Kit.Play(Resources.Load<GameObject>("Levels/Level001"), 1);

        // Taps the named button of the visible dialog of type T.
        static void Press<T>(string name) where T : UIDialog
        {
            // FindObjectOfType takes the first T found, and First throws when no child has the
            // name, so a misspelt button fails the test instead of tapping nothing.
            Kit.Tap(Object.FindObjectOfType<T>().GetComponentsInChildren<Transform>().First(t => t.name == name));
        }

        [Fact]
        public void PauseOffersTheLevelOptionsAndLeadsBackToTheMenu()
        {
            Kit.Boot();
            Play1();
            Kit.Tap(GameObject.Find("Pause"));
            Kit.Wait(1);
            var pause = Object.FindObjectOfType<UIPauseDialog>();
            // On level 1 the pause dialog offers restart, skip and the tutorial checkbox, and the
            // video icon stays hidden while no rewarded video is loaded.
            Assert.True(pause.restartButton.activeSelf && pause.skipButton.activeSelf && pause.tutorialCheckbox.activeSelf);
            Assert.False(pause.videoAdsIcon.activeSelf);
            Assert.Equal(100f, pause.transform.localPosition.y, 3);
            Assert.True(Hover);
            Press<UIPauseDialog>("Continue");
            Kit.Wait(1);
            // Continue hides the dialog rather than destroying it, so the same reference is still
            // checked, and the hover blocker must be gone as well.
            Assert.False(pause.gameObject.activeSelf || Hover);
            Assert.Equal(UIScreen.Type.Game, Kit.CurrentScreen());

            // Tapping the ring solves level 1, which the menu checks below rely on: the continue
            // hint moves to Level 002 and progress reads 1 of 110.
            Kit.Tap(Kit.Live<Level001Ring>("Ring"));
            Kit.Wait(1);
            AdNetwork.SetRewardedVideoLoaded(true);
            Kit.Tap(GameObject.Find("Pause"));
            Assert.True(pause.videoAdsIcon.activeSelf);
            Press<UIPauseDialog>("Menu");
            Kit.OpenGates();
            Assert.Equal(UIScreen.Type.Menu, Kit.CurrentScreen());
            Assert.Null(GameManager.Instance.GetCurrentLevelController());
            var menu = (UIMenuScreen)UIManager.Instance.GetCurrentScreen();
            Assert.Equal("Level 002", menu.continueHintLabel.text);
            Assert.Equal("Completed: 1/110", menu.levelsProgressLabel.text);
        }

        [Fact]
        public void SkipOpensTheNextLevelOrOffersAVideoFirst()
        {
            Kit.Boot();
            // Level 2 is registered by path and level 3 under the third entry of levels, so both
            // skips have a prefab to load.
            Resources.Register("Levels/Level002", BootScene.Level(2));
            Resources.Register(GameManager.Instance.levels[2].path, BootScene.Level(3));
            Play1();
            Kit.Tap(GameObject.Find("Pause"));
            Press<UIPauseDialog>("Skip");
            Kit.OpenGates();
            Assert.Null(Kit.TopDialog());
            Assert.Equal(2, LevelId);
            // Loading level 2 saves its state as 1, while level 1 must not end with state 2 after
            // a skip.
            Assert.Equal(1, PlayerPrefs.GetInt("Level002.State"));
            Assert.NotEqual(2, PlayerPrefs.GetInt("Level001.State"));

            AdNetwork.SetRewardedVideoLoaded(true);
            Kit.Tap(GameObject.Find("Pause"));
            Press<UIPauseDialog>("Skip");
            // Once a video is loaded, Skip opens the rewarded dialog instead of moving on; Cancel
            // returns to pause on level 2, Watch moves to level 3.
            Assert.Equal(UIDialog.Type.Rewarded, Kit.TopDialog());
            Press<UIRewardedDialog>("Cancel");
            Kit.Wait(1);
            Assert.Equal(UIDialog.Type.Pause, Kit.TopDialog());
            Assert.Equal(2, LevelId);
            Press<UIPauseDialog>("Skip");
            Press<UIRewardedDialog>("Watch");
            Kit.OpenGates();
            Assert.Null(Kit.TopDialog());
            Assert.Equal(3, LevelId);
        }

        [Fact]
        public void RestartLoadsTheLevelAfresh()
        {
            Kit.Boot();
            Play1();
            var ring = Kit.Live<Level001Ring>("Ring");
            Kit.Tap(ring);
            Kit.Tap(GameObject.Find("Pause"));
            Press<UIPauseDialog>("Restart");
            Kit.OpenGates();
            Assert.Null(Kit.TopDialog());
            Assert.Equal(1, LevelId);
            // The reference taken before the restart must compare equal to null, so the old ring
            // was replaced, and the new level starts with the ring's collider on and the exit off.
            Assert.True(ring == null);
            Assert.True(Kit.Live<Level001Ring>("Ring").GetComponent<Collider2D>().enabled);
            Assert.False(Kit.Live<Corridor>("Exit").enabled);
        }

        [Fact]
        public void TheExitOfASolvedLevelAsksForARatingWhenDueUntilRated()
        {
            Kit.Boot();
            Resources.Register("Levels/Level002", BootScene.Level(2));
            // Setting rateLevel to 1 makes the rating due on the first level solved.
            GameManager.Instance.GetPreferencesData().rateLevel = 1;
            Play1();
            var exit = Kit.Live<Corridor>("Exit");
            Kit.Tap(exit);
            Assert.False(exit.enabled);

            Kit.Tap(Kit.Live<Level001Ring>("Ring"));
            Kit.Wait(1);
            Kit.AssertCompleted(1);
            Assert.Equal(UIDialog.Type.Rate, Kit.TopDialog());
            Press<UIRateDialog>("Later");
            Kit.Wait(1);
            Assert.Null(Kit.TopDialog());
            // Later moves the next due level 20 ahead: 1 + 20 = 21 is saved.
            Assert.Equal(21, PlayerPrefs.GetInt("Game.RateLevel"));

            // Due again, as it would be 20 levels later.
            GameManager.Instance.GetPreferencesData().rateLevel = 1;
            Kit.Tap(exit);
            Assert.Equal(UIDialog.Type.Rate, Kit.TopDialog());
            // Rate saves Game.Rated as 1 and opens exactly one link; after that the exit opens no
            // dialog and loads level 2.
            Press<UIRateDialog>("Rate");
            Kit.Wait(1);
            Assert.Null(Kit.TopDialog());
            Assert.Equal(1, PlayerPrefs.GetInt("Game.Rated"));
            Assert.Equal(new[] { "market://details?id=com.example.doors_challenge2" }, Application.openedUrls);
            Kit.Tap(exit);
            Kit.OpenGates();
            Assert.Null(Kit.TopDialog());
            Assert.Equal(2, LevelId);
        }

        [Fact]
        public void QuitDialogContinuesOrEndsTheProgram()
        {
            Kit.Boot();
            Kit.Tap(GameObject.Find("Quit"));
            Press<UIQuitDialog>("Continue");
            Kit.Wait(1);
            Assert.Null(Kit.TopDialog());
            // Continue closes the dialog without asking the host to quit; only the Quit button
            // sets it.
            Assert.False(Host.quitRequested);
            Kit.Tap(GameObject.Find("Quit"));
            Press<UIQuitDialog>("Quit");
            Assert.True(Host.quitRequested);
        }

        [Fact]
        public void HelpClosesAtOnceAndLeavesNoHover()
        {
            Kit.Boot();
            Kit.Tap(GameObject.Find("Help"));
            Kit.Wait(1);
            Assert.Equal(UIDialog.Type.Help, Kit.TopDialog());
            Press<UIHelpDialog>("Continue");
            // Unlike pause, the help dialog is removed at once on Continue; a second later no
            // dialog is on top and no hover blocker is left.
            Assert.Null(Object.FindObjectOfType<UIHelpDialog>());
            Kit.Wait(1);
            Assert.Null(Kit.TopDialog());
            Assert.False(Hover);
        }

        [Fact]
        public void LanguageButtonsSwitchAndSaveTheLanguage()
        {
            // Host.Reset comes first so the system language can be set before the scene is built;
            // with Ukrainian, the menu comes up in Russian with the Russian button marked.
            Host.Reset();
            Application.systemLanguage = SystemLanguage.Ukrainian;
            BootScene.Build();
            Kit.Wait(1);
            Assert.Equal("Уровень 001", ((UIMenuScreen)UIManager.Instance.GetCurrentScreen()).continueHintLabel.text);
            Kit.Tap(GameObject.Find("Language"));
            var buttons = Object.FindObjectsOfType<UILanguageButton>();
            var en = buttons.First(b => b.language == SystemLanguage.English);
            var ru = buttons.First(b => b.language == SystemLanguage.Russian);
            Assert.True(ru.mark.activeSelf && !en.mark.activeSelf);
            Kit.Tap(en);
            Assert.Equal((int)SystemLanguage.English, PlayerPrefs.GetInt("Game.Language"));
            Assert.True(en.mark.activeSelf && !ru.mark.activeSelf);
            Assert.Equal("Play", LanguageManager.Instance.GetValue("MenuContinue"));
            Kit.Tap(ru);
            Assert.True(ru.mark.activeSelf && !en.mark.activeSelf);
            Assert.Equal("Играть", LanguageManager.Instance.GetValue("MenuContinue"));
        }

        [Fact]
        public void SoundsSwitchMutesAndUnmutes()
        {
            Kit.Boot();
            Play1();
            Kit.Tap(GameObject.Find("Pause"));
            var sounds = Object.FindObjectOfType<UISoundsSwitcher>();
            var played = AudioManager.Instance.GetComponent<AudioSource>().played;
            Kit.Tap(sounds);
            // The default of 1 makes this pass only if 0 was actually written.
            Assert.Equal(0, PlayerPrefs.GetInt("Game.SoundsEnabled", 1));
            Assert.False(sounds.checkMarkView.activeSelf);
            int n = played.Count;
            AudioManager.Instance.PlaySound("Click");
            Assert.Equal(n, played.Count);
            Kit.Tap(sounds);
            Assert.Equal(1, PlayerPrefs.GetInt("Game.SoundsEnabled"));
            Assert.True(sounds.checkMarkView.activeSelf);
            AudioManager.Instance.PlaySound("Click");
            Assert.Equal("Click", played.Last().name);
            Assert.Equal(n + 1, played.Count);
        }

        [Fact]
        public void TutorialStatesShowOnlyWhileTheTutorialIsOn()
        {
            Kit.Boot();
            Play1();
            var states = UIManager.Instance.tutorialStates;
            Assert.True(states[0].state.activeSelf);
            Kit.Tap(states[0].state.GetComponentInChildren<UITutorialContinue>());
            Kit.Wait(1);
            Assert.False(states[0].state.activeSelf);
            UIManager.Instance.ShowTutorial("Level002Drag");
            Assert.True(states[2].state.activeSelf);
            Kit.Tap(GameObject.Find("Pause"));
            var switcher = Object.FindObjectOfType<UITutorialSwitcher>();
            Kit.Tap(switcher);
            Kit.Wait(1);
            // Switching the tutorial off saves 0, clears the check mark and hides the state
            // already on screen.
            Assert.Equal(0, PlayerPrefs.GetInt("Game.ShowTutorial", 1));
            Assert.False(switcher.checkMarkView.activeSelf || states[2].state.activeSelf);
            UIManager.Instance.ShowTutorial("Level001TapDoor");
            // With the tutorial off, showing another key must leave entry 1 with no state object.
            Assert.Null(states[1].state);
            Kit.Tap(switcher);
            Assert.Equal(1, PlayerPrefs.GetInt("Game.ShowTutorial"));
            Assert.True(switcher.checkMarkView.activeSelf);
        }
    }
}
