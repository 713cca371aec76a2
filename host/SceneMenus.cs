// The game scene's menus, windows and pop-ups as the Unity scene holds them, built from the game's
// own components: the menu, map and curtain, sides, log, party, changer, feeding, pop-ups and daily
// reward, golden chichen, deals, shop and bank, cross-promotion, promo codes, notifications, sharing,
// back button and rate us.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;
using Object = UnityEngine.Object;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>Menu objects that other parts of the start (and tests) reach.</summary>
        public static UIMenuToggler menuToggler;
        /// <summary>
        /// Built by BuildCurtain before the log and the menu are built, because BuildLog hands it
        /// to the log and BuildMenu wires the world arrows and the side swap to it.
        /// </summary>
        public static UIIntersitialGroup curtain;
        public static UIChichenLog chichenLog;
        /// <summary>
        /// BuildMenu reads the sheet through this viewer, and BuildSharing adds a share button
        /// under it, so BuildParty must run before both.
        /// </summary>
        public static PartyViewer partyViewer;
        public static UIChichenChanger chichenChanger;
        public static FeedGroupUI feedGroup;
        public static GamePopUps popUps;
        public static SocialShareActions socialShare;
        /// <summary>
        /// The party photo screen, kept here once BuildSharing has made it.
        /// </summary>
        public static PartyShare partyShare;

        /// <summary>
        /// PartySlots sets how many slots the party list and each changer window get (ten each);
        /// FeedRows sets how many chichen rows the feeding window gets.
        /// </summary>
        const int PartySlots = 10, FeedRows = 10;

        /// <summary>
        /// The order of the builders carries dependencies. BuildServices comes first because
        /// BuildDeal hands the deal to the services' StoreActions. The curtain is built before the
        /// log, which stores it. The side purchaser is built before the changer, and the rate
        /// window before settings. BuildMenu must follow BuildParty and come before BuildFeed,
        /// which reads the menu toggler and the objects BuildMenu saves in statics. BuildSharing
        /// must precede BuildShareButton, which wires its button to socialShare.
        /// </summary>
        static void BuildMenus()
        {
            var ui = Canvas;
            var services = BuildServices();
            curtain = BuildCurtain(ui);
            var purchaser = BuildWorldPurchaser(ui);
            var confirmation = BuildConfirmation(ui);
            chichenLog = BuildLog(ui);
            partyViewer = BuildParty(ui);
            var sidePurchaser = BuildSidePurchaser(ui);
            chichenChanger = BuildChanger(ui, sidePurchaser);
            var shop = BuildShop(ui);
            var bank = BuildBank(ui);
            var rate = BuildRate(ui);
            var crossBanners = BuildCrossPromo(ui);
            var settings = BuildSettings(ui, rate);
            var map = BuildMap(ui);
            var kiip = BuildGoldenChichen(ui);
            var daily = BuildDailyReward(ui);
            var deal = BuildDeal(ui, services);
            popUps = BuildPopUps(ui, deal, daily, kiip);
            BuildMenu(ui, map, bank, settings, crossBanners);
            feedGroup = BuildFeed(ui);
            BuildSharing(ui);
            var shareButton = BuildShareButton(ui);

            // The canvas manager gets its public references directly; the fields set through Set
            // are addressed by their names as strings.
            var cm = canvasManager;
            cm.chichenLog = chichenLog;
            cm.ChichenChanger = chichenChanger;
            cm.shareButton = shareButton;
            cm.RateUsWindow = rate;
            cm.KiipRewardWindow = kiip;
            cm.Set("Shop", shop);
            cm.Set("gardenPurchaser", purchaser);
            // The alerts are the badges on the menu's own buttons (by eMenuAlerts).
            cm.Set("alerts", menuAlerts);

            // Confirmation asks on top of every window.
            confirmation.transform.SetAsLastSibling();
            // In a Unity canvas, later siblings draw over earlier ones. Moving the confirmation
            // last puts it above every window built after it. Moving the curtain last afterwards
            // puts it above the confirmation too.
            curtain.transform.SetAsLastSibling();
        }

        // ---- helpers ----

        /// <summary>One more scene-wired call on a button (the editor's OnClick list holds several).</summary>
        static Button Also(this Button button, Object target, string method, object argument = null)
        {
            // The button is returned so several persistent calls can be chained. They are listed,
            // and so run, in the order the chain adds them.
            button.onClick.AddPersistentListener(target, method, argument);
            return button;
        }

        /// <summary>A button that hides an object (SetActive(false) wired in the scene).</summary>
        static Button Close(string name, Transform parent, GameObject toHide)
        {
            // Wires SetActive(false) on the given object, so the button hides that object and not
            // necessarily its own window.
            return Button(name, parent, toHide, "SetActive", false);
        }

        /// <summary>Three rarity stars, hidden until drawn (a "*" each, so `show` tells the rarity).</summary>
        static GameObject[] Stars(Transform parent)
        {
            // Each star is added with its active flag false, so all three start hidden under one
            // "Stars" parent.
            var node = Obj("Stars", parent);
            var stars = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                stars[i] = Add<Image>("Star" + i, node.transform, false).gameObject;
                Label("Mark", stars[i].transform, "*");
            }
            return stars;
        }

        /// <summary>A badge image with a mark that `show` prints while it is shown.</summary>
        static GameObject Badge(string name, Transform parent, string mark, bool active = false)
        {
            // Badges start hidden unless the caller passes true, as the map locks and the notices'
            // alert icons do.
            var badge = Add<Image>(name, parent, active).gameObject;
            Label("Mark", badge.transform, mark);
            return badge;
        }

        static RectTransform Area(string name, Transform parent, float width, float height, bool active = true)
        {
            // Makes a bare sized rectangle; for example, 18 by 10 gives the curtain mask a
            // sizeDelta of (18, 10).
            var rect = Obj(name, parent, active).AddComponent<RectTransform>();
            rect.sizeDelta = new Vector2(width, height);
            return rect;
        }

        // ---- services: scene objects without a window ----

        static GameObject BuildServices()
        {
            // Created with no parent, so the service components sit at the scene root and not
            // under the canvas.
            var services = Obj("Services");
            var notifications = services.AddComponent<NotificationsActions>();
            // The debug panel's reminder tools: clear them all, one in a minute, the main one in 3 minutes.
            Button("DebugClearNotifications", debugTools, notifications, "ClearAllNotifications");
            Button("DebugNotification", debugTools, notifications, "ScheduleNotification");
            // The same ScheduleNotification method as the line above, called with 3 as its
            // argument instead of none.
            Button("DebugMainNotification", debugTools, notifications, "ScheduleNotification", 3);
            // The remaining services are plain components on the same root object, with no buttons
            // wired to them here.
            services.AddComponent<AndroidPermissionsActions>();
            services.AddComponent<HyperNetActions>();
            services.AddComponent<AndroidBackButtonListener>();
            services.AddComponent<HyperStore.HyperStoreManager>();
            services.AddComponent<StoreActions>();
            return services;
        }

        // ---- the curtain between worlds ----

        static UIIntersitialGroup BuildCurtain(Transform ui)
        {
            // The curtain gets a RectTransform so it can sit in the canvas layout like the
            // windows.
            var go = Obj("Curtain", ui);
            go.AddComponent<RectTransform>();
            var curtain = go.AddComponent<UIIntersitialGroup>();
            // The curtain sweeps across the whole canvas (world units, 17.78 x 10).
            curtain.Mask = Area("CurtainMask", go.transform, 18, 10, false);
            curtain.Mask.gameObject.AddComponent<Image>();
            curtain.LeftPosition = new Vector3(-18, 0, 0);
            curtain.RightPosition = new Vector3(18, 0, 0);
            return curtain;
        }

        // ---- a locked world ----

        static NewGardenPurchaser BuildWorldPurchaser(Transform ui)
        {
            // Popup makes the window object, and the purchaser's private fields are filled by
            // name.
            var go = Popup("UnlockWorld", ui);
            var p = go.AddComponent<NewGardenPurchaser>();
            p.Set("tween", go.AddComponent<ScaleTweener>());
            p.Set("worldImage", Add<Image>("WorldImage", go.transform));
            p.Set("titleLabel", Label("WorldTitle", go.transform));
            p.Set("priceLabel", Label("Price", go.transform));
            var locks = Obj("Locks", go.transform);
            p.Set("BigLock", Add<Image>("BigLock", locks.transform).gameObject);
            // The small lock starts hidden, and the full-price label is its child, so that label
            // shows and hides with it.
            var small = Add<Image>("SmallLock", locks.transform, false);
            p.Set("SmallLock", small.gameObject);
            p.Set("discountLabel", Label("FullPrice", small.transform));
            Button("UnlockWorldYes", go.transform, p, "YesAnswer");
            Button("UnlockWorldNo", go.transform, p, "NoAnswer");
            return p;
        }

        // ---- generic yes/no ----

        static GenericConfirmation BuildConfirmation(Transform ui)
        {
            // The component sits on a plain parent while the question lives on a child popup,
            // which the component is given as its "confirmation" object to show and hide.
            var go = Obj("Confirmation", ui);
            var c = go.AddComponent<GenericConfirmation>();
            var panel = Popup("ConfirmPanel", go.transform);
            c.Set("confirmation", panel);
            c.Set("questionLabel", Label("Question", panel.transform));
            Button("ConfirmYes", panel.transform, c, "Confirm");
            Button("ConfirmNo", panel.transform, c, "Negate");
            // Back is registered on the panel, not on the parent object that holds the component.
            OnBack(panel);
            return c;
        }

        // ---- the log ----

        static UIChichenLog BuildLog(Transform ui)
        {
            // Builds the log window: world header, a grid of chichen slots sized for the largest
            // world, paging and travel buttons, and a hidden "new chichen" highlight.
            var go = Popup("Log", ui);
            var log = go.AddComponent<UIChichenLog>();
            log.tween = go.AddComponent<ScaleTweener>();
            log.WorldBadge = Add<Image>("LogBadge", go.transform);
            log.worldName = Label("LogWorld", go.transform);
            log.DisabledChichenSprite = Art("UI/Log/UnknownChichen");
            var viewer = Obj("LogViewer", go.transform);
            log.ChichenViewer = viewer;
            // Finds the largest number of chichens any world has. Worlds whose data comes back
            // null are skipped.
            int most = 0;
            foreach (eWorlds w in System.Enum.GetValues(typeof(eWorlds)))
            {
                var data = WorldManager.GetWorldData(w);
                if (data != null && data.chichensOnLevel.Count > most) most = data.chichensOnLevel.Count;
            }
            var slots = new List<ChichenLogSlot>();
            // The slot count is that largest world count, but at least 12. For example, a largest
            // world of 15 gives 15 slots, while worlds of at most 8 still give 12.
            for (int i = 0; i < System.Math.Max(most, 12); i++)
            {
                var slot = Obj("LogSlot" + i, viewer.transform).AddComponent<ChichenLogSlot>();
                slot.Set("PortraitImage", Add<Image>("Portrait", slot.transform));
                slot.star = Stars(slot.transform);
                slots.Add(slot);
            }
            log.slots = slots.ToArray();
            log.travelButton = Button("LogTravel", go.transform, log, "GoToWorld");
            Button("LogNext", go.transform, log, "DrawNextWorld");
            Button("LogPrev", go.transform, log, "DrawPreviousWorld");
            Close("LogClose", go.transform, go);
            // Reads the static curtain, which BuildMenus creates before calling this builder.
            log.intersitial = curtain;

            // The highlight over a new entry; its tap (the end of its animation) closes it.
            var bfd = Obj("NewChichen", go.transform, false).AddComponent<BFD_NewChichen>();
            bfd.StarNode = Add<Image>("StarNode", bfd.transform).gameObject;
            bfd.ChichenImage = Add<Image>("NewChichenImage", bfd.StarNode.transform);
            Label("NewChichenText", bfd.transform, "New chichen in your log!");
            Button("NewChichenOk", bfd.transform, bfd, "DisableBFD");
            log.newChichenBFD = bfd;
            OnBack(go);
            return log;
        }

        // ---- party, character sheet ----

        static PalsSlot PalSlot(string name, Transform parent, int index, PartySelector selector)
        {
            // One portrait slot shared by the party list (selector given) and the changer windows
            // (selector null).
            var slot = Obj(name, parent).AddComponent<PalsSlot>();
            slot.gameObject.AddComponent<Image>();
            var on = Obj("Pal", slot.transform);
            // A party slot is pressed on its entry, which an empty slot hides; a changer slot on itself.
            var button = (selector != null ? on : slot.gameObject).AddComponent<Button>();
            // The "Pal" child holds all the filled-slot content, while the "Empty" image next to
            // it starts hidden.
            slot.EnabledParent = on;
            slot.DisabledSprite = Add<Image>("Empty", slot.transform, false).gameObject;
            slot.Set("ChichenImage", Add<Image>("Portrait", on.transform));
            slot.Set("chichenName", Label("Name", on.transform));
            slot.Set("chichenWeight", Label("Weight", on.transform));
            slot.Set("chichenPrice", Label("Price", on.transform));
            slot.Set("chichenLevel", Label("Level", on.transform));
            slot.Hat = Add<Image>("Hat", on.transform);
            slot.stars = Stars(on.transform);
            // The slot's index within its list, from 0 to PartySlots − 1.
            slot.ChildIndexID = index;
            if (selector != null)
            {
                slot.Set("partySelector", selector);
                // Only party slots get OnTap here; changer slots get their TriggerChange call from
                // ChangerPals instead.
                button.onClick.AddPersistentListener(slot, "OnTap");
            }
            return slot;
        }

        static PartyViewer BuildParty(Transform ui)
        {
            // Builds the party window and, as a separate popup, the character sheet that opens
            // over it.
            var go = Popup("Party", ui);
            var viewer = go.AddComponent<PartyViewer>();
            viewer.worldBadge = Add<Image>("PartyBadge", go.transform);
            viewer.worldLabel = Label("PartyWorld", go.transform);
            viewer.SideASprite = Art("UI/Party/SideA");
            viewer.SideBSprite = Art("UI/Party/SideB");
            // The swap button's own Image, which Button provides, becomes the side picture that
            // shows side A or side B.
            var side = Button("PartySide", go.transform, viewer, "SwapSide");
            viewer.SideSwapButton = side.gameObject;
            viewer.sideImage = side.GetComponent<Image>();
            viewer.sideWorldImage = Add<Image>("SideWorld", side.transform);
            Button("PartyNext", go.transform, viewer, "DrawNextWorld");
            Button("PartyPrev", go.transform, viewer, "DrawPreviousWorld");

            // The window is the list: the sheet hides and shows it, and showing it redraws it (OnEnable).
            var selector = go.AddComponent<PartySelector>();
            // The ten party slots are laid under their own child, which is passed to the selector
            // as PalsParent.
            selector.PalsParent = Obj("PartySlots", selector.transform).transform;
            var slots = new PalsSlot[PartySlots];
            for (int i = 0; i < PartySlots; i++) slots[i] = PalSlot("PartySlot" + i, selector.PalsParent, i, selector);
            selector.slots = slots;
            viewer.palsWindow = selector;
            Close("PartyClose", go.transform, go);

            // The sheet takes the window's place while it is open.
            var sheetGo = Popup("CharSheet", ui);
            var sheet = sheetGo.AddComponent<ChichenCharSheet>();
            // The sheet's "log" field is given the party selector, not the chichen log.
            sheet.Set("log", selector);
            sheet.Set("portrait", Add<Image>("SheetPortrait", sheetGo.transform));
            var nameField = Add<TMP_InputField>("NameField", sheetGo.transform);
            // A rename is applied when editing ends, and the same input field also serves as the
            // sheet's name label.
            nameField.onEndEdit.AddPersistentListener(sheet, "ChangeName");
            sheet.Set("nameLabel", nameField);
            sheet.Set("weightLabel", Label("SheetWeight", sheetGo.transform));
            sheet.Set("personalityLabel", Label("SheetPersonality", sheetGo.transform));
            sheet.Set("descriptionLabel", Label("SheetDescription1", sheetGo.transform));
            sheet.Set("secondDescriptionLabel", Label("SheetDescription2", sheetGo.transform));
            sheet.Set("thirdDescriptionLabel", Label("SheetDescription3", sheetGo.transform));
            sheet.Set("rarityImage", Add<Image>("SheetRarity", sheetGo.transform));
            // Four rarity sprites are passed in the order Common, Uncommon, Rare, Epic.
            sheet.Set("RaritySprites", new[] { Art("UI/Rarity/Common"), Art("UI/Rarity/Uncommon"), Art("UI/Rarity/Rare"), Art("UI/Rarity/Epic") });
            sheet.Set("stars", Stars(sheetGo.transform));
            sheet.Set("worldCorner", Add<Image>("SheetCorner", sheetGo.transform));
            var sell = Button("SellButton", sheetGo.transform, sheet, "TrySellChichen");
            sheet.Set("sellButton", sell);
            sheet.Set("priceLabel", Label("SellPrice", sell.transform));
            // The close button, the back handler below and the menu's party button all call
            // DisableWorld on the sheet.
            Button("SheetClose", sheetGo.transform, sheet, "DisableWorld");
            selector.chichenSheet = sheet;
            // Back on the sheet returns to the party list.
            OnBack(sheetGo, sheet, "DisableWorld", hide: false);
            // Back on the party list itself uses the default registration, unlike the sheet above.
            OnBack(go);
            return viewer;
        }

        // ---- full garden ----

        static PalsWindow ChangerPals(string name, Transform parent, string slotPrefix, UIChichenChanger changer)
        {
            // Each changer window gets its own PartySlots slots. Their selector is null, so each
            // Button sits on the slot object.
            var pals = Obj(name, parent).AddComponent<PalsWindow>();
            pals.PalsParent = Obj("Slots", pals.transform).transform;
            var slots = new PalsSlot[PartySlots];
            for (int i = 0; i < PartySlots; i++)
            {
                slots[i] = PalSlot(slotPrefix + i, pals.PalsParent, i, null);
                // Each slot's button passes that slot to TriggerChange, so the changer knows which
                // chichen is to be swapped out.
                slots[i].GetComponent<Button>().onClick.AddPersistentListener(changer, "TriggerChange", slots[i]);
            }
            pals.slots = slots;
            return pals;
        }

        static UIChichenChanger BuildChanger(Transform ui, NewSidePurchaser sidePurchaser)
        {
            // Builds the changer for a new chichen: a single-party view, a two-sided view and a
            // swap confirmation.
            var go = Popup("ChichenChanger", ui);
            var changer = go.AddComponent<UIChichenChanger>();
            // A fixed 10 by 9 background rectangle, kept by the changer as bgTransform.
            changer.bgTransform = Area("ChangerBG", go.transform, 10, 9);
            changer.Set("tittleLabel", Label("ChangerTitle", go.transform));
            changer.Set("nameLabel", Label("ChangerName", go.transform));
            changer.newPalSprite = Add<Image>("NewPal", go.transform);
            // The stars are nested under the new chichen's picture, so they show and hide with it.
            changer.stars = Stars(changer.newPalSprite.transform);

            // Both layouts start inactive. The single window holds one party of slots, and the
            // dual window holds two, one for each side.
            changer.singleWindow = Obj("SingleWindow", go.transform, false);
            changer.palsWindow = ChangerPals("ChangerPals", changer.singleWindow.transform, "ChangeSlot", changer);
            changer.dualWindow = Obj("DualWindow", go.transform, false);
            changer.dualPartyWindowA = ChangerPals("ChangerPalsA", changer.dualWindow.transform, "ChangeA", changer);
            changer.dualPartyWindowB = ChangerPals("ChangerPalsB", changer.dualWindow.transform, "ChangeB", changer);
            // The two add buttons call the same method, with 0 for the A button and 1 for the B
            // button.
            changer.AddAButton = Button("AddToA", changer.dualWindow.transform, changer, "AddChichenToWorld", 0).gameObject;
            changer.AddBButton = Button("AddToB", changer.dualWindow.transform, changer, "AddChichenToWorld", 1).gameObject;
            // Only the single-side layout carries the button that opens the side purchaser, which
            // BuildMenus builds before the changer.
            Button("BuySideB", changer.singleWindow.transform, changer, "EnableSidePurchaser");
            changer.sidePurchaser = sidePurchaser;

            // Keeping every chichen pays the common price and closes the window.
            changer.KeepChichen = Button("KeepChichens", go.transform, changer, "GiveNonSwapReward").Also(go, "SetActive", false);

            // The swap question is a popup inside the changer. "No" hides only the question, so
            // the changer stays open with its choices.
            var confirm = Popup("SwapConfirm", go.transform);
            changer.confirmation = confirm;
            Label("SwapQuestion", confirm.transform, "Swap this chichen?");
            Button("SwapYes", confirm.transform, changer, "ConfirmChange");
            Close("SwapNo", confirm.transform, confirm);
            OnBack(confirm);
            // The new chichen waits for an answer: back doesn't close the changer.
            OnBack(go, hide: false);
            return changer;
        }

        static NewSidePurchaser BuildSidePurchaser(Transform ui)
        {
            // A yes/no popup with a price label; this component isn't exposed on its own but
            // reached through the changer's sidePurchaser.
            var go = Popup("SidePurchaser", ui);
            var p = go.AddComponent<NewSidePurchaser>();
            Label("SideQuestion", go.transform, "Open side B of this world?");
            p.Set("priceLabel", Label("SidePrice", go.transform));
            Button("BuySideYes", go.transform, p, "YesAnswer");
            Button("BuySideNo", go.transform, p, "NoAnswer");
            OnBack(go);
            return p;
        }

        // ---- the map ----

        static GameObject BuildMap(Transform ui)
        {
            // MapSelectorUI and UIMap share the map object, and the menu's map button finds
            // MapSelectorUI on it with GetComponent.
            var go = Popup("Map", ui);
            var map = go.AddComponent<MapSelectorUI>();
            go.AddComponent<UIMap>();
            var path = Obj("MapPath", go.transform).AddComponent<UIMapPath>();
            path.NextWorldBadge = Add<Image>("NextWorldBadge", path.transform);
            path.BoardBadge = Add<Image>("BoardBadge", path.transform);
            // One tappable node is made for every eWorlds value, named after it. Each node knows
            // its world through worldToSelect.
            foreach (eWorlds w in System.Enum.GetValues(typeof(eWorlds)))
            {
                var node = Obj("Node_" + w, path.transform).AddComponent<MapNode>();
                node.gameObject.AddComponent<Image>();
                node.gameObject.AddComponent<Button>().onClick.AddPersistentListener(node, "OnTap");
                node.worldToSelect = w;
                node.Badge = Add<Image>("Badge", node.transform);
                node.worldLabel = Label("WorldName", node.transform);
                var holder = Obj("CurrentHolder", node.transform);
                node.currentLabel = Label("Current", holder.transform, "You are here").gameObject;
                // The lock badge is created active, so each node starts shown as locked.
                node.Lock = Badge("Lock", node.transform, "locked", true).GetComponent<Image>();
            }
            Button("MapClose", go.transform, map, "DisableSelf");
            // Back calls DisableSelf like the close button does, with hide false so the object
            // isn't also hidden directly.
            OnBack(go, map, "DisableSelf", hide: false);
            return go;
        }

        // ---- shop, bank ----

        static UIShopGroup BuildShop(Transform ui)
        {
            // Closing goes through the canvas manager's DisableShop, both from the button and from
            // back, rather than hiding the window directly.
            var go = Popup("Shop", ui);
            var shop = go.AddComponent<UIShopGroup>();
            Button("ShopClose", go.transform, canvasManager, "DisableShop");
            OnBack(go, canvasManager, "DisableShop", hide: false);
            // Products for real money go to the store (billing answers unpaid here).
            string[,] products = { { "BuyGemsSmall", "50 Gems" }, { "BuyGemsBig", "300 Gems" }, { "BuyCoins", "5000 Coins" } };
            for (int i = 0; i < products.GetLength(0); i++)
            {
                var slot = Obj(products[i, 0] + "Slot", go.transform);
                var product = slot.AddComponent<HyperStore.StoreProduct>();
                // The label text is also the product's single entry in productNames.
                product.Set("productNames", new[] { products[i, 1] });
                Label("Product", slot.transform, products[i, 1]);
                Button(products[i, 0], slot.transform, product, "Purchase");
            }
            return shop;
        }

        static UIBank BuildBank(Transform ui)
        {
            // Builds the two exchange cards, coins to gems and gems to coins, as canvas groups,
            // plus an empty second-offer group.
            var go = Popup("Bank", ui);
            var bank = go.AddComponent<UIBank>();
            bank.CoinsToGemsGroup = Obj("CoinsToGemsCard", go.transform).AddComponent<CanvasGroup>();
            // The rate shown is literal text with TextMeshPro sprite tags; it isn't read from the
            // bank here.
            Label("CoinsToGemsOffer", bank.CoinsToGemsGroup.transform, "1000 <sprite=0> = 1 <sprite=1>");
            // The button is made without a call first, so that its own transform can then be
            // passed as the argument of the exchange call.
            var c2g = Button("CoinsToGem", bank.CoinsToGemsGroup.transform, null, null);
            c2g.onClick.AddPersistentListener(bank, "ChangeGoldForGems", c2g.transform);
            bank.GemsToCoinsGroup = Obj("GemsToCoinsCard", go.transform).AddComponent<CanvasGroup>();
            Label("GemsToCoinsOffer", bank.GemsToCoinsGroup.transform, "1 <sprite=1> = 300 <sprite=0>");
            var g2c = Button("GemToCoins", bank.GemsToCoinsGroup.transform, null, null);
            g2c.onClick.AddPersistentListener(bank, "ChangeGemsForGold", g2c.transform);
            // SecondOffer gets only a CanvasGroup here, with no content.
            bank.SecondOffer = Obj("SecondOffer", go.transform).AddComponent<CanvasGroup>();
            Button("BankClose", go.transform, bank, "DisableGroup");
            OnBack(go);
            return bank;
        }

        // ---- rate us ----

        static RateWindow BuildRate(Transform ui)
        {
            // A three-choice rate prompt: now, later and never. Settings opens it through
            // EnableGroup, and the canvas manager holds it as RateUsWindow.
            var go = Popup("Rate", ui);
            var rate = go.AddComponent<RateWindow>();
            Label("RateQuestion", go.transform, "Do you like the game?");
            Button("RateNow", go.transform, rate, "RateNow");
            Button("RateLater", go.transform, rate, "RateLater");
            Button("RateNever", go.transform, rate, "DontRateEver");
            OnBack(go);
            return rate;
        }

        // ---- cross-promotion ----

        static GameObject BuildCrossPromo(Transform ui)
        {
            // The banners panel; Escape hides it.
            var go = Popup("CrossPromoBanners", ui);
            // HideShowGO sits on the panel it hides, and the menu's "more games" button calls
            // ShowCrossPromo on it.
            var hide = go.AddComponent<HideShowGO>();
            hide.goToHideOnEscape = go;
            var promo = go.AddComponent<HyperCrossPromo>();
            promo.gameName = OwnGameName;
            // Three banners are made, each with its Image turned off. A click opens the web page
            // first, then reports the banner's index, 0 to 2, to the promo component.
            promo.banners = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                var banner = Button("Banner" + i, go.transform, null, null);
                banner.GetComponent<Image>().enabled = false;
                var web = banner.gameObject.AddComponent<GoToWeb>();
                banner.onClick.AddPersistentListener(web, "OpenWebPage");
                banner.onClick.AddPersistentListener(promo, "ClickBannerPromo", i);
                promo.banners[i] = banner.gameObject;
            }
            // Three list entries are made, each with an icon, a name drawn with the legacy Text
            // component rather than TextMeshPro, and an install button.
            var list = Obj("MoreGamesList", go.transform).AddComponent<HyperCrossList>();
            list.items = new HyperCrossGameObject[3];
            for (int i = 0; i < 3; i++)
            {
                var item = Obj("Game" + i, list.transform).AddComponent<HyperCrossGameObject>();
                var icon = Obj("Icon", item.transform);
                icon.AddComponent<Image>();
                item.storeIcon = icon.AddComponent<HyperCrossGameIcon>();
                var name = Obj("GameName", item.transform);
                name.AddComponent<Text>();
                item.gameName = name.AddComponent<HyperCrossGameName>();
                var install = Button("Install" + i, item.transform, null, null);
                item.installButton = install.gameObject.AddComponent<HyperCrossInstallButton>();
                list.items[i] = item;
            }
            Close("CrossPromoClose", go.transform, go);
            OnBack(go);

            // The game list is fetched once at start by an object kept across scene loads.
            var actions = Obj("CrossPromotion").AddComponent<HyperCrossActions>();
            actions.downloadOnEnable = true;
            actions.crossPromoBanners = go;

            // The interstitial shows one promoted game a while after the start, once the tutorial is over.
            var inter = Obj("CrossInterstitial", ui).AddComponent<HyperCrossInterstatial>();
            inter.gameName = OwnGameName;
            // The PlayerPrefs key the interstitial checks for a finished tutorial.
            inter.tutorialFinishedPlayerPrefsKey = "TUTORIAL_DONE";
            var window = Popup("Interstitial", inter.transform);
            inter.uiGO = window;
            inter.background = Add<Image>("InterstitialImage", window.transform).gameObject;
            Label("InterstitialText", window.transform, "Try our other game!");
            // A tap opens the web page and then reports the click. The close button hides only the
            // window, leaving the interstitial component's object in place.
            var open = Button("InterstitialOpen", window.transform, null, null);
            inter.webPageBtn = open.gameObject.AddComponent<GoToWeb>();
            open.onClick.AddPersistentListener(inter.webPageBtn, "OpenWebPage");
            open.onClick.AddPersistentListener(inter, "ClickPromo");
            Close("InterstitialClose", window.transform, window);
            OnBack(window);
            return go;
        }

        /// <summary>How the promo service lists this game, so it never promotes itself.</summary>
        const string OwnGameName = "Our Garden";

        // ---- settings: promo code, notifications, rate ----

        static GameObject BuildSettings(Transform ui, RateWindow rate)
        {
            // Settings: a promo-code field, a notifications toggle with a debug text, and the
            // button that opens the rate window.
            var go = Popup("Settings", ui);
            var field = Add<TMP_InputField>("PromoCodeField", go.transform);
            var promo = field.gameObject.AddComponent<HyperNetInputField>();
            // Submitting the field and pressing Send both call CallPromoCode on the component that
            // shares the field's object.
            field.onSubmit.AddPersistentListener(promo, "CallPromoCode");
            Button("PromoSend", go.transform, promo, "CallPromoCode");
            // The debug readout pairs a legacy Text with NotificationsDebugText on one object.
            var debug = Obj("NotificationsDebug", go.transform);
            debug.AddComponent<Text>();
            debug.AddComponent<NotificationsDebugText>();
            var toggle = Obj("Notifications", go.transform).AddComponent<NotificationsToggle>();
            toggle.Set("label", Label("NotificationsState", toggle.transform));
            Button("NotificationsToggle", toggle.transform, toggle, "Toggle");
            Button("RateButton", go.transform, rate, "EnableGroup");
            Close("SettingsClose", go.transform, go);
            OnBack(go);
            return go;
        }

        // ---- the golden chichen ----

        static KiipReward BuildGoldenChichen(Transform ui)
        {
            // The golden chichen window holds four mood sprites and a single tap target. It is
            // opened from its notice in BuildPopUps, and no close button or back handler is set up
            // here.
            var go = Popup("GoldenChichenWindow", ui);
            var kiip = go.AddComponent<KiipReward>();
            kiip.SleepyChichen = Art("UI/Golden/Sleepy");
            kiip.ScaredChichenOne = Art("UI/Golden/Scared1");
            kiip.ScaredChichenTwo = Art("UI/Golden/Scared2");
            kiip.ChichenHitted = Art("UI/Golden/Hit");
            var tap = Button("GoldenChichen", go.transform, kiip, "OnChichenTap");
            // The tap button's own Image is the one whose sprite the reward swaps, and its tweener
            // animates the same object.
            kiip.GoldenImageComp = tap.GetComponent<Image>();
            kiip.rewardChichenTween = tap.gameObject.AddComponent<ScaleTweener>();
            return kiip;
        }

        // ---- the daily reward ----

        static DailyRewardUI BuildDailyReward(Transform ui)
        {
            // Three prizes are made, each with a canvas group and an amount label under
            // "PrizeList", plus three egg buttons under the separate "Prizes" window.
            var go = Popup("DailyReward", ui);
            var daily = go.AddComponent<DailyRewardUI>();
            daily.PrizesWindow = Obj("Prizes", go.transform);
            daily.prizesGroups = new CanvasGroup[3];
            daily.prizesLabels = new TextMeshProUGUI[3];
            daily.rewardedEggs = new Button[3];
            daily.rewardedTweens = new ScaleTweener[3];
            var prizes = Obj("PrizeList", go.transform);
            for (int i = 0; i < 3; i++)
            {
                daily.prizesGroups[i] = Obj("Prize" + i, prizes.transform).AddComponent<CanvasGroup>();
                daily.prizesLabels[i] = Label("Amount", daily.prizesGroups[i].transform);
                // Each egg passes its index, 0 to 2, to EggTaped, and pairs with the prize label
                // and the tweener at the same index.
                daily.rewardedEggs[i] = Button("DailyEgg" + i, daily.PrizesWindow.transform, daily, "EggTaped", i);
                daily.rewardedTweens[i] = daily.rewardedEggs[i].gameObject.AddComponent<ScaleTweener>();
                Label("EggText", daily.rewardedEggs[i].transform, "Pick me!");
            }
            // The ad button is kept by the component as AdButton.
            daily.AdButton = Button("DailyAd", go.transform, daily, "TryTriggerAdReward");
            Label("DailyAdText", daily.AdButton.transform, "Watch an ad for one more pick");
            Close("DailyClose", go.transform, go);
            OnBack(go);
            return daily;
        }

        // ---- the deal ----

        static PromotionGroupUI BuildDeal(Transform ui, GameObject services)
        {
            // The deal buys through a StoreProduct on its own object, and the store services are
            // told about this deal, so BuildServices must have run first.
            var go = Popup("Deal", ui);
            var deal = go.AddComponent<PromotionGroupUI>();
            var product = go.AddComponent<HyperStore.StoreProduct>();
            deal.Set("storeProduct", product);
            deal.Set("tittleLabel", Label("DealTitle", go.transform));
            var coins = Obj("DealCoins", go.transform);
            var plus = Label("DealPlus", go.transform, "+");
            var gems = Obj("DealGems", go.transform);
            // Three objects are passed in order: the coins label, the "+" label and the gems
            // label.
            deal.Set("descriptionObjets", new[] { Label("Coins", coins.transform), plus, Label("Gems", gems.transform) });
            deal.PurchaseDealButton = Button("BuyDeal", go.transform, product, "Purchase");
            services.GetComponent<StoreActions>().Set("promotionGroup", deal);
            Close("DealClose", go.transform, go);
            OnBack(go);
            return deal;
        }

        // ---- the notices ----

        static InGameNotification Notice<T>(string name, Transform parent, string title) where T : InGameNotification
        {
            // The notice starts hidden. T lets the deal use InGamePromotionNotif while the others
            // use the base type.
            var notice = Obj(name, parent, false).AddComponent<T>();
            Label("Title", notice.transform, title);
            notice.gameObject.AddComponent<Image>();
            // The Button gets no call here; BuildPopUps adds one to the deal, golden and daily
            // notices only.
            notice.gameObject.AddComponent<Button>();
            notice.alertIcon = Badge("Alert", notice.transform, "!", true);
            notice.label = Label("Time", notice.transform);
            notice.tween = notice.gameObject.AddComponent<ScaleTweener>();
            return notice;
        }

        static GamePopUps BuildPopUps(Transform ui, PromotionGroupUI deal, DailyRewardUI daily, KiipReward kiip)
        {
            var go = Obj("Notices", ui);
            var pop = go.AddComponent<GamePopUps>();
            // Each notice is stored at the index of its eGamePopNotifications value, so the array
            // follows the enum's order, not the order of these lines.
            var n = new InGameNotification[6];
            n[(int)eGamePopNotifications.easterWorld] = Notice<InGameNotification>("EasterNotice", go.transform, "Easter world");
            n[(int)eGamePopNotifications.deal] = Notice<InGamePromotionNotif>("DealNotice", go.transform, "Deal!");
            n[(int)eGamePopNotifications.goldenChicken] = Notice<InGameNotification>("GoldenNotice", go.transform, "Golden chichen!");
            n[(int)eGamePopNotifications.DailyReward] = Notice<InGameNotification>("DailyNotice", go.transform, "Daily reward");
            n[(int)eGamePopNotifications.FullInventory] = Notice<InGameNotification>("InventoryNotice", go.transform, "Inventory full");
            n[(int)eGamePopNotifications.FriendRequest] = Notice<InGameNotification>("FriendNotice", go.transform, "Friend request");
            pop.notifications = n;
            pop.DealPopUp = deal.gameObject;
            pop.dailyReward = daily;
            pop.GoldenChichenReward = kiip;

            // The deal notice taps itself; its Tap method decides what happens next.
            n[(int)eGamePopNotifications.deal].GetComponent<Button>().onClick.AddPersistentListener(n[(int)eGamePopNotifications.deal], "Tap");
            // The golden chichen comes out of its notice, which hides until the next one is due.
            n[(int)eGamePopNotifications.goldenChicken].GetComponent<Button>().Also(kiip, "EnableReward", 1).Also(n[(int)eGamePopNotifications.goldenChicken].gameObject, "SetActive", false);
            // The daily notice shows the prizes window first and then the daily reward object that
            // holds it, since either may have been left hidden.
            n[(int)eGamePopNotifications.DailyReward].GetComponent<Button>().Also(daily.PrizesWindow, "SetActive", true).Also(daily.gameObject, "SetActive", true);
            return pop;
        }

        // ---- the menu: worlds, sides, rooms and the windows' buttons ----

        static void BuildMenu(Transform ui, GameObject map, UIBank bank, GameObject settings, GameObject crossBanners)
        {
            // Builds the menu icon and its fold-out buttons, the always-shown shop button, the
            // world arrows, the side menu and the population label. It saves some objects in
            // statics for BuildFeed.
            var go = Obj("Menu", ui);
            menuToggler = go.AddComponent<UIMenuToggler>();
            var iconGroup = Obj("MenuIconGroup", go.transform);
            // The menu icon toggles the menu group, is turned off during the tutorial, and clears
            // its alert with OnTap after the toggle.
            var menuButton = Button("MenuButton", iconGroup.transform, menuToggler, "ToggleMenuGroup");
            menuButton.gameObject.AddComponent<OnTutorialDisableButton>().Set("button", menuButton);
            var menuAlert = menuButton.gameObject.AddComponent<AlertEnabler>();
            menuAlert.AlertImage = Badge("MenuAlert", menuButton.transform, "!");
            menuButton.Also(menuAlert, "OnTap");
            menuToggler.Set("MenuIconGroup", iconGroup);
            menuToggler.Set("MenuIcon", menuButton.GetComponent<Image>());
            // The icon's two sprites are handed to the toggler, which swaps them on the icon's
            // Image.
            menuToggler.Set("EnabledSprite", Art("UI/Menu/Open"));
            menuToggler.Set("DisabledSprite", Art("UI/Menu/Close"));

            // The menu's own buttons sit in holders that the toggler hides and shows.
            var layout = Obj("MenuLayout", go.transform).AddComponent<VerticalLayoutGroup>();
            menuToggler.Set("LayoutGroup", layout);
            var hidden = new List<ScaleTweener>();
            Button Item(string name, Object target, string method, object arg = null)
            {
                var holder = Obj(name + "Holder", layout.transform, false);
                var b = Button(name, holder.transform, target, method, arg);
                hidden.Add(b.gameObject.AddComponent<ScaleTweener>());
                return b;
            }

            // The log button relies on chichenLog, which BuildMenus sets before calling BuildMenu.
            var logButton = Item("LogButton", chichenLog, "EnableCurrentWorldSlot");
            var logAlert = logButton.gameObject.AddComponent<AlertEnabler>();
            logAlert.AlertImage = Badge("LogAlert", logButton.transform, "!");
            logButton.Also(logAlert, "OnTap");

            // The sheet is reached through the party viewer's selector, set in BuildParty.
            var sheet = partyViewer.palsWindow.chichenSheet;
            // The party button first calls DisableWorld on the sheet, then shows the party window.
            var partyButton = Item("PartyButton", sheet, "DisableWorld").Also(partyViewer.gameObject, "SetActive", true);
            var partyAlert = partyButton.gameObject.AddComponent<AlertEnabler>();
            partyAlert.AlertImage = Badge("PartyAlert", partyButton.transform, "!");
            partyButton.Also(partyAlert, "OnTap");

            Item("MapButton", map.GetComponent<MapSelectorUI>(), "EnableGroup");
            Item("BankButton", bank, "EnableGroup");
            Item("SettingsButton", settings, "SetActive", true);
            Item("MoreGamesButton", crossBanners.GetComponent<HideShowGO>(), "ShowCrossPromo");
            // miniGame must already exist, since both this button and gardenOnlyObjects below are
            // wired to it.
            Item("RunButton", miniGame, "StartRun");
            // Seven tweeners are passed, one each for log, party, map, bank, settings, more games
            // and run, in that order.
            menuToggler.Set("HiddenMenuButtons", hidden.ToArray());

            // Always on screen: shop and feeding; they bounce when the menu opens or closes.
            var gameButtons = Obj("GameButtons", go.transform);
            var shopButton = Button("ShopButton", gameButtons.transform, canvasManager, "EnableShop");
            // GameMenuButtons is given only the shop button's tweener. The feed button that
            // BuildFeed later adds to the same parent isn't in this array.
            menuToggler.Set("GameMenuButtons", new[] { shopButton.gameObject.AddComponent<ScaleTweener>() });

            // Worlds: the arrows run the curtain to the next or previous world.
            var arrows = Obj("WorldArrows", ui);
            var next = Button("NextWorldArrow", arrows.transform, curtain, "RunLeftAnimation");
            next.gameObject.AddComponent<OnTutorialDisableButton>().Set("button", next);
            var prev = Button("PrevWorldArrow", arrows.transform, curtain, "RunRightAnimation");
            prev.gameObject.AddComponent<OnTutorialDisableButton>().Set("button", prev);
            // Saved for BuildFeed, which hides the arrows while feeding.
            worldArrows = arrows;
            // A run hides what has no place in a room: the world arrows and the whole menu (its windows,
            // shop, feeding and sides).
            miniGame.Set("gardenOnlyObjects", new[] { arrows, go });

            // Sides: shown once side B is open or side A is full.
            var side = Obj("SideMenu", go.transform, false);
            // The side menu starts inactive; the toggler holds it along with the side-B alert
            // image.
            menuToggler.Set("SideMenu", side);
            var swap = Button("SwapSideButton", side.transform, curtain, "RunAnimationSwap");
            var sideAlert = swap.gameObject.AddComponent<AlertEnabler>();
            sideAlert.AlertImage = Badge("SideBAlert", swap.transform, "!");
            swap.Also(sideAlert, "OnTap");
            menuToggler.Set("SideBAlert", sideAlert.AlertImage);
            var sideLabel = Label("SideLabel", side.transform);
            sideLabel.gameObject.AddComponent<DrawCurrentSide>().label = sideLabel;
            // The population label sits directly under the canvas, outside the menu, so a run
            // doesn't hide it with the menu.
            var population = Label("Population", ui);
            population.gameObject.AddComponent<DrawPopulation>().label = population;

            // The order here is log, menu, party. This array is what BuildMenus hands to the
            // canvas manager as "alerts".
            menuAlerts = new[] { logAlert, menuAlert, partyAlert };
            // These statics hand BuildFeed the shop button, whose parent also holds the feed
            // button, and the menu icon group.
            shopButtonObject = shopButton.gameObject;
            menuIconGroup = iconGroup;
        }

        /// <summary>
        /// Filled by BuildMenu and read afterwards by BuildFeed.
        /// </summary>
        static GameObject worldArrows, shopButtonObject, menuIconGroup;
        static AlertEnabler[] menuAlerts;

        // ---- feeding ----

        static FeedGroupUI BuildFeed(Transform ui)
        {
            // Builds FeedRows rows with feed buttons, the seed counter and purchases, a prestige
            // popup, and the feed button placed beside the shop button.
            var go = Popup("Feed", ui);
            var feed = go.AddComponent<FeedGroupUI>();
            feed.feedStatsNode = Obj("FeedRows", go.transform);
            for (int i = 0; i < FeedRows; i++)
            {
                var row = Obj("FeedRow" + i, feed.feedStatsNode.transform).AddComponent<FeedStats>();
                row.Set("chichenImage", Add<Image>("Portrait", row.transform));
                row.Set("nameLabel", Label("Name", row.transform));
                row.Set("levelLabel", Label("Level", row.transform));
                row.Set("weightLabel", Label("Weight", row.transform));
                row.Set("fillLabel", Label("Fill", row.transform));
                row.Set("fillBar", Add<Image>("FillBar", row.transform));
                row.stars = Stars(row.transform);
                // Each row's own button calls Feed on that row's FeedStats.
                Button("Feed" + i, row.transform, row, "Feed");
            }
            var holder = Obj("SeedsHolder", go.transform);
            feed.feedHolderTween = holder.AddComponent<ScaleTweener>();
            feed.seedsCounter = Label("SeedsCounter", holder.transform);
            feed.Set("FeedSprite", Art("UI/Feed/Feed"));
            feed.Set("CrossSprite", Art("UI/Feed/Cross"));
            // Each seed button is made without a call first, so the button itself can be passed as
            // the argument: coins buy "Low", the ad "Medium" and gems "High".
            var coins = Button("SeedsCoins", go.transform, null, null);
            coins.onClick.AddPersistentListener(feed, "TryPurchaseSeedsLow", coins);
            var gem = Button("SeedsGem", go.transform, null, null);
            gem.onClick.AddPersistentListener(feed, "TryPurchaseSeedsHigh", gem);
            feed.adsButton = Button("SeedsAd", go.transform, null, null);
            feed.adsButton.onClick.AddPersistentListener(feed, "TryPurchaseSeedsMedium", feed.adsButton);

            var prestige = Popup("Prestige", go.transform);
            Label("PrestigeQuestion", prestige.transform, "Prestige this chichen?");
            // "Yes" runs ConfirmPrestige and then hides the prestige popup; "No" only hides it.
            Button("PrestigeYes", prestige.transform, feed, "ConfirmPrestige").Also(prestige, "SetActive", false);
            Close("PrestigeNo", prestige.transform, prestige);
            feed.Set("PrestigePopUp", prestige);
            // The feeding hint starts hidden.
            feed.Set("FeedTutorial", Label("FeedTutorial", go.transform, "Tap a row to feed it", false).gameObject);
            feed.Set("menuGroup", menuToggler);

            // The feed button opens the rows; its picture turns into a cross while they are open.
            var feedButton = Button("FeedButton", shopButtonObject.transform.parent, feed, "EnableUI");
            feedButton.gameObject.AddComponent<OnTutorialDisableButton>().Set("button", feedButton);
            feed.Set("feedButtonRenderer", feedButton.GetComponent<Image>());
            Close("FeedClose", go.transform, go);
            // These three objects come from BuildMenu's statics and are handed to the feeding
            // window as its feedInactiveObjects.
            feed.Set("feedInactiveObjects", new[] { worldArrows, shopButtonObject, menuIconGroup });

            // The feeder lives under the canvas, outside the feed window, and is linked to the
            // feed group.
            var feeder = Obj("Feeder", ui).AddComponent<Feeder>();
            feeder.feedGroup = feed;
            OnBack(go);
            return feed;
        }

        // ---- sharing ----

        static void BuildSharing(Transform ui)
        {
            // The reveal card is the picture shared; its buttons stay out of it, a tag goes in.
            socialShare = Obj("SocialShare", ui).AddComponent<SocialShareActions>();
            // revealArea and revealShareButton are static objects that must already exist when
            // this runs.
            socialShare.bfdShareArea = revealArea;
            socialShare.ShareObjects = new[] { Label("ShareTag", revealArea, "#garden", false).gameObject };
            // If the reveal area has no "RevealClose" child, only the share button is listed among
            // the objects to disable.
            var revealClose = revealArea.Find("RevealClose");
            socialShare.DisableShareObjects = revealClose != null
                ? new[] { revealShareButton.gameObject, revealClose.gameObject } : new[] { revealShareButton.gameObject };
            revealShareButton.onClick.AddPersistentListener(socialShare, "ShareBFD");

            // The party photo screen gets an inactive camera, a 14 by 6 capture area, and a
            // message and background that both start hidden.
            var go = Popup("PartyShareUI", ui);
            partyShare = go.AddComponent<PartyShare>();
            var cam = Obj("PartyShareCamera", go.transform, false);
            partyShare.PartyShareCamera = cam.AddComponent<Camera>();
            partyShare.partyShareArea = Area("PartyShareArea", go.transform, 14, 6);
            partyShare.shareMessage = Label("ShareMessage", go.transform, "", false);
            partyShare.ShareBG = Add<Image>("ShareBG", go.transform, false).gameObject;
            // Exit runs DisableShare and then hides the photo screen.
            partyShare.exitButton = Button("PartyShareExit", go.transform, partyShare, "DisableShare").Also(go, "SetActive", false).gameObject;
            partyShare.screenButton = Button("PartyShot", go.transform, partyShare, "TriggerShare").gameObject;
            // Back lets the chichens go, like the exit button.
            OnBack(go, partyShare, "DisableShare");

            // The party window's share button lines the chichens up for the photo.
            Button("PartyShareButton", partyViewer.transform, partyViewer.gameObject, "SetActive", false)
                .Also(go, "SetActive", true).Also(partyShare, "EnableShare");
        }

        static ShareButtonUI BuildShareButton(Transform ui)
        {
            // The share prompt after a new chichen: the button itself, shown for a while.
            var button = Button("ShareButton", ui, socialShare, "NormalShare", null, false);
            Label("ShareText", button.transform, "Share");
            var share = button.gameObject.AddComponent<ShareButtonUI>();
            // The button's own tweener is handed to ShareButtonUI, which the canvas manager
            // receives as shareButton.
            share.Set("tween", button.gameObject.AddComponent<ScaleTweener>());
            return share;
        }
    }
}
