// One short test a job of the garden, the pickups, the rooms and the debug tools, played through the start.
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test starts its own game process through Session. Where a test restarts the game, the
    /// second Session opens only after the first is disposed, so it loads the save the first one
    /// left.
    /// </summary>
    public class GardenJobsTests
    {
        [Fact]
        public void FirstRunTutorialEndsWithAChichenAndALaterRunLoadsTheSave()
        {
            // Declared outside the first using so the path outlives that game and can be handed to
            // the second.
            string save;
            using (var game = new Session())
            {
                // A fresh save opens on the tutorial egg.
                Assert.Contains("open: TutorialEgg", game.Do("show"));
                game.FinishTutorial();
                // Finishing the tutorial leaves exactly one chichen in the garden.
                Assert.Single(game.Chichens());
                game.Do("tap 6.5 2.8"); // the gem pickup
                save = game.Save;
            }
            // Same save file: the reload must skip the tutorial and keep both the chichen and the
            // gem.
            using (var game = new Session(save))
            {
                string screen = game.Do("show");
                Assert.DoesNotContain("TutorialEgg", screen);
                Assert.Single(game.Chichens());
                // The single gem tapped before the restart is still counted.
                Assert.Equal(1, Session.Number(screen, @"gems: (\d+)"));
            }
        }

        [Fact]
        public void TappingAChichenMakesItRunAndFillsEggnergy()
        {
            using (var game = new Session())
            {
                game.FinishTutorial();
                game.TapChichen();
                string screen = game.Do("wait 1");
                screen = game.Do("show");
                // One second after the tap, the chichen's line on the screen ends in its Run
                // state.
                Assert.Matches(@"chichen 0: .* Run", screen);
                // Ten more seconds bring the bar to its first limit of 10, and the screen shows
                // EggnergyFull.
                game.Do("wait 10");
                screen = game.Do("show");
                Assert.Contains("eggnergy: 10/10", screen);
                Assert.Contains("EggnergyFull", screen);
            }
        }

        [Fact]
        public void AFullBarGivesAnEggThatHatchesLaterAcrossARestart()
        {
            string save;
            using (var game = new Session())
            {
                game.FinishTutorial();
                // The debug hack fills the bar, and taking the egg then empties it.
                game.Script("click DebugButton\nclick EggnergyHackButton\nclick DebugClose\nwait 1\nclick GetEggButton\nwait 1");
                string screen = game.Do("show");
                // Once an egg is taken, the limit rises from 10 to 15, as RulesTests checks with
                // AddEggnergyCount.
                Assert.Contains("eggnergy: 0/15", screen);
                Assert.Matches(@"egg slot 0: \d+m\d\ds left", screen);
                // "later 10" moves the device clock ten minutes ahead before the save is taken, so
                // the second run resumes past the egg's time.
                game.Do("later 10");
                save = game.Save;
            }
            // The device clock goes on from where it stood.
            using (var game = new Session(save))
            {
                Assert.Contains("egg slot 0: ready", game.Do("show"));
                // Clicking a ready slot hatches the egg, and closing the reveal adds the chichen.
                game.Script("click EggSlot0\nwait 2\nclick RevealClose\nwait 1");
                Assert.Equal(2, game.Chichens().Count);
                Assert.Contains("egg slot 0: empty", game.Do("show"));
            }
        }

        [Fact]
        public void WithEverySlotFullTheEggIsForgottenForCoinsOrOpenedNowForAGem()
        {
            string save;
            using (var game = new Session())
            {
                game.FinishTutorial();
                game.Script("tap 4.5 -3\ntap 6.5 2.8"); // slot 0 filled, one gem
                save = game.Save;
            }
            // Only slot 0 is open at the start (the test below has to buy slot 1), so after the
            // egg pickup every slot is full. This key is written into the save before the reload,
            // so the second run starts with it set.
            Session.Saved(save, "SLOT_TUTORIAL", 1);
            using (var game = new Session(save))
            {
                const string fill = "click DebugButton\nclick EggnergyHackButton\nclick DebugClose\nwait 1\n";
                // With every slot full, the full bar offers a choice: forgetting the egg pays 10
                // coins.
                game.Script(fill + "click ForgetEggButton\nwait 2");
                Assert.Equal(10, game.Coins);
                // Opening at once spends the gem picked up before the restart, leaving 0, and
                // hatches a second chichen.
                game.Script(fill + "click OpenNowButton\nwait 2\nclick RevealClose\nwait 1");
                Assert.Equal(0, game.Gems);
                Assert.Equal(2, game.Chichens().Count);
            }
        }

        [Fact]
        public void AnUnreadyEggOpensTheHatcherWhoseFirstOpenIsFree()
        {
            using (var game = new Session())
            {
                game.FinishTutorial();
                // Slot 0 holds a fresh egg, so clicking it opens the Hatcher instead of hatching.
                game.Script("tap 4.5 -3\nclick EggSlot0");
                Assert.Contains("Hatcher", game.Do("show"));
                game.Script("click HatchNowButton\nwait 2\nclick RevealClose\nwait 1");
                Assert.Equal(2, game.Chichens().Count);
                // Coins stay at 0 because this first hatch took nothing.
                Assert.Equal(0, game.Coins);
            }
        }

        [Fact]
        public void TheSlotTutorialGivesGemsThatBuyALockedSlotTooFewOpenTheShopAndTheFourthBuyTakesTheEgg()
        {
            const string fill = "click DebugButton\nclick EggnergyHackButton\nclick DebugClose\nwait 1\n";
            string save;
            using (var game = new Session())
            {
                game.FinishTutorial();
                // Slot 0 is full and the slot tutorial key is not set, so the full bar offers
                // GetGemsButton, which gives 15 gems.
                game.Script("tap 4.5 -3\n" + fill + "click GetGemsButton\nwait 3");
                Assert.Equal(15, game.Gems);
                game.Do("click EggSlot1");
                // The first locked slot costs 10.
                Assert.Contains("SlotPrice: Unlock | 10", game.Do("show"));
                // Buying slot 1 leaves 5 gems. Slot 2 costs more than that, so its yes opens the
                // shop instead.
                game.Script("click SlotYes\nclick SlotUnlockedClose\nclick EggSlot2\nclick SlotYes");
                string screen = game.Do("show");
                Assert.Contains("egg slot 1: empty", screen);
                Assert.Contains("egg slot 2: locked", screen);
                Assert.Matches("open: .*Shop", screen);
                Assert.Equal(5, Session.Number(screen, @"gems: (\d+)"));
                save = game.Save;
            }
            // The gem count is overwritten with 190. Slot 2 (30) and slot 3 (60) leave 100, and
            // the last assert shows that the fourth buy, slot 4, takes all 100.
            Session.Saved(save, "SmartyCounts", 190);
            using (var game = new Session(save))
            {
                game.Script("click EggSlot2\nclick SlotYes\nclick SlotUnlockedClose\nclick EggSlot3\nclick SlotYes\nclick SlotUnlockedClose");
                // Three eggs fill the empty slots 1 to 3, while slot 0 still holds the pickup egg.
                for (int i = 0; i < 3; i++) game.Script(fill + "click GetEggButton\nwait 1");
                // Every slot full: the fourth buy opens the last slot and the egg goes there.
                string screen = game.Script(fill + "click BuySlotButton\nclick SlotYes\nwait 1\nshow");
                Assert.Matches(@"egg slot 4: \d+m\d\ds left", screen);
                Assert.Equal(0, Session.Number(screen, @"gems: (\d+)"));
            }
        }

        [Fact]
        public void PickupsPlaceAFiveMinuteEggOpenTheChestAndAddAGem()
        {
            using (var game = new Session())
            {
                game.FinishTutorial();
                // The three taps hit the egg, chest and gem pickups.
                game.Script("tap 4.5 -3\ntap -6.5 3.2\ntap 6.5 2.8");
                string screen = game.Do("show");
                // The slot shows either five minutes or a few seconds under, because the clock
                // runs between the tap and the show.
                Assert.Matches(@"egg slot 0: (5m00|4m5\d)s left", screen);
                Assert.DoesNotContain("tappable: GameEgg", screen);
                Assert.DoesNotContain("tappable: AdFlyChest", screen);
                Assert.Equal(1, Session.Number(screen, @"gems: (\d+)"));
            }
        }
    }
}
