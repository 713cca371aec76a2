// The rules the jobs rest on, called in the test's own process (one test at a time: the game keeps
// static state). Each test starts from an empty save.
using System;
using Host;
using TMPro;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The named collection stops these tests from running at the same time as any other class in
    /// that collection, since they all share the game's statics.
    /// </summary>
    [Collection("game state")]
    public class RulesTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets a new prefs file and has
        /// DateEvents reloaded from it.
        /// </summary>
        public RulesTests()
        {
            PlayerPrefs.FilePath = Session.NewSave();
            DateEvents.LoadDateData();
            // The world statics go back to Forest side A, which the side test changes.
            WorldManager.currentWorld = eWorlds.Forest;
            WorldManager.currentSide = eWorldSide.A;
        }

        /// <summary>
        /// The result is positive for a date ahead of the device clock.
        /// </summary>
        static double MinutesFromNow(DateTime date)
        {
            return (date - UnbiasedTime.Instance.Now()).TotalMinutes;
        }

        [Fact]
        public void EggTimersFollowTheTravelCountAndHatchPricesTheTimeLeft()
        {
            var eggs = new GameObject().AddComponent<EggsManager>();
            // With no travels, the first egg comes in about ten seconds (minutes times 60 gives
            // seconds).
            Assert.InRange(MinutesFromNow(eggs.GetNextEggDate()) * 60, 9, 11);
            PlayerPrefs.SetInt("CAT_TRAVEL_COUNT", 2);
            // Two travels put the egg about a minute away.
            Assert.InRange(MinutesFromNow(eggs.GetNextEggDate()), 0.9, 1.1);
            PlayerPrefs.SetInt("CAT_TRAVEL_COUNT", 99); // past the last row: one of the last two
            // Past the table's last row, the timer comes from one of the last two rows, so it
            // falls anywhere from 20 to 30 minutes.
            Assert.InRange(MinutesFromNow(eggs.GetNextEggDate()), 19.9, 30.1);

            // The hatch price steps down with the time left: 90 minutes costs 2000, 50 minutes
            // 750, 30 minutes 250, 7 minutes 200, 3 minutes 150, 45 seconds 50 and 20 seconds 10.
            Assert.Equal(2000, Hatcher.GetHatchPrice(TimeSpan.FromMinutes(90)));
            Assert.Equal(750, Hatcher.GetHatchPrice(TimeSpan.FromMinutes(50)));
            Assert.Equal(250, Hatcher.GetHatchPrice(TimeSpan.FromMinutes(30)));
            Assert.Equal(200, Hatcher.GetHatchPrice(TimeSpan.FromMinutes(7)));
            Assert.Equal(150, Hatcher.GetHatchPrice(TimeSpan.FromMinutes(3)));
            Assert.Equal(50, Hatcher.GetHatchPrice(TimeSpan.FromSeconds(45)));
            Assert.Equal(10, Hatcher.GetHatchPrice(TimeSpan.FromSeconds(20)));
        }

        [Fact]
        public void SlotsCostTenThirtySixtyGemsAndUnlockTheSlotTheEggsRead()
        {
            var purchaser = new GameObject().AddComponent<EggSlotPurchaser>();
            purchaser.bfdSlot = new GameObject().AddComponent<BFD_Slot>();
            // Adds the difference so the count is exactly 100 whatever it was before.
            Inventory.AddGem(100 - Inventory.GetGemCount());
            // The three slots cost 10, 30 and 60, which spends all 100.
            for (int i = 0; i < 3; i++) purchaser.YesAnswer();
            Assert.Equal(0, Inventory.GetGemCount());
            Assert.Equal(3, PlayerPrefs.GetInt("EGGSLOTS_UNLOCKED_COUNT"));
            // Slot 0 is open from the start, so three buys unlock up to ID 3.
            var slot = new GameObject().AddComponent<TimedEgg>();
            slot.ID = 3;
            Assert.False(slot.isLocked);
        }

        [Fact]
        public void AWorldCostsHalfWhenTheOneBeforeIsFullAndNothingWhenItIsFinished()
        {
            var purchaser = new GameObject().AddComponent<NewGardenPurchaser>()
                .Set("SmallLock", new GameObject()).Set("BigLock", new GameObject())
                .Set("discountLabel", new GameObject().AddComponent<TextMeshProUGUI>());
            // An empty Caves costs its full 30.
            Assert.Equal(30, purchaser.GetDiscount(eWorlds.Caves, 30));
            // Filling Caves to the population limit halves the price to 15.
            WorldManager.SetWorldPopulation(eWorlds.Caves, WorldManager.WorldsPopulationLimit, eWorldSide.A);
            Assert.Equal(15, purchaser.GetDiscount(eWorlds.Caves, 30));
            // Marking each of Caves' chichens with its save key finishes the world, and a finished
            // world costs nothing.
            foreach (var chichen in WorldManager.GetWorldData(eWorlds.Caves).chichensOnLevel)
                PlayerPrefs.SetInt("CHICHEN_SAVEKEY_" + chichen.UniqueId, 1);
            Assert.True(WorldManager.isWorldFinished(eWorlds.Caves));
            Assert.Equal(0, purchaser.GetDiscount(eWorlds.Caves, 30));
            // Only Forest A starts unlocked, and Caves stays locked after all of this.
            Assert.True(WorldManager.isWorldUnlocked(eWorlds.Forest, eWorldSide.A));
            Assert.False(WorldManager.isWorldUnlocked(eWorlds.Caves, eWorldSide.A));
        }

        [Fact]
        public void SideKeysKeepSideBApartFromSideA()
        {
            // Side A's key suffix is empty, so A uses the plain keys and B's keys stay apart from
            // them.
            Assert.Equal(string.Empty, WorldSelector.getSideKey(eWorldSide.A));
            WorldManager.SetWorldPopulation(eWorlds.Forest, 3, eWorldSide.B);
            ChichenRawData.SetRarity(0, eWorlds.Forest, eWorldSide.B, eChichenRarity.epic);
            PalsWindow.SetCustomName(0, eWorlds.Forest, "Bee", eWorldSide.B);

            var garden = new GameObject().AddComponent<Garden>();
            // The garden reads side A, which has nothing saved.
            Assert.Equal(0, garden.population);
            Assert.Equal(eChichenRarity.common, ChichenRawData.GetRarity(0, eWorlds.Forest, eWorldSide.A));
            Assert.NotEqual("Bee", PalsWindow.GetPalChichenName(0, eWorlds.Forest, eWorldSide.A));
            WorldManager.currentSide = eWorldSide.B;
            // The same garden now reports side B's 3, so population is read from the current side
            // each time it is asked.
            Assert.Equal(3, garden.population);
            Assert.Equal(eChichenRarity.epic, ChichenRawData.GetRarity(0, eWorlds.Forest, eWorldSide.B));
            Assert.Equal("Bee", PalsWindow.GetPalChichenName(0, eWorlds.Forest, eWorldSide.B));
        }

        [Fact]
        public void FeedLevelsFollowTheWeightAndPricesItsBonus()
        {
            // A weight under 0.7 is level 1, 0.7 starts level 2, and 5 reaches level 10.
            Assert.Equal(1, Feeder.GetGordiLevel(0.6f));
            Assert.Equal(1, Feeder.GetGordiLevel(0.69f));
            Assert.Equal(2, Feeder.GetGordiLevel(0.7f));
            Assert.Equal(10, Feeder.GetGordiLevel(5f));
            // Price rises with weight and rarity: a common chichen at 0.65 is 55, and a rare one
            // at 0.75 is 115.
            Assert.Equal(55, PalsWindow.GetPrice(0.65f, eChichenRarity.common));
            Assert.Equal(115, PalsWindow.GetPrice(0.75f, eChichenRarity.rare));
            // The shown weight is ten times the stored one, so 0.65 reads "6.5 kg".
            Assert.Equal("6.5 kg", Feeder.GetFakeWeigth(0.65f));
        }

        [Fact]
        public void AFullEggnergyBarIsReportedOnceAndGrowsWithEachEgg()
        {
            int filled = 0;
            UserStats.StatEvent count = value => filled++;
            // The handler counts fill events. It is removed in finally because the event is static
            // and outlives the test.
            UserStats.eggnergyFilled += count;
            try
            {
                UserStats.ResetEggnergy();
                UserStats.GiveEggnergy(10);
                // The eleventh point goes past the limit of 10: the bar stays at 10 and the event
                // is not raised again.
                UserStats.GiveEggnergy(1);
                Assert.Equal(1, filled);
                Assert.Equal(10, UserStats.eggnergy);
                UserStats.ResetEggnergy();
                // Counting an egg for Forest raises the limit from 10 to 15.
                UserStats.AddEggnergyCount(eWorlds.Forest);
                Assert.Equal(15, UserStats.GetLimitEggnergy());
                UserStats.GiveEggnergy(15);
                // Filling the new limit raises the event a second time.
                Assert.Equal(2, filled);
            }
            finally { UserStats.eggnergyFilled -= count; }
        }

        [Fact]
        public void TheMainReminderKeepsTheLatestTimeAndStopsWhenTurnedOff()
        {
            var now = UnbiasedTime.Instance.Now();
            NotificationsState.ScheduleMainNotification("t", "c", now.AddMinutes(60));
            NotificationsState.ScheduleMainNotification("t", "c", now.AddMinutes(30));
            NotificationsState.ScheduleMainNotification("t", "c", now.AddMinutes(-1));
            // Thirty minutes ahead and one minute ago both leave the 60-minute reminder in place.
            Assert.Equal(now.AddMinutes(60), NotificationsState.activeNotification.date);
            NotificationsState.ScheduleMainNotification("t", "c", now.AddMinutes(90));
            // The 90-minute time, later than 60, is kept. Activating it puts it in the pending
            // list under the id and date saved in prefs.
            NotificationsState.ActivateMainNotification("t", "c");
            int id = PlayerPrefs.GetInt(NotificationsState.NOTIFICATION_ACTIVE_ID_KEY);
            Assert.Contains(AndroidNotificationManager.Pending, reminder => reminder.Id == id);
            Assert.Equal(now.AddMinutes(90).ToString(), PlayerPrefs.GetString(NotificationsState.NOTIFICATION_ACTIVE_DATE_KEY));

            NotificationsState.notificationsEnabled = false;
            NotificationsState.ScheduleMainNotification("t", "c", now.AddMinutes(120));
            // With reminders off, scheduling clears the kept reminder and the pending list.
            Assert.Null(NotificationsState.activeNotification);
            Assert.Empty(AndroidNotificationManager.Pending);
            // Turned back on because the flag is static.
            NotificationsState.notificationsEnabled = true;
        }

        [Fact]
        public void DatesSurviveSavingAndLoading()
        {
            // A fixed date keeps the comparisons independent of the clock.
            var egg = new DateTime(2027, 1, 2, 3, 4, 5);
            DateEvents.UpdateDatePair("EGGFRIEND_0", egg.AddDays(-1));
            DateEvents.UpdateDatePair("NEXTDEAL", egg.AddDays(6));
            // The second write to EGGFRIEND_0 replaces the first, and NEXTDEAL, written between
            // them, is kept.
            DateEvents.UpdateDatePair("EGGFRIEND_0", egg);
            // Reloading from prefs must give back both dates exactly.
            DateEvents.LoadDateData();
            Assert.Equal(egg, DateEvents.GetDate("EGGFRIEND_0"));
            Assert.Equal(egg.AddDays(6), DateEvents.GetDate("NEXTDEAL"));
            // A key that was never written reads as DateTime.MinValue.
            Assert.Equal(DateTime.MinValue, DateEvents.GetDate("NEXTGOLDDATE"));
        }
    }
}
