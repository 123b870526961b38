using System;
using elbeRo.Localization;
using elbeRo.UI.Window;
using Explorers.Extensions;
using UnityEngine;
using Xunit;

namespace Explorers.Tests
{
    public class LocalizationTests
    {
        /// <summary>
        /// Counts the OnLocalize messages that reach the menu manager's object; switching language
        /// once must send exactly one.
        /// </summary>
        public class LocalizeProbe : MonoBehaviour
        {
            public int Count;

            private void OnLocalize() => Count++;
        }

        [Fact]
        public void PlayerConsoleLanguageGrid_SwitchesLanguage_TellsMenus_FormatsCredits()
        {
            GameHarness.Start();
            Assert.Equal("English", Localizer.CurrentLanguage);
            // Credits are grouped by the current language: a comma in English here, a period after
            // switching to German.
            Assert.Equal("12,500", 12500.ToCredits());
            LocalizeProbe probe = MenuManager.Instance.gameObject.AddComponent<LocalizeProbe>();

            StandIn.ClickGui("Player");
            // Each click gets a tenth of a second of frames so the console has opened before the
            // language button is clicked.
            GameHarness.Frames(0.1f);
            StandIn.ClickGui("German");
            GameHarness.Frames(0.1f);

            Assert.Equal("German", Localizer.CurrentLanguage);
            Assert.Equal(1, probe.Count);
            Assert.Equal("Los!", Localizer.Get("Countdown_Go"));
            Assert.Equal("12.500", 12500.ToCredits());
            Assert.Contains("button: [German]", StandIn.Screen());
        }

        [Fact]
        public void AutomaticLanguage_IgnoredFallsBackToDefault_MissingIdIsId_RandomIdByFilter()
        {
            try
            {
                // The language detected at start follows this variable; German has data, so it is
                // taken.
                Environment.SetEnvironmentVariable("EXPLORERS_SYSTEM_LANGUAGE", "German");
                GameHarness.Start("ShowRoom");
                Assert.Equal("German", Localizer.CurrentLanguage);
                Assert.Equal(new[] { "English", "German" }, Localizer.Languages);

                // French is not among Languages, so the start falls back to the default, English.
                Environment.SetEnvironmentVariable("EXPLORERS_SYSTEM_LANGUAGE", "French");
                GameHarness.Start("ShowRoom");
                Assert.Equal("English", Localizer.CurrentLanguage);
            }
            finally
            {
                // Cleared in finally so later tests start without a forced language, even when an
                // assert above failed.
                Environment.SetEnvironmentVariable("EXPLORERS_SYSTEM_LANGUAGE", null);
            }

            // A language without data gives the default language's text rather than an error.
            Assert.Equal("Go!", Localizer.Get("Countdown_Go", "French"));
            Assert.Equal("Go!", Localizer.Get("Countdown_Go", "Spanish"));
            // An unknown id is returned unchanged.
            Assert.Equal("No_Such_Id", Localizer.Get("No_Such_Id"));
            // The filter ignores case: "^intro_runner" matches ids that start with
            // "Intro_Runner_". No match gives null.
            Assert.StartsWith("Intro_Runner_", Localizer.GetRandomLocaID("^intro_runner"));
            Assert.Null(Localizer.GetRandomLocaID("^No_Such"));
        }
    }
}
