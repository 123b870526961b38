/*
 * Checks the game's start-up and save path through GameHarness. The splash screen and activity
 * indicator stay up until the player is initialized, and player state comes back after
 * GameHarness.Restart. Saved records refer to assets by id string, and the Asset helper resolves
 * ids through RuntimeDatabaseManager, so restored records can be compared by reference with
 * Assert.Same. One test edits the string saved under the PlayerRecord key between a quit and a
 * restart. It shows that an id with no matching asset loads as a null Settings, while other data
 * such as coin credits survives.
 */
using elbeRo.Database;
using Explorers.GameLogic.Dinosaurs;
using Explorers.GameLogic.Facts;
using Explorers.GameLogic.Items;
using Explorers.GameLogic.Player;
using Explorers.GameLogic.World;
using Explorers.UI.Dialogs;
using UnityEngine;
using Xunit;

namespace Explorers.Tests
{
    /// <summary>Job 1: start and save.</summary>
    public class StartTests
    {
        [Fact]
        public void SplashShowsUntilThePlayerIsInitializedAndCreditsSurviveARestart()
        {
            // Passing untilInitialized false returns before the player is ready, so the splash
            // state can still be observed.
            GameHarness.Start(untilInitialized: false);
            Assert.NotNull(StandIn.Find("SplashScreen"));
            Assert.True(Handheld.StandInActivityIndicator);
            Assert.Null(StandIn.Find("HUD"));

            GameHarness.UntilInitialized();
            Assert.Null(StandIn.Find("SplashScreen"));
            Assert.False(Handheld.StandInActivityIndicator);
            Assert.NotNull(StandIn.Find("HUD"));

            // Each 0.1 second frame step lets the GUI update before the next click or before the
            // screen text is read.
            StandIn.ClickGui("Player");
            GameHarness.Frames(0.1f);
            StandIn.ClickGui("Add 100 Coins");
            GameHarness.Frames(0.1f);
            Assert.Contains("text: 100", StandIn.Screen());

            // The total of 100 shows again after restart, so the credits were saved and loaded.
            GameHarness.Restart();
            Assert.Contains("text: 100", StandIn.Screen());
        }

        [Fact]
        public void SavedRecordsFindTheirAssetsAgainByIdAfterARestart()
        {
            GameHarness.Start();
            LocalPlayer player = LocalPlayer.Instance;
            player.UnlockDinosaurs(Asset<DinosaurSettings>("dinosaur.triceratops"));
            // A count of 2 after restart means one base upgrade counts as unlocked besides the one
            // this call adds.
            player.UnlockNextBaseUpgrade();
            player.UnlockFacts(Asset<FactSettings>("fact.triceratops1"));
            player.AddCollectible(new CollectibleRecord(Vector3.one, Quaternion.identity, new ItemRecord(Asset<ItemSettings>("item.amber"), 2), false));
            player.Record.RunnerHighScore = 1234;
            player.Record.ShownTutorialIntros = IntroDialog.IntroDialogType.RunnerIntro;

            GameHarness.Restart();
            PlayerRecord record = LocalPlayer.Instance.Record;
            // FindFirst with an always-true predicate takes the first stored dinosaur, which is
            // expected to be the triceratops unlocked above.
            DinosaurRecord dinosaur = record.Dinosaurs.FindFirst(d => true);
            Assert.Same(Asset<DinosaurSettings>("dinosaur.triceratops"), dinosaur.Settings);
            Assert.True(record.IsDinosaurUnlocked(dinosaur.Settings));
            Assert.Equal("enclosure.triceratops", dinosaur.Enclosure.EnclosureSettingId);
            // The enclosure id, spawn point and agent are expected to be set again on the loaded
            // record.
            Assert.NotNull(dinosaur.Spawnpoint);
            Assert.NotNull(dinosaur.Agent);
            Assert.Equal(2, LocalPlayer.Instance.GetAllUnlockedBaseUpgrades().Count);
            Assert.True(record.Facts.FindFirst(f => f.Settings == Asset<FactSettings>("fact.triceratops1")).IsUnlocked);
            Assert.Same(Asset<ItemSettings>("item.amber"), Assert.Single(record.Collectibles).ItemRecord.ItemSettings);
            Assert.Equal(1234, record.RunnerHighScore);
            Assert.Equal(IntroDialog.IntroDialogType.RunnerIntro, record.ShownTutorialIntros);
        }

        [Fact]
        public void AnUnknownAssetIdIsLeftEmpty()
        {
            GameHarness.Start();
            LocalPlayer.Instance.AddCredits(Currency.Coins, 7);
            LocalPlayer.Instance.UnlockDinosaurs(Asset<DinosaurSettings>("dinosaur.triceratops"));
            // Quitting first puts the record in PlayerPrefs before the edit. Replace then swaps
            // every occurrence of the id for one the database doesn't hold.
            StandIn.Quit();
            PlayerPrefs.SetString("PlayerRecord", PlayerPrefs.GetString("PlayerRecord").Replace("dinosaur.triceratops", "dinosaur.gone"));

            GameHarness.Restart();
            // The record still loads with Settings left null, and the coins added before the quit
            // still read 7.
            Assert.Null(LocalPlayer.Instance.Record.Dinosaurs.FindFirst(d => true).Settings);
            Assert.Contains("text: 7", StandIn.Screen());
        }

        /// <summary>
        /// On a failed lookup the test fails with the id as its message, so a missing asset names
        /// its id rather than causing a later null error.
        /// </summary>
        private static T Asset<T>(string id) where T : IdAsset
        {
            Assert.True(RuntimeDatabaseManager.TryGetAsset(id, out T asset), id);
            return asset;
        }
    }
}
