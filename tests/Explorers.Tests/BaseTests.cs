/*
 * Drives the Main scene through GameHarness and StandIn to check base upgrades, enclosures,
 * dinosaur spawning, feeding with facts, and collectibles. The helpers build test input from
 * database assets and tap scene objects by name. Each test begins with GameHarness.Start, which
 * uses empty PlayerPrefs. Tests that call Restart check what the saved player record brings back
 * after a reload.
 */
using System;
using elbeRo.Database;
using elbeRo.EventSystems;
using elbeRo.GameObjectStateMachine;
using elbeRo.StateMachine;
using Explorers.GameLogic.BaseUpgrades;
using Explorers.GameLogic.Dinosaurs;
using Explorers.GameLogic.Facts.Events;
using Explorers.GameLogic.Items;
using Explorers.GameLogic.Minigames;
using Explorers.GameLogic.Player;
using Explorers.GameLogic.Runner;
using Explorers.GameLogic.World;
using Explorers.GameLogic.World.Base;
using Explorers.GameLogic.World.Base.Events;
using UnityEngine;
using Xunit;

namespace Explorers.Tests
{
    /// <summary>Jobs 11 to 15: base upgrades, enclosures, dinosaurs, feeding and facts, collectibles.</summary>
    public class BaseTests
    {
        /// <summary>
        /// These are expression-bodied properties, so each access reads the singleton again and
        /// picks up the new instance after Restart reloads the scene.
        /// </summary>
        private static LocalPlayer Player => LocalPlayer.Instance;
        private static BaseUpgradeManager Base => BaseUpgradeManager.Instance;

        /// <summary>
        /// Passing the id as the assertion message makes a missing asset fail the test with that id
        /// named, instead of returning a null asset.
        /// </summary>
        private static T Asset<T>(string id) where T : IdAsset
        {
            Assert.True(RuntimeDatabaseManager.TryGetAsset(id, out T asset), id);
            return asset;
        }

        /// <summary>
        /// Each call builds a new record, so two calls with the same id give two distinct
        /// dinosaurs, which the enclosure test relies on.
        /// </summary>
        private static DinosaurRecord Dinosaur(string id) => new DinosaurRecord(Asset<DinosaurSettings>(id), null);

        /// <summary>
        /// The autoCollect flag picks between waiting for a tap and collecting on its own; the last
        /// test shows the self-collecting case finishing between 2.8 and 3.1 seconds.
        /// </summary>
        private static CollectibleRecord Coins(int count, bool autoCollect) =>
            new CollectibleRecord(Vector3.one, Quaternion.identity, new ItemRecord(Asset<ItemSettings>("item.coins"), count), autoCollect);

        /// <summary>
        /// A failed tap fails the test with the object's name. The 0.1 seconds of frames afterwards
        /// let the game react before the next assertion.
        /// </summary>
        private static void Tap(string name)
        {
            Assert.True(StandIn.Tap(name), name);
            GameHarness.Frames(0.1f);
        }

        /// <summary>
        /// The lambda keeps the previous value unless the id matches, so the last matching
        /// controller wins and null comes back when none matches.
        /// </summary>
        private static EnclosureController Enclosure(string id)
        {
            EnclosureController found = null;
            EnclosureManager.Instance.ForEachEnclosure(c => found = c.Record.EnclosureSettingId == id ? c : found);
            return found;
        }

        [Fact]
        public void TappingTheBaseShowsTheIntroAndUpgradesItStepByStepUntilMaxedOut()
        {
            GameHarness.Start();
            Tap("Base");
            Assert.Contains("text: Welcome to the explorers' base! Tap the base to build it up.", StandIn.Screen());
            // The two Continue taps page through the intro, which ends on the new-dinosaur screen.
            Tap("ContinueButton");
            Tap("ContinueButton");
            Assert.Contains("text: New dinosaur", StandIn.Screen());

            // The console Player tab gives 200 coins and 2 blueprints. A 0.1-second frame run
            // before each click lets the previous click take effect.
            StandIn.ClickGui("Player");
            foreach (string label in new[] { "Add 100 Coins", "Add 100 Coins", "Add 1 Blue Prints", "Add 1 Blue Prints" })
            {
                GameHarness.Frames(0.1f);
                StandIn.ClickGui(label);
            }
            GameHarness.Frames(0.1f);
            Tap("UpgradeButton");
            Assert.NotNull(StandIn.Find("Stegosaurus(Clone)"));
            Assert.Contains("text: 500", StandIn.Screen());

            // 500 coins and 5 blueprints match the Level3 price given in the next test, so this
            // tap reaches the last step.
            Player.AddCredits(Currency.Coins, 500);
            Player.AddCredits(Currency.BluePrints, 5);
            Tap("UpgradeButton");
            Assert.Contains("text: Your base is fully upgraded!", StandIn.Screen());
            // 1.5 seconds lets the camera settle on the CameraPoint of the level-3 model, checked
            // to within 0.01 units.
            GameHarness.Frames(1.5f);
            Vector3 cameraPoint = StandIn.Find("BaseLevel3(Clone)").transform.Find("CameraPoint").position;
            Assert.True(Vector3.Distance(cameraPoint, UnityEngine.Camera.main.transform.position) < 0.01f);

            Tap("BaseUpgradeCloseButton");
            Assert.Null(MinigameRuntimeManager.Current);
        }

        [Fact]
        public void AnUpgradeTakesBothPricesOnlyWhenBothAreAffordableAndItsEffectsAreNotDoubledOnRespawnOrPastTheLastStep()
        {
            GameHarness.Start();
            // Marking the base intro as already shown makes the first tap open the upgrade panel
            // directly.
            Player.Record.ShownTutorialIntros = Explorers.UI.Dialogs.IntroDialog.IntroDialogType.BaseIntro;
            Player.AddCredits(Currency.Coins, 450);
            Player.AddCredits(Currency.BluePrints, 1);
            Tap("Base");
            Tap("UpgradeButton");
            // Starting from 450 coins and 1 blueprint, the first step leaves both amounts
            // unchanged, as the later totals show.
            Assert.Equal(1, Base.GetBaseLevel());

            // Level2 costs 200 and 2; what is left pays for it again but not for Level3 (500 and 5).
            Player.AddCredits(Currency.BluePrints, 3);
            // The first tap pays for Level2: 450 − 200 = 250 coins and 4 − 2 = 2 blueprints. The
            // second tap meets Level3's 500 and 5 and is refused, so nothing more is taken.
            Tap("UpgradeButton");
            Tap("UpgradeButton");
            Assert.Equal("Level2", Base.CurrentBaseUpgrade.Settings.name);
            Assert.Equal(250, Player.Record.Credits[Currency.Coins]);
            Assert.Equal(2, Player.Record.Credits[Currency.BluePrints]);
            Assert.Equal("Level3", Base.NextBaseUpgrade.Settings.name);
            // UnlockNextBaseUpgrade moves to Level3 directly, after which no next step exists.
            Player.UnlockNextBaseUpgrade();
            Assert.Null(Base.NextBaseUpgrade);

            // After the reload, the Level3 modifier of 0.25 turns 100 into 125. A single saved
            // dinosaur shows the upgrade's dinosaur was not added a second time.
            GameHarness.Restart();
            Assert.Equal(0.25f, Base.TotalScoreModifier, 3);
            Assert.Equal(125, Base.ApplyGlobalModifier(100, ScoreEventType.CoinCollected));
            Assert.Single(Player.Record.Dinosaurs);

            // At the last step UpgradeBase returns false and leaves the modifier and the one
            // level-3 model as they were.
            Assert.False(Base.UpgradeBase());
            Assert.Equal(0.25f, Base.TotalScoreModifier, 3);
            Assert.Equal(125, Base.ApplyGlobalModifier(100, ScoreEventType.CoinCollected));
            Assert.Single(BaseUpgradeLevelContainer.Instance.GetComponentsInChildren<Transform>(), t => t.name == "BaseLevel3(Clone)");
        }

        [Fact]
        public void EnclosuresTakeOneDinosaurOfTheirTypeWhenUnlockedAtAFreeSpawnpointAndSendLockEvents()
        {
            GameHarness.Start();
            int controllers = 0;
            EnclosureManager.Instance.ForEachEnclosure(c => controllers++);
            // Four enclosures are counted, and the T-rex enclosure starts locked.
            Assert.Equal(4, controllers);
            Assert.False(Enclosure("enclosure.trex").IsUnlocked);
            EnclosureController enclosure = Enclosure("enclosure.triceratops");

            string events = "";
            Action<EnclosureLockedEvent> locked = e => events += "locked;";
            Action<EnclosureUnlockedEvent> unlocked = e => events += "unlocked " + e.Record.EnclosureSettingId + ";";
            EventSystem.Instance.AddListener(locked);
            EventSystem.Instance.AddListener(unlocked);
            // With the record forced to locked, AddDinosaur must fail. The listeners must then see
            // exactly one locked and one unlocked event, in that order, so the second
            // UnlockEnclosure on an unlocked enclosure adds no event.
            enclosure.Record.IsUnlocked = false;
            bool placedWhileLocked = Player.AddDinosaur(Dinosaur("dinosaur.triceratops"));
            Player.UnlockEnclosure(enclosure.Record.Settings);
            Player.UnlockEnclosure(enclosure.Record.Settings);
            EventSystem.Instance.RemoveListener(locked);
            EventSystem.Instance.RemoveListener(unlocked);
            Assert.Equal("locked;unlocked enclosure.triceratops;", events);
            Assert.False(placedWhileLocked);

            DinosaurRecord first = Dinosaur("dinosaur.triceratops");
            // The first triceratops is placed in this enclosure. A second one is refused by
            // AddDinosaur, and the raptor enclosure rejects the type outright.
            Assert.True(Player.AddDinosaur(first));
            Assert.Same(enclosure.Record, first.Enclosure);
            Assert.False(Player.AddDinosaur(Dinosaur("dinosaur.triceratops")));
            Assert.False(Enclosure("enclosure.raptor").Record.CanAddDinosaur(Dinosaur("dinosaur.triceratops")));

            // Adding through the record directly skips AddDinosaur's refusal. Once the second
            // record also takes a spawnpoint, no free one remains.
            Spawnpoint free = enclosure.GetRandomFreeSpawnpoint();
            Assert.NotSame(first.Spawnpoint, free);
            DinosaurRecord second = Dinosaur("dinosaur.triceratops");
            enclosure.Record.AddDinosaur(second);
            second.Spawnpoint = free;
            Assert.Null(enclosure.GetRandomFreeSpawnpoint());
        }

        [Fact]
        public void ASpawnedDinosaurAppearsWithSkinSoundAndRoamingAndReappearsAfterARestart()
        {
            GameHarness.Start();
            // Spawn is the first button on the console Dinosaurs tab and yields a Triceratops with
            // its skin texture and an idle object.
            StandIn.ClickGui("Dinosaurs");
            GameHarness.Frames(0.1f);
            StandIn.ClickGui("Spawn");
            GameHarness.Frames(0.1f);

            GameObject dinosaur = StandIn.Find("Triceratops(Clone)");
            Assert.Equal("TriceratopsSkin", dinosaur.GetComponentInChildren<SkinnedMeshRenderer>().materials[0].mainTexture.name);
            Assert.NotNull(StandIn.Find("TriceratopsIdle"));

            GameHarness.Restart();
            Assert.NotNull(StandIn.Find("Triceratops(Clone)"));
        }

        [Fact]
        public void ADinosaurSpawnsUnderTheGivenParentAndPlaysAnAnimationStateByName()
        {
            GameHarness.Start();
            Transform parent = new GameObject("Pen").transform;
            // Spawning under a caller-given transform must parent the agent there.
            DinosaurController controller = DinosaurManager.SpawnDinosaur(Dinosaur("dinosaur.raptor"), false, parent);
            Assert.Same(parent, controller.Agent.transform.parent);

            controller.PlayAnimation("Idle");
            // The index [^1] reads the last Animator log entry, so PlayAnimation must be the most
            // recent call.
            Assert.Equal("Play Idle", controller.Agent.GetComponent<Animator>().StandInLog[^1]);
        }

        [Fact]
        public void FeedingTakesAFruitAndShowsAnUnlockedFactOfTheDinosaursTypeAndWithoutAFruitNothingHappens()
        {
            GameHarness.Start();
            Player.UnlockDinosaurs(Asset<DinosaurSettings>("dinosaur.raptor"));
            Animator animator = StandIn.Find("Raptor(Clone)").GetComponent<Animator>();
            // Without a glowing fruit, tapping the raptor opens no minigame, shows no fact dialog
            // and sends no Feed trigger.
            Tap("Raptor(Clone)");
            Assert.Null(MinigameRuntimeManager.Current);
            Assert.Null(StandIn.Find("DinoFactDialog"));
            Assert.DoesNotContain("SetTrigger Feed", animator.StandInLog);

            // One fruit makes the next tap spend it (1 → 0), fire Feed, and publish an
            // UnlockFactEvent for fact.raptor1, whose text then shows.
            Player.AddCredits(Currency.GlowingFruits, 1);
            string fact = null;
            Action<UnlockFactEvent> listener = e => fact = e.Record.Settings.Id;
            EventSystem.Instance.AddListener(listener);
            Tap("Raptor(Clone)");
            EventSystem.Instance.RemoveListener(listener);
            Assert.Equal(0, Player.Record.Credits[Currency.GlowingFruits]);
            Assert.Contains("SetTrigger Feed", animator.StandInLog);
            Assert.Equal("fact.raptor1", fact);
            Assert.Contains("text: Velociraptor was about as big as a turkey.", StandIn.Screen());

            Tap("DinoFactCloseButton");
            Assert.Null(MinigameRuntimeManager.Current);
        }

        [Fact]
        public void ACollectibleIsCollectedByATapOrAfterThreeSecondsAndGrantsItsItemOnce()
        {
            GameHarness.Start();
            // The collectible is added before the restart, so the tap finds it loaded from the
            // saved record.
            Player.AddCollectible(Coins(50, false));
            GameHarness.Restart();
            Tap("Collectible(Clone)");
            Assert.Contains("text: x50 Coins", StandIn.Screen());
            Assert.Equal(50, Player.Record.Credits[Currency.Coins]);
            Assert.Null(StandIn.Find("Collectible(Clone)"));

            // A self-collecting pickup is still listed at 2.8 seconds and gone by 3.1 seconds.
            Player.AddCollectible(Coins(5, true));
            GameHarness.Frames(2.8f);
            Assert.Single(Player.Record.Collectibles);
            GameHarness.Frames(0.3f);
            Assert.Empty(Player.Record.Collectibles);

            Player.AddCollectible(Coins(5, true));
            // Tapping a self-collecting pickup and then waiting past its timer must log no error
            // and grant it once: 50 + 5 + 5 = 60 coins.
            Assert.DoesNotContain("Error", GameHarness.Logged(() =>
            {
                Tap("Collectible(Clone)");
                GameHarness.Frames(3.5f);
            }));
            Assert.Equal(60, Player.Record.Credits[Currency.Coins]);
        }
    }
}
