/*
 * Boots the game and drives the main menu: the privacy dialog and gates at a first start, the
 * Continue button, the levels dialog and the store buttons. The first test resets the host and
 * builds the boot scene itself to see a fresh start; the others begin with Kit.Boot and set level
 * progress through GameManager before tapping.
 */
using Example;
using Game.Levels.Level001;
using Game.Managers;
using Game.UI;
using TMPro;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MenuTests
    {
        [Fact]
        public void BootShowsTheMenuBehindGatesThatOpenOnceThePlayerAgrees()
        {
            Host.Reset();
            BootScene.Build();
            Kit.Wait(1);
            var menu = (UIMenuScreen)UIManager.Instance.GetCurrentScreen();
            // A fresh start offers level 001 to continue, with none of the 110 levels completed
            // and none of the 20 stars.
            Assert.Equal("Level 001", menu.continueHintLabel.text);
            Assert.Equal("Completed: 0/110", menu.levelsProgressLabel.text);
            Assert.Equal("Stars: 0/20", menu.hogProgressLabel.text);
            Assert.Equal(UIDialog.Type.PrivacyPolicy, Kit.TopDialog());
            var gates = UIManager.Instance.GetGates();
            // While the privacy dialog is open, a tap on the gates leaves them shut.
            Kit.Tap(gates);
            Kit.Wait(1);
            Assert.True(gates.gateTop.gameObject.activeSelf);

            Kit.Tap(GameObject.Find("Agree"));
            Kit.Wait(1);
            Assert.Null(Kit.TopDialog());
            // Agreeing stores 1 under the agreement key; after that a tap on the gates opens them
            // onto the menu.
            Assert.Equal(1, PlayerPrefs.GetInt("PrivacyPolicy.UserAgree"));
            Kit.Tap(gates);
            Kit.Wait(1);
            Assert.False(gates.gateTop.gameObject.activeSelf);
            Assert.Equal(UIScreen.Type.Menu, Kit.CurrentScreen());
        }

        [Fact]
        public void ContinueLoadsTheLevelToPlayOrTellsAllAreDone()
        {
            Kit.Boot();
            Kit.Tap(GameObject.Find("Continue"));
            Kit.Wait(1);
            Assert.Equal(UIScreen.Type.Game, Kit.CurrentScreen());
            Assert.Equal("Level 001", GameObject.Find("LevelId").GetComponent<TextMeshProUGUI>().text);
            // On a fresh boot Continue loads level 001, so its Ring object exists.
            Assert.NotNull(Kit.Live<Level001Ring>("Ring"));

            Kit.Boot();
            // With every level completed there is nothing to continue: the last-level dialog opens
            // and the menu stays.
            GameManager.Instance.levels.ForEach(l => l.Complete());
            Kit.Tap(GameObject.Find("Continue"));
            Kit.Wait(1);
            Assert.Equal(UIDialog.Type.LastLevel, Kit.TopDialog());
            Assert.Equal(UIScreen.Type.Menu, Kit.CurrentScreen());
        }

        [Fact]
        public void LevelsDialogListsEveryLevelAndLoadsAnOpenedOne()
        {
            Kit.Boot();
            // Level 1 is completed, levels 2 and 30 are opened, and the rest stay closed.
            GameManager.Instance.levels[0].Complete();
            GameManager.Instance.levels[1].Open();
            GameManager.Instance.levels[29].Open();
            Kit.Tap(GameObject.Find("Levels"));
            Kit.Wait(1);
            var buttons = Object.FindObjectsOfType<UILevelButton>();
            Assert.Equal(110, buttons.Length);
            // Labels show the id as three digits, so button 2 shows 003.
            Assert.Equal("003", buttons[2].label.text);
            Assert.True(buttons[0].completedCheckmark.activeSelf);
            Assert.False(buttons[1].completedCheckmark.activeSelf);
            Assert.Equal(buttons[1].openedColor, buttons[1].label.color);
            Assert.Equal(buttons[2].closedColor, buttons[2].label.color);
            // Laid out as in the dialog's list: a row of 100 a level, the container as high as all rows.
            for (int i = 0; i < buttons.Length; i++)
            {
                ((RectTransform)buttons[i].transform).anchoredPosition = new Vector2(0, -100 * i - 50);
            }
            var list = (RectTransform)buttons[0].transform.parent;
            list.sizeDelta = new Vector2(0, 11000);
            ((RectTransform)list.parent.parent).sizeDelta = new Vector2(0, 1000);
            // Reopening the dialog makes it scroll using the positions and sizes just set.
            Kit.Tap(GameObject.Find("Continue"));
            Kit.Wait(1);
            Kit.Tap(GameObject.Find("Levels"));
            Kit.Wait(1);
            // The list scrolls to button 29, the opened level 30. Its centre is 100 * 29 + 50 =
            // 2950; minus half the 1000-high view, plus 65, that gives 2515.
            Assert.Equal(2950 - 500 + 65, list.anchoredPosition.y);

            // A closed level's button does nothing and the dialog stays; a completed level's
            // button loads that level and closes the dialog.
            Kit.Tap(buttons[2]);
            Kit.Wait(1);
            Assert.Equal(UIDialog.Type.Levels, Kit.TopDialog());
            Kit.Tap(buttons[0]);
            Kit.Wait(1);
            Assert.Null(Kit.TopDialog());
            Assert.Equal(1, GameManager.Instance.GetCurrentLevelController().GetLevelData().id);
            Assert.Equal(UIScreen.Type.Game, Kit.CurrentScreen());
        }

        [Fact]
        public void MoreAndRateOpenTheStorePages()
        {
            Kit.Boot();
            Kit.Tap(GameObject.Find("More"));
            Kit.Tap(GameObject.Find("Rate"));
            // Each button opens its store page, and the pages are recorded in tap order.
            Assert.Equal(new[]
            {
                "https://play.google.com/store/apps/details?id=com.example.app.house",
                "https://play.google.com/store/apps/details?id=com.example.app"
            }, Application.openedUrls);
        }
    }
}
