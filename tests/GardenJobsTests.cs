// One short test a job of the garden (shared/JOBS.md 1-6, 15, 22, 23), played through the start.
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    public class GardenJobsTests
    {
        [Fact]
        public void FirstRunTutorialEndsWithAChichenAndALaterRunLoadsTheSave()
        {
            string save;
            using (var game = new Session())
            {
                Assert.Contains("open: TutorialEgg", game.Do("show"));
                game.FinishTutorial();
                Assert.Single(game.Chichens());
                game.Do("tap 6.5 2.8"); // the gem pickup
                save = game.Save;
            }
            using (var game = new Session(save))
            {
                string screen = game.Do("show");
                Assert.DoesNotContain("TutorialEgg", screen);
                Assert.Single(game.Chichens());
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
                Assert.Matches(@"chichen 0: .* Run", screen);
                game.Do("wait 10");
                screen = game.Do("show");
                Assert.Contains("eggnergy: 10/10", screen);
                Assert.Contains("EggnergyFull", screen);
            }
        }

        [Fact]
        public void AFullBarGivesAnEggThatHatchesLater()
        {
            using (var game = new Session())
            {
                game.FinishTutorial();
                game.Script("click DebugButton\nclick EggnergyHackButton\nclick DebugClose\nwait 1\nclick GetEggButton\nwait 1");
                string screen = game.Do("show");
                Assert.Contains("eggnergy: 0/15", screen);
                Assert.Matches(@"egg slot 0: \d+m\d\ds left", screen);
                game.Script("later 10\nclick EggSlot0\nwait 2\nclick RevealClose\nwait 1");
                Assert.Equal(2, game.Chichens().Count);
                Assert.Contains("egg slot 0: empty", game.Do("show"));
            }
        }

        [Fact]
        public void AnUnreadyEggOpensTheHatcherWhoseFirstOpenIsFree()
        {
            using (var game = new Session())
            {
                game.FinishTutorial();
                game.Script("tap 4.5 -3\nclick EggSlot0");
                Assert.Contains("Hatcher", game.Do("show"));
                game.Script("click HatchNowButton\nwait 2\nclick RevealClose\nwait 1");
                Assert.Equal(2, game.Chichens().Count);
                Assert.Equal(0, game.Coins);
            }
        }

        [Fact]
        public void ALockedSlotIsBoughtWithGemsOrSendsToTheShop()
        {
            using (var game = new Session())
            {
                game.FinishTutorial();
                game.Script("click EggSlot1\nclick SlotYes");
                Assert.Contains("Shop", game.Do("show"));
                for (int i = 0; i < 10; i++) game.Do("tap 6.5 2.8"); // only the first tap finds the pickup
                game.Script("click ShopClose\nclick EggSlot1");
                Assert.Contains("10", game.Do("show"));
            }
        }

        [Fact]
        public void APickedUpGameEggPlacesAFiveMinuteEgg()
        {
            using (var game = new Session())
            {
                game.FinishTutorial();
                game.Do("tap 4.5 -3");
                string screen = game.Do("show");
                Assert.Matches(@"egg slot 0: (5m00|4m5\d)s left", screen);
                Assert.DoesNotContain("tappable: GameEgg", screen);
            }
        }
    }
}
