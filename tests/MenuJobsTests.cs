// One short test a job of the menus, played through the start.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Most tests start from a save written by SavedGarden rather than by playing the tutorial.
    /// That way each test can begin in the state it needs: a full side, gems in hand or a world
    /// already unlocked.
    /// </summary>
    public class MenuJobsTests
    {
        /// <summary>A saved game past the tutorial: Forest A with that many chichens, plus "KEY:type:value" keys.</summary>
        static string SavedGarden(int chichens, params string[] keys)
        {
            // The two tutorial keys mark the first run as done, so the game opens straight onto
            // the garden with that population.
            var entries = new List<string> { "TUTORIAL_DONE:int:1", "TUTORIAL_EGG_FILLED:int:1", "POPULATION_Forest:int:" + chichens };
            // Chichen i is stored under index i with name index i. A side B chichen uses the same
            // keys with "_B" appended, as the party test builds by hand.
            for (int i = 0; i < chichens; i++)
                entries.AddRange(new[] { "GARDEN_CHICHEN_Forest_" + i + ":int:0", "GARDEN_CHICHEN_NAME_Forest_" + i + ":int:" + i });
            // Caller keys come after the garden's own.
            entries.AddRange(keys);
            string file = Session.NewSave();
            // Each entry is split on ':' into key, type and value and written as the {"t","v"}
            // object that Session.Saved reads. For example, "POPULATION_Forest:int:3" becomes
            // "POPULATION_Forest":{"t":"int","v":"3"}. A value that holds its own colon would be
            // cut at it.
            File.WriteAllText(file, "{" + string.Join(",", entries.Select(e => e.Split(':'))
                .Select(p => "\"" + p[0] + "\":{\"t\":\"" + p[1] + "\",\"v\":\"" + p[2] + "\"}")) + "}");
            return file;
        }

        /// <summary>
        /// The egg pickup lays a five-minute egg (see the pickup test), so six minutes later slot 0
        /// is ready and the click hatches it.
        /// </summary>
        const string HatchGameEgg = "tap 4.5 -3\nlater 6\nclick EggSlot0\nwait 3\nclick RevealClose\nwait 1";

        [Fact]
        public void AFullSideSwapsOneOutForItsPriceOrKeepsThemForFifty()
        {
            // Ten chichens make side A full (the party shows 10/10), so the hatched egg asks for
            // space.
            using (var game = new Session(SavedGarden(10)))
            {
                string screen = game.Script(HatchGameEgg + "\nshow");
                // The price shown on party slot 3 is what the swap pays, since coins start at 0.
                int price = Session.Number(screen, @"ChangeSlot3/Pal/Price: (\d+)");
                // The new chichen's name sits inside the color tag of the make-space text.
                string name = Regex.Match(screen, @"Make space for .*>(\w+)</color>").Groups[1].Value;
                game.Script("click ChangeSlot3\nclick SwapYes\nwait 3");
                Assert.Equal(price, game.Coins);
                screen = game.Script("click MenuButton\nclick PartyButton\nshow");
                Assert.Contains("PartySlot3/Pal/Name: " + name, screen);
                // The swap replaced slot 3, so the population stays at its limit.
                Assert.Contains("Population: 10/10", screen);
                game.Script("click PartyClose\nclick DebugButton\nclick EggnergyHackButton\nclick DebugClose\nwait 1\nclick GetEggButton");
                // Ten minutes ready the next egg, and keeping the chichens leaves the side as it
                // is.
                game.Script("later 10\nclick EggSlot0\nwait 3\nclick RevealClose\nwait 1\nclick KeepChichens\nwait 3");
                // Keeping pays a flat 50 on top of the swap's price.
                Assert.Equal(price + 50, game.Coins);
                Assert.Equal(10, game.Chichens().Count);
            }
        }

        [Fact]
        public void ALockedWorldIsBoughtWithGemsAndNoReturnsToForest()
        {
            // Twelve gems is exactly the price of Caves, so buying it must leave 0.
            using (var game = new Session(SavedGarden(1, "SmartyCounts:int:12")))
            {
                string screen = game.Script("click MenuButton\nclick MapButton\nclick Node_Caves\nwait 3\nshow");
                Assert.Contains("UnlockWorld/WorldTitle: Caves", screen);
                Assert.Contains("UnlockWorld/Price: 12", screen);
                // Saying no to the unlock goes back to Forest A with nothing spent.
                Assert.Contains("world: Forest A", game.Script("click UnlockWorldNo\nwait 3\nshow"));
                Assert.Single(game.Chichens());
                // The arrow offers the same unlock. Yes pays the 12 gems and opens Caves with a
                // reveal.
                screen = game.Script("click NextWorldArrow\nwait 3\nclick UnlockWorldYes\nwait 3\nclick RevealClose\nwait 1\nshow");
                Assert.Contains("world: Caves A", screen);
                Assert.Equal(0, Session.Number(screen, @"gems: (\d+)"));
                // The garden now shows Caves' single chichen, not Forest's.
                Assert.Single(game.Chichens());
                Assert.Contains("world: Forest A", game.Script("click PrevWorldArrow\nwait 3\nshow"));
            }
            // An egg laid in Forest hatches in Caves: Forest keeps the weight the reveal showed.
            using (var game = new Session(SavedGarden(1, "WORLD_UNLOCKED_Caves:int:1")))
            {
                // The egg is tapped in Forest and the player travels to Caves, closing its reveal.
                // Six minutes later the egg is ready and hatches there.
                game.Script("tap 4.5 -3\nclick NextWorldArrow\nwait 3\nclick RevealClose\nwait 1\nlater 6\nclick EggSlot0\nwait 3");
                string weight = Regex.Match(game.Do("show"), @"RevealWeight: (.*)").Groups[1].Value;
                // The party opens on Caves, and PartyPrev pages back to Forest.
                string screen = game.Script("click RevealClose\nwait 1\nclick MenuButton\nclick PartyButton\nclick PartyPrev\nshow");
                Assert.Contains("PartyWorld: Forest", screen);
                // Forest's slot 1, after the saved chichen 0, holds the hatched chichen with the
                // weight the reveal showed.
                Assert.Contains("PartySlot1/Pal/Weight: " + weight, screen);
            }
        }

        [Fact]
        public void SideBIsBoughtForANewChichenAndTheSidesSwap()
        {
            // A full side A and 20 gems, exactly the price of side B.
            using (var game = new Session(SavedGarden(10, "SmartyCounts:int:20")))
            {
                string screen = game.Do("show");
                Assert.Contains("SideLabel: A", screen);
                // The B alert shows while side B is still unbought.
                Assert.Contains("SideBAlert/Mark: !", screen);
                // BuySideB is pressed on the make-space screen that the full side brings up.
                screen = game.Script(HatchGameEgg + "\nclick BuySideB\nshow");
                Assert.Contains("SidePrice: 20", screen);
                string name = Regex.Match(screen, @"Make space for .*>(\w+)</color>").Groups[1].Value;
                // Buying B puts the new chichen there, and the swap button then shows side B.
                screen = game.Script("click BuySideYes\nwait 1\nclick SwapSideButton\nwait 3\nshow");
                Assert.Contains("world: Forest B", screen);
                Assert.Contains("chichen 0: " + name, screen);
                Assert.Single(game.Chichens());
                Assert.Contains("SideLabel: B", screen);
                Assert.DoesNotContain("SideBAlert", screen);
                // 20 gems less 20 for the side leaves 0.
                Assert.Equal(0, Session.Number(screen, @"gems: (\d+)"));
                Assert.Contains("world: Forest A", game.Script("click SwapSideButton\nwait 3\nshow"));
                // Swapping back shows A's ten chichens again.
                Assert.Equal(10, game.Chichens().Count);
            }
        }

        [Fact]
        public void TheLogShowsEachWorldTravelsAndHighlightsANewEntry()
        {
            string save = SavedGarden(1, "WORLD_UNLOCKED_Caves:int:1");
            using (var game = new Session(save))
            {
                // The log opens on the current world.
                Assert.Contains("LogWorld: Forest", game.Script("click MenuButton\nclick LogButton\nshow"));
                // Travel to the world already shown is disabled.
                Assert.Contains("not interactable", game.Do("click LogTravel"));
                Assert.Contains("LogWorld: Caves", game.Script("click LogNext\nshow"));
                Assert.Contains("LogWorld: Forest", game.Script("click LogPrev\nshow"));
                // Travelling by the log goes to Caves, whose reveal adds a chichen and marks a new
                // log entry.
                string screen = game.Script("click LogNext\nclick LogTravel\nwait 3\nclick RevealClose\nwait 2\nshow");
                Assert.Contains("world: Caves A", screen);
                Assert.Contains("LogWorld: Caves", screen);
                Assert.Contains("New chichen in your log!", screen);
                Assert.Contains("LogAlert/Mark: !", screen);
            }
            // The save, read after the game quit, holds a CHICHEN_SAVEKEY_ entry, the key family
            // RulesTests sets to finish a world.
            Assert.Contains("CHICHEN_SAVEKEY_", File.ReadAllText(save));
        }

        [Fact]
        public void APartyChichenIsRenamedAndSoldButNotTheLastOne()
        {
            using (var game = new Session())
            {
                game.FinishTutorial();
                // Hatching now gives a second chichen so that one can be sold.
                game.Script("tap 4.5 -3\nclick EggSlot0\nclick HatchNowButton\nwait 2\nclick RevealClose\nwait 1");
                // Typing into NameField renames slot 0, and closing the sheet keeps the name.
                game.Script("click MenuButton\nclick PartyButton\nclick PartySlot0/Pal\ntype NameField Bob\nclick SheetClose");
                string screen = game.Script("click PartySlot1/Pal\nclick SellButton\nshow");
                // The sell price is read from the sheet and must also appear in the confirm text.
                int price = Session.Number(screen, @"SellPrice: (\d+)");
                Assert.Contains("for " + price, screen);
                game.Script("click ConfirmYes\nwait 3");
                // Coins start at 0, so after the sale they equal the price.
                Assert.Equal(price, game.Coins);
                Assert.Single(game.Chichens());
                // The sheet gives way to the party list, drawn again without the sold chichen.
                screen = game.Do("show");
                Assert.Contains("PartySlot0/Pal/Name: Bob", screen);
                Assert.DoesNotContain("PartySlot1/Pal/Name", screen);
                // The emptied slot has nothing to press: no sheet opens and the garden keeps its chichen.
                Assert.Contains("no button", game.Do("click PartySlot1/Pal"));
                Assert.DoesNotContain("CharSheet", game.Do("show"));
                Assert.Single(game.Chichens());
                // With one chichen left, its sheet has no SellButton.
                Assert.DoesNotContain("SellButton", game.Script("click PartySlot0/Pal\nshow"));
            }
            // Side B open with three while A is shown, and A's last chichen epic.
            var keys = new List<string> { "WORLD_UNLOCKED_Forest_B:int:1", "POPULATION_Forest_B:int:3", "CHICHEN_RARITY_Forest_1:int:3" };
            // Side B's three chichens take name indexes 5 to 7, apart from A's 0 and 1.
            for (int i = 0; i < 3; i++)
                keys.AddRange(new[] { "GARDEN_CHICHEN_Forest_" + i + "_B:int:0", "GARDEN_CHICHEN_NAME_Forest_" + i + "_B:int:" + (5 + i) });
            // Side A stays current, and PartySide pages the party to B.
            using (var game = new Session(SavedGarden(2, keys.ToArray())))
            {
                var names = Regex.Matches(game.Script("click MenuButton\nclick PartyButton\nclick PartySide\nshow"), @"PartySlot\d/Pal/Name: (\w+)");
                // B's first chichen is sold while A is the shown side.
                game.Script("click PartySlot0/Pal\nclick SellButton\nclick ConfirmYes\nwait 3");
                var left = Regex.Matches(game.Script("click PartySide\nshow"), @"PartySlot\d/Pal/Name: (\w+)");
                // After the sale, B's names are the old list less the first one: the later
                // chichens move down a slot.
                Assert.Equal(names.Skip(1).Select(m => m.Groups[1].Value), left.Select(m => m.Groups[1].Value));
                // The chichen hatched into the sold last slot of A is common, not epic.
                game.Script("click PartySide\nclick PartySlot1/Pal\nclick SellButton\nclick ConfirmYes\nwait 3\nclick PartyClose");
                // Hatching with AddToA places the new chichen into A's emptied slot 1.
                game.Script(HatchGameEgg + "\nclick AddToA\nclick ConfirmYes\nwait 1\nclick PartyButton");
                // A price from 50 to 59 is the common band (RulesTests prices a common chichen of
                // weight 0.65 at 55), so slot 1's epic rarity key must not carry over to the new
                // chichen.
                Assert.InRange(Session.Number(game.Do("show"), @"PartySlot1/Pal/Price: (\d+)"), 50, 59);
            }
        }

        /// <summary>
        /// The save holds 50 coins and one gem. Chichen 1 has a weight of 1.55 (level 10), and
        /// chichen 2 has a stored fill of 10.
        /// </summary>
        [Fact]
        public void SeedsBoughtThreeWaysGrowAChichenAndTheTopLevelPrestiges()
        {
            // The third chichen's fill (kept by slot) is past its level's limit of 5, as after a sale.
            using (var game = new Session(SavedGarden(3, "DerpyCounts:int:50", "SmartyCounts:int:1", "GARDEN_CHICHEN_SCALE_NAME_Forest_1:float:1.55",
                "CHICHEN_FEED_Forest_2:int:10")))
            {
                // Seeds are bought with all 50 coins, the gem and an ad, reaching 1500 with coins
                // and gems both at 0.
                string screen = game.Script("click FeedButton\nclick SeedsCoins\nwait 4\nclick SeedsGem\nwait 4\nclick SeedsAd\nwait 4\nshow");
                Assert.Contains("SeedsCounter: x 1500", screen);
                Assert.Contains("coins: 0  gems: 0", screen);
                Assert.Contains("FeedRow0/Level: lv 1", screen);
                Assert.Contains("FeedRow1/Level: lv 10", screen);
                // Feeding chichen 0 costs 5 seeds and raises it one level.
                screen = game.Script("click Feed0\nshow");
                Assert.Contains("FeedRow0/Level: lv 2", screen);
                Assert.Contains("SeedsCounter: x 1495", screen);
                // Chichen 2's stored fill already passes its limit, so feeding it raises the level
                // without spending seeds.
                screen = game.Script("click Feed2\nshow");
                Assert.Contains("FeedRow2/Level: lv 2", screen);
                Assert.Contains("SeedsCounter: x 1495", screen);
                // Feeding a chichen at the top level asks about prestige instead.
                Assert.Contains("PrestigeQuestion", game.Script("click Feed1\nshow"));
                screen = game.Script("click PrestigeYes\nshow");
                // Prestige sets the level back to 1 and gives the first star.
                Assert.Contains("FeedRow1/Level: lv 1", screen);
                Assert.Contains("FeedRow1/Stars/Star0/Mark: *", screen);
            }
        }

        [Fact]
        public void TheDailyRewardAfterFiveTravelsGivesAPrizeAndAnAdPickThenWaitsADay()
        {
            // Four travels are counted, one short of the daily reward.
            using (var game = new Session(SavedGarden(1, "CAT_TRAVEL_COUNT:int:4")))
            {
                Assert.DoesNotContain("DailyNotice", game.Do("show"));
                // Taking an egg is what brings up DailyNotice here.
                game.Script("click DebugButton\nclick EggnergyHackButton\nclick DebugClose\nwait 1\nclick GetEggButton\nwait 1");
                string screen = game.Script("click DailyNotice\nshow");
                // The coin prizes are read from the reward screen, and each win must be one of
                // these or a single gem.
                var coinPrizes = new[] { Session.Number(screen, @"Prize0/Amount: (\d+)"), Session.Number(screen, @"Prize2/Amount: (\d+)") };
                int coins = 0, gems = 0;
                // Compares each screen with the running totals. A win must add exactly one gem and
                // no coins, or no gems and one of the coin prizes; the totals then move on to the
                // new screen's values.
                void AssertWon(string shown)
                {
                    int c = Session.Number(shown, @"coins: (\d+)") - coins, g = Session.Number(shown, @"gems: (\d+)") - gems;
                    Assert.True(g == 1 && c == 0 || g == 0 && coinPrizes.Contains(c), shown);
                    coins += c;
                    gems += g;
                }
                string taken = game.Script("click DailyEgg1\nwait 4\nshow");
                AssertWon(taken);
                // Taking a prize schedules a reminder for a midnight.
                Assert.Matches(@"reminder pending: 5859 Chichens at \S+ 00:00:00", taken);
                // The ad gives a second pick.
                AssertWon(game.Script("click DailyAd\nwait 1\nclick DailyEgg2\nwait 4\nshow"));
                // Once both picks are used, the notice goes away.
                Assert.DoesNotContain("DailyNotice", game.Script("wait 1\nshow"));
                // 1440 minutes is one day, after which the notice comes back.
                Assert.Contains("DailyNotice", game.Script("later 1440\nwait 1\nshow"));
            }
        }

        [Fact]
        public void TheGoldenChichenComesEveryFourHoursAndItsTapsPayAndSaveAKiipMoment()
        {
            // Five travels are counted.
            using (var game = new Session(SavedGarden(1, "CAT_TRAVEL_COUNT:int:5")))
            {
                // One second plus 239 minutes is still under four hours, so no notice shows yet.
                Assert.DoesNotContain("GoldenNotice", game.Script("wait 1\nlater 239\nwait 1\nshow"));
                // Two more minutes pass the 240, and the notice opens the window.
                Assert.Contains("GoldenChichenWindow", game.Script("later 2\nwait 1\nclick GoldenNotice\nshow"));
                for (int i = 0; i < 9; i++) game.Do("click GoldenChichen"); // 5 to 9 taps close it
                string screen = game.Script("wait 3\nshow");
                Assert.DoesNotContain("GoldenChichenWindow", screen);
                // The taps paid at least 15 coins in all.
                Assert.True(Session.Number(screen, @"coins: (\d+)") >= 15, screen);
                // Closing the window records a "daily_reward" moment.
                Assert.Contains("kiip moments: daily_reward", screen);
                Assert.DoesNotContain("GoldenNotice", screen);
                // The next golden chichen comes after another four hours, here 241 minutes.
                Assert.Contains("GoldenNotice", game.Script("later 241\nwait 1\nshow"));
            }
        }
    }
}
