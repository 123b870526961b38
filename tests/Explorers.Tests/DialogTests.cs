/*
 * Checks live dialog texts, the closing of the full-screen text dialog, pooled score and item
 * popups, and the countdown's timing and callbacks. Views and their children are looked up by
 * object name after frames are run.
 */
using System.Collections.Generic;
using Explorers.GameLogic.BaseUpgrades;
using Explorers.GameLogic.Player;
using Explorers.UI;
using Explorers.UI.Dialogs;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Explorers.Tests
{
    /// <summary>Job 19: dialogs and popups.</summary>
    public class DialogTests
    {
        /// <summary>
        /// Finds a view, then one named child, and reads that child's Text.
        /// </summary>
        private static string TextOf(string view, string child) => StandIn.Find(view).transform.Find(child).GetComponent<Text>().text;

        [Fact]
        public void CurrencyAndTextDialogsShowLiveTexts_PopupsFlyFadeAndReturnToThePool()
        {
            GameHarness.Start();
            CurrencyDialog.Instance.Show();
            LocalPlayer.Instance.AddCredits(Currency.Coins, 250);
            // The coin dialog shows 250 with an empty bonus before any upgrade.
            Assert.Equal(("250", ""), (TextOf("CurrencyDialog", "CoinAmount"), TextOf("CurrencyDialog", "CoinBonus")));
            BaseUpgradeManager.Instance.UpgradeBase();
            BaseUpgradeManager.Instance.UpgradeBase();
            // After two upgrades, the next credit change refreshes the dialog to 250 + 1 = 251 and
            // a +25% bonus.
            LocalPlayer.Instance.AddCredits(Currency.Coins, 1);
            Assert.Equal(("251", "+25%"), (TextOf("CurrencyDialog", "CoinAmount"), TextOf("CurrencyDialog", "CoinBonus")));

            FullScreenTextDialog.Instance.Show("Intro_Base_1");
            Assert.Contains("text: Welcome to the explorers' base! Tap the base to build it up.", StandIn.Screen());
            StandIn.Tap("CloseButton");
            Assert.Null(StandIn.Find("FullScreenTextDialog"));

            // The score popup must reach its (300, 300, 0) target within 1.1 seconds and
            // deactivate.
            ScreenPopups.ShowScoreMessage(150, Vector3.zero, new Vector3(300f, 300f, 0f));
            GameObject popup = StandIn.Find("ScorePopup(Clone)");
            Assert.Contains("text: 150", StandIn.Screen());
            GameHarness.Frames(1.1f);
            Assert.True(Vector3.Distance(new Vector3(300f, 300f, 0f), popup.transform.position) < 0.01f);
            Assert.False(popup.activeSelf);
            // A second message must reuse the same pooled object, with its alpha back at 1.
            ScreenPopups.ShowScoreMessage(20, Vector3.zero, Vector3.one);
            Assert.Same(popup, StandIn.Find("ScorePopup(Clone)"));
            Assert.Equal(1f, popup.GetComponent<CanvasGroup>().alpha);

            int completed = 0;
            // The item popup is mid-fade at 0.9 seconds. By 1.1 seconds it has run its callback
            // once, deactivated, and reset its alpha.
            ScreenPopups.ShowItemCollectMessage(null, "+5", null, null, Vector3.zero, new Vector3(300f, 300f, 0f), () => completed++);
            GameObject item = StandIn.Find("ItemCollectPopup(Clone)");
            GameHarness.Frames(0.9f);
            Assert.True(item.transform.Find("Message").GetComponent<Text>().color.a < 1f);
            GameHarness.Frames(0.2f);
            Assert.Equal((1, false), (completed, item.activeSelf));
            Assert.Equal(1f, item.transform.Find("Message").GetComponent<Text>().color.a);
        }

        [Fact]
        public void CountdownCountsDownOncePerSecondThenGoAndHides()
        {
            GameHarness.Start();
            var shown = new List<string>();
            int completed = 0;
            CountdownDialog.Instance.Show(() => completed++, 3);
            // Only changes in the sampled text are recorded, so each countdown number appears
            // once. A missing dialog counts as "hidden".
            for (int frame = 0; frame < 240; frame++)
            {
                GameObject dialog = StandIn.Find("CountdownDialog");
                string text = dialog ? TextOf("CountdownDialog", "SecondsRemaining") : "hidden";
                if (shown.Count == 0 || shown[shown.Count - 1] != text)
                {
                    shown.Add(text);
                }
                StandIn.Frame();
            }
            // "Go!" is never sampled while the dialog is found, yet it remains the text of the
            // hidden dialog.
            Assert.Equal(new[] { "3", "2", "1", "hidden" }, shown);
            Assert.Equal("Go!", CountdownDialog.Instance.transform.Find("SecondsRemaining").GetComponent<Text>().text);
            Assert.Equal(1, completed);

            // A countdown started by the callback stays shown until it ends in turn.
            CountdownDialog.Instance.Show(() => CountdownDialog.Instance.Show(() => completed++, 1), 1);
            GameHarness.Frames(1.5f);
            Assert.NotNull(StandIn.Find("CountdownDialog"));
            GameHarness.Frames(1f);
            Assert.Equal(2, completed);
            Assert.Null(StandIn.Find("CountdownDialog"));
        }
    }
}
