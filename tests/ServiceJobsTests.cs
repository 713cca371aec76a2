// One short test a job of the services and tools, played through the start.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test builds its own Session, either fresh or from a save path, and drives it with text
    /// commands through Do and Script. It then asserts on the text that show returns. Saves are
    /// file paths that a later Session or Session.Saved reads, so state carries across restarts
    /// only through that file.
    /// </summary>
    public class ServiceJobsTests
    {
        /// <summary>A saved game whose tutorial is over.</summary>
        static string TutorialDone()
        {
            // The session is disposed once Save has been read, and callers reopen the returned
            // path with new Session(save), so the path must stay usable after disposal.
            using (var game = new Session())
            {
                game.FinishTutorial();
                return game.Save;
            }
        }

        /// <summary>The panels `show` lists as open.</summary>
        static string[] Open(Session game)
        {
            // Takes the first line beginning with "open: " and splits the rest on comma-space, so
            // "open: Bank, CrossPromoBanners" gives two names. With no such line the group is
            // empty and the result is one empty string.
            return Regex.Match(game.Do("show"), "^open: (.*)$", RegexOptions.Multiline).Groups[1].Value.Split(", ");
        }

        /// <summary>The links opened since the last look.</summary>
        static IEnumerable<string> Opened(Session game)
        {
            // show runs once, when Opened is called, and only the non-space run after "opened: "
            // on each matching line is kept as the link.
            return Regex.Matches(game.Do("show"), @"^opened: (\S+)", RegexOptions.Multiline).Select(m => m.Groups[1].Value);
        }

        /// <summary>A saved game whose tutorial is over and whose game list, fetched today, holds these games.</summary>
        static string ListCached(params string[] games)
        {
            string save = TutorialDone();
            // The save is parsed as a JSON object whose entries carry a type tag t and a value v.
            var json = JsonNode.Parse(File.ReadAllText(save));
            // The game list is stored as a string holding its own JSON, so the games are joined
            // into that inner text and ToJsonString escapes it when written. Each argument must
            // already be a JSON object such as ListedGame returns; no arguments stores an empty
            // games array.
            json["HYPER_CROSS_PROMOTION_JSON_STRING"] = new JsonObject { ["t"] = "string", ["v"] = "{\"games\":[" + string.Join(",", games) + "]}" };
            File.WriteAllText(save, json.ToJsonString());
            return save;
        }

        /// <summary>A game of the list with its pictures on the promo service.</summary>
        static string ListedGame(string name, int crossPromotion, string link)
        {
            // name and link are pasted in without escaping, so they must contain no quote or
            // backslash. The tests use cross_promotion 2 for the game named as promoted now, 1 for
            // the others and 0 for hidden games, and keep the key intersitial as spelled.
            return "{\"cross_promotion\":" + crossPromotion + ",\"name\":\"" + name + "\",\"storeIcon\":\"https://promo-service.example/img/icon.png\","
                + "\"crossPromo\":\"https://promo-service.example/img/promo.png\",\"intersitial\":\"https://promo-service.example/img/inter.png\","
                + "\"androidLink\":\"https://store.example/" + link + "\"}";
        }

        [Fact]
        public void TheDealNoticeOffersTheStarterPackPurchasesStayUnpaidAndTheBankTrades()
        {
            string save = TutorialDone();
            // The three-argument Saved writes into the save file before any session opens it, so
            // the values are there at start.
            Session.Saved(save, "CAT_TRAVEL_COUNT", 7);
            Session.Saved(save, "DerpyCounts", 1000);
            using (var game = new Session(save))
            {
                // The \d lets the countdown read anywhere from 23:50 to 23:59 hours, since time
                // passes before show runs.
                Assert.Matches(@"DealNotice/Time: 23:5\dh", game.Do("show"));
                game.Do("click DealNotice");
                string screen = game.Do("show");
                Assert.Contains("DealTitle: Starter Pack", screen);
                Assert.Contains("DealCoins/Coins: 500", screen);
                Assert.Contains("DealGems/Gems: 10", screen);
                game.Script("click BuyDeal\nclick DealClose\nclick ShopButton");
                Assert.Contains("Shop", Open(game));
                game.Script("click BuyGemsSmall\nclick ShopClose\nclick MenuButton\nclick BankButton\nclick CoinsToGem\nwait 2");
                // The bank trade here leaves zero coins and one gem, so neither the deal nor the
                // small gem pack added anything to the totals.
                Assert.Equal((0, 1), (game.Coins, game.Gems));
                game.Script("click GemToCoins\nwait 2");
                // Trading that one gem back yields 300 coins and empties the gems.
                Assert.Equal((300, 0), (game.Coins, game.Gems));
            }
        }

        [Fact]
        public void CrossPromotionListsTheServicesGamesAndOpensTheirStoreLinks()
        {
            string save;
            using (var game = new Session())
            {
                game.FinishTutorial();
                // The wait lets the game list arrive before the three entries are read.
                game.Script("click MenuButton\nclick MoreGamesButton\nwait 1");
                string screen = game.Do("show");
                Assert.Contains("Game0/GameName: Pebble Hop", screen);
                Assert.Contains("Game1/GameName: Cloud Baker", screen);
                Assert.Contains("Game2/GameName: Tiny Lighthouse", screen);
                game.Script("click Banner1\nclick Install0");
                // The banner click may open either app2 or app3, which the [23] allows; Install0
                // then opens app1, and the newline fixes that order.
                Assert.Matches(@"opened: https://store.example/app[23]\nopened: https://store.example/app1", game.Do("show"));
                save = game.Save;
            }
            // The next start has the list cached: the interstitial shows the promoted game.
            using (var game = new Session(save))
            {
                // Eight seconds pass before the interstitial is expected to be open.
                game.Do("wait 8");
                Assert.Contains("Interstitial", Open(game));
                game.Do("click InterstitialOpen");
                Assert.Contains("opened: https://store.example/app1", game.Do("show"));
            }
            // The list names this game as the one promoted now and two others beside it: the
            // interstitial and the banners show those two.
            save = ListCached(ListedGame("Our Garden", 2, "garden"), ListedGame("Pebble Hop", 1, "app1"), ListedGame("Cloud Baker", 1, "app2"));
            using (var game = new Session(save))
            {
                game.Do("wait 8");
                Assert.Contains("Interstitial", Open(game));
                game.Do("click InterstitialOpen");
                string[] others = { "https://store.example/app1", "https://store.example/app2" };
                // Single fails unless exactly one link was reported, and that link must be one of
                // the two other games and never the garden link.
                Assert.Contains(Opened(game).Single(), others);
                game.Script("click InterstitialClose\nclick MenuButton");
                // The click runs on its own thread and is joined with a 20-second limit, so a hang
                // fails the assertion instead of blocking the test run.
                var click = new Thread(() => game.Do("click MoreGamesButton"));
                click.Start();
                Assert.True(click.Join(TimeSpan.FromSeconds(20)), "the banners froze the game");
                game.Script("wait 1\nclick Banner0\nclick Banner1");
                // Sorting lets the two banners open the links in either order, yet both must
                // appear, so each banner shows a different game.
                Assert.Equal(others, Opened(game).OrderBy(link => link));
            }
            // Every listed game is hidden: no interstitial.
            save = ListCached(ListedGame("Pebble Hop", 0, "app1"), ListedGame("Cloud Baker", 0, "app2"));
            using (var game = new Session(save))
            {
                game.Do("wait 8");
                Assert.DoesNotContain("Interstitial", Open(game));
            }
        }

        [Fact]
        public void APromoCodePaysOnceAlsoAfterARestartAndAnUnknownOneIsRefused()
        {
            string save;
            using (var game = new Session())
            {
                game.FinishTutorial();
                game.Script("click MenuButton\nclick SettingsButton\ntype PromoCodeField bigbundle\nwait 1");
                // The first entry of the code pays 1000 coins and 10 gems and reports it in the
                // field.
                Assert.Contains("PromoCodeField: 1000 coins and 10 gems!", game.Do("show"));
                game.Script("type PromoCodeField bigbundle\nwait 1");
                Assert.Contains("PromoCodeField: You already used this code.", game.Do("show"));
                game.Script("type PromoCodeField nosuchcode\nwait 1");
                Assert.Contains("PromoCodeField: Sorry, that code is not valid.", game.Do("show"));
                // The repeated code and the unknown code added nothing, so the totals are exactly
                // one payout.
                Assert.Equal((1000, 10), (game.Coins, game.Gems));
                save = game.Save;
            }
            using (var game = new Session(save))
            {
                // The restarted session refuses the code again, so its use is kept in the save.
                game.Script("click MenuButton\nclick SettingsButton\ntype PromoCodeField bigbundle\nwait 1");
                Assert.Contains("PromoCodeField: You already used this code.", game.Do("show"));
                Assert.Equal((1000, 10), (game.Coins, game.Gems));
            }
        }

        [Fact]
        public void TimeAwayDeliversTheEggReminderOnTimeQuittingSavesItAndTheSettingOffCancelsThemAll()
        {
            string save;
            using (var game = new Session())
            {
                game.FinishTutorial();
                game.Do("tap 4.5 -3"); // the egg pickup fills slot 0 for 5 minutes
                // Back before the egg is ready: its reminder is withdrawn, the comeback ones stay.
                var pending = Regex.Matches(game.Script("later 2\nshow"), @"^reminder pending: (\d+)", RegexOptions.Multiline);
                Assert.Equal(new[] { "7", "15" }, pending.Select(m => m.Groups[1].Value));
                save = game.Save;
            }
            // The two-argument Saved reads a value back from the file as a string; the tests
            // expect null when the key is absent.
            string id = Session.Saved(save, "NOTIFICATION_ACTIVE_ID");
            string date = Session.Saved(save, "NOTIFICATION_ACTIVE_DATE");
            Assert.True(int.Parse(id) > 0, id);
            // The stored date must lie four to six minutes ahead, around the five minutes of the
            // egg pickup.
            Assert.InRange((DateTime.Parse(date) - DateTime.Now).TotalMinutes, 4, 6);
            using (var game = new Session(save))
            {
                game.Script("click MenuButton\nclick SettingsButton");
                // The debug line is matched exactly, double spaces included, and must echo the
                // saved id and date.
                Assert.Contains("NotificationsDebug: enabled: True  | id: " + id + "  | date:" + date, game.Do("show"));
                var delivered = Regex.Match(game.Script("later 10\nshow"), "reminder delivered: .* at (.*)");
                // The delivery time must fall within one second before the saved date, never after
                // it.
                Assert.InRange((DateTime.Parse(delivered.Groups[1].Value) - DateTime.Parse(date)).TotalSeconds, -1, 0);
                game.Do("click NotificationsToggle"); // off: every reminder is cancelled and none is set
                string screen = game.Script("later 10\nshow");
                Assert.Contains("NotificationsState: Notifications: off", screen);
                Assert.Contains("NotificationsDebug: no notification", screen);
                // With notifications off, ten more units of later deliver nothing, and no reminder
                // line is shown at all.
                Assert.DoesNotContain("reminder", screen);
            }
            // Once the session has ended, the saved active id is gone from the file.
            Assert.Null(Session.Saved(save, "NOTIFICATION_ACTIVE_ID"));
        }

        [Fact]
        public void SharingAsksForStorageThenWritesTheShotAndMessage()
        {
            // A fresh temporary folder lets the shared files be numbered from share_1 with nothing
            // left over from earlier runs.
            string share = Directory.CreateTempSubdirectory().FullName;
            // A null save starts a fresh game whose shared files go to the given folder.
            using (var game = new Session(null, share))
            {
                game.Script("click TutorialEgg\nwait 2\nclick RevealShareButton\nwait 1");
                Assert.Contains("permission asked: WRITE_EXTERNAL_STORAGE", game.Do("show"));
                game.Do("permission deny");
                // Denying storage shows a toast, and no file is checked until the permission is
                // granted.
                Assert.Contains("toast: Storage access is needed to share your picture.", game.Do("show"));
                game.Script("click RevealShareButton\nwait 1\npermission grant\nwait 1");
                // The reveal leaves the coin total at 30 once sharing has gone through.
                Assert.Equal(30, game.Coins);
                Assert.Contains("Look at my new chichen! #chichen #garden", File.ReadAllText(Path.Combine(share, "share_1.txt")));
                Assert.True(File.Exists(Path.Combine(share, "share_1.png")));

                game.Script("click RevealClose\nwait 1\nclick MenuButton\nclick PartyButton\nclick PartyShareButton\nwait 3");
                // While the party share waits, chichen 0 is listed with WalkShare; after the shot
                // and exit that entry must be gone.
                Assert.Matches(@"chichen 0: .* WalkShare", game.Do("show"));
                game.Script("click PartyShot\nwait 1\nclick PartyShareExit\nwait 1");
                // The party message may be any one of three texts, each followed by the same two
                // tags.
                Assert.Matches(@"(Party time in my garden!|Meet my chichen gang!|My chichens say hi!) #chichen #garden",
                    File.ReadAllText(Path.Combine(share, "share_2.txt")));
                Assert.True(File.Exists(Path.Combine(share, "share_2.png")));
                Assert.DoesNotMatch(@"chichen 0: .* WalkShare", game.Do("show"));
            }
        }

        [Fact]
        public void BackClosesTheTopPanelAndHideShowPanelsElseAsksToQuit()
        {
            using (var game = new Session())
            {
                game.FinishTutorial();
                game.Script("click MenuButton\nclick MoreGamesButton\nclick BankButton");
                Assert.Equal(new[] { "Bank", "CrossPromoBanners" }, Open(game));
                // A single Escape closes both panels: the bank through the back stack and the
                // banners through their HideShowGO, leaving "-" as the open list.
                game.Do("key Escape"); // the bank by the back stack, the banners by their HideShowGO
                Assert.Equal(new[] { "-" }, Open(game));
                game.Do("key Escape");
                Assert.Contains("dialog: Close app", game.Do("show"));
                // Answering no returns empty output and removes the dialog; answering yes returns
                // "bye".
                Assert.Equal(string.Empty, game.Do("answer no"));
                Assert.DoesNotContain("dialog:", game.Do("show"));
                game.Do("key Escape");
                Assert.Equal("bye", game.Do("answer yes"));
            }
        }

        [Fact]
        public void RateUsOpensTheStoreOrWaitsOrNeverAsksAgain()
        {
            string save;
            using (var game = new Session())
            {
                game.FinishTutorial();
                // RateLater closes the panel without ending the offer, so the next RateButton
                // opens Rate again.
                game.Script("click MenuButton\nclick SettingsButton\nclick RateButton\nclick RateLater\nclick RateButton");
                Assert.Contains("Rate", Open(game));
                game.Do("click RateNow");
                Assert.Contains("opened: https://play.google.com/store/apps/details?id=", game.Do("show"));
                game.Script("click RateButton\nclick RateNever\nclick RateButton");
                // After RateNever, RateButton no longer opens the panel, and the save records
                // RATE_US as "1".
                Assert.DoesNotContain("Rate", Open(game));
                save = game.Save;
            }
            Assert.Equal("1", Session.Saved(save, "RATE_US"));
        }

        [Fact]
        public void RoomChichensFallToTapsAndTheOpenDoorLeadsOnOrHome()
        {
            using (var game = new Session())
            {
                game.FinishTutorial();
                game.Do("click MenuButton");
                int coins = game.Coins, rooms = 0;
                var doors = new HashSet<string>();
                // The 16-room limit stops a run that never reaches both doors, and the door
                // assertion then fails instead of the loop running forever.
                while (doors.Count < 2 && rooms < 16)
                {
                    // A run is started only when no room chichen is already shown.
                    if (!game.Do("show").Contains("room chichen")) game.Script("click RunButton\nwait 4");
                    // The garden's controls are hidden in a room.
                    Assert.Equal("no button NextWorldArrow", game.Do("click NextWorldArrow"));
                    // Strength 10 against 70-100 hp.
                    int hp = Session.Number(game.Do("show"), @"room chichen: .* hp (\d+)");
                    // (hp + 9) / 10 is the ceiling of hp / 10; for hp 75 it gives 84 / 10 = 8
                    // taps, and 8 × 10 = 80 covers the 75 hp.
                    for (int i = 0; i < (hp + 9) / 10; i++) game.TapChichen("room chichen");
                    string screen = game.Do("show");
                    Assert.DoesNotContain("room chichen", screen);
                    // Every shown CoinDrop is tapped at its listed coordinates so the room's coins
                    // are collected before a door is taken.
                    foreach (Match coin in Regex.Matches(screen, @"tappable: CoinDrop\S* at \((\S+), (\S+)\)"))
                        game.Do("tap " + coin.Groups[1] + " " + coin.Groups[2]);
                    game.Do("wait 1");
                    // The open door's sign carries the exact tap command, which is replayed as it
                    // stands.
                    var door = Regex.Match(game.Do("show"), @"(Door\w+)/OpenSign: open: (tap \S+ \S+)");
                    game.Script(door.Groups[2].Value + "\nwait 4");
                    rooms++;
                    doors.Add(door.Groups[1].Value);
                    // DoorNext must lead to another room chichen, and DoorHome must lead back to
                    // the garden's chichen 0.
                    Assert.Contains(door.Groups[1].Value == "DoorNext" ? "room chichen" : "chichen 0:", game.Do("show"));
                }
                Assert.Equal(new HashSet<string> { "DoorNext", "DoorHome" }, doors);
                // Each room cleared must add exactly two coins, so three rooms add six.
                Assert.Equal(coins + 2 * rooms, game.Coins);
            }
        }

        [Fact]
        public void DebugToolsFillTheBarShowItsNumbersTakeShotsAndShowAnAd()
        {
            using (var game = new Session())
            {
                game.FinishTutorial();
                game.Script("click DebugButton\nclick EggnergyHackButton\nwait 0.1");
                string screen = game.Do("show");
                // The energy hack fills the bar to 10/10, and the debug lines report target and
                // current 10 at level 0.
                Assert.Contains("eggnergy: 10/10", screen);
                Assert.Contains("DebugTarget: Target : 10", screen);
                Assert.Contains("DebugCurrent: Current : 10", screen);
                Assert.Contains("DebugLevel: Level : 0", screen);
                game.Script("key P\nwait 0.1");
                // P takes a 1920x1080 shot, while Space takes a 432x324 shot and shows one ad.
                Assert.Contains("debug shot: 1920x1080", game.Do("show"));
                game.Script("key Space\nwait 0.1");
                screen = game.Do("show");
                Assert.Contains("debug shot: 432x324", screen);
                Assert.Contains("ads shown: 1", screen);
                // DebugNotification sets one pending test reminder, and DebugClearNotifications
                // leaves no reminder line.
                Assert.Contains("reminder pending: 1 test at", game.Script("click DebugNotification\nshow"));
                Assert.DoesNotContain("reminder", game.Script("click DebugClearNotifications\nshow"));
            }
        }
    }
}
