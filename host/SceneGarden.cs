// The game scene's core as the Unity scene holds it, built from the game's own components: camera,
// garden, egg slots, eggnergy bar and its windows, hatcher, reveal, tutorial, particles, drops,
// input, pickups, mini-game rooms and the debug tools.
//
// Shared with BuildMenus (SceneMenus.cs), which runs after BuildGarden:
//   Canvas         UI root (a RectTransform at the origin, in world units: UI and world positions match,
//                  as the flying sprites of ParticleManager expect).
//   World          world-space root: the garden, the room node, pickups, drops and particles.
//   Hud            the always-on strip (counters, eggnergy bar, egg slots); menus may add buttons here.
//   canvasManager  CanvasManager (on Canvas). BuildGarden fills eggnergyWindow, eggSlotPurchaser,
//                  NewEggSlotPurchaser(+Tutorial), NewEggFilledOpener, bfd, EggnergyTarget,
//                  TutorialEggWindow and MiniGameTutorial. BuildMenus fills chichenLog, ChichenChanger,
//                  shareButton, RateUsWindow, Shop, gardenPurchaser, KiipRewardWindow and alerts (by
//                  eMenuAlerts: the AlertEnablers on its Log, Menu and Party buttons).
//   particleManager, screenTaker, miniGame (StartRun: the menu's RunButton and "MiniGameTutorialPlay";
//                  gardenOnlyObjects: the menu and the world arrows),
//                  revealShareButton (the reveal's share button: wire its onClick, e.g. to
//                  SocialShareActions.ShareBFD), revealArea (the reveal card, for bfdShareArea) and
//                  debugTools (the debug panel: BuildMenus adds the reminder buttons).
//
// Start order: Awake/OnEnable/Start run in creation order, so the managers whose instance is set in
// Start (EggsManager, ParticleManager, DropsManager) come before the Garden component, which is added
// last: Garden.Start loads the tutorial or the saved garden.
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Host.Build;
using Object = UnityEngine.Object;

namespace Host
{
    public static partial class Scenes
    {
        internal static Transform Canvas;
        internal static Transform World;
        internal static Transform Hud;
        internal static CanvasManager canvasManager;
        internal static ParticleManager particleManager;
        internal static ScreenTaker screenTaker;
        internal static MiniGameManager miniGame;
        internal static Button revealShareButton;
        internal static RectTransform revealArea;
        internal static Transform debugTools;

        static void BuildGarden()
        {
            var camera = Obj("Main Camera");
            // At z -10 the camera sits in front of the world, which lies at z 0.
            camera.transform.localPosition = new Vector3(0, 0, -10);
            // The tag lets Camera.main find it, which the `tap` command relies on.
            camera.tag = "MainCamera";
            // orthographicSize is half the view height, so 5 gives the canvas's 10-unit height.
            camera.AddComponent<Camera>().orthographicSize = 5;
            var zoom = camera.AddComponent<GameZoomTweener>();
            Obj("EventSystem").AddComponent<EventSystem>();

            // ---- World space ----
            var world = Obj("World");
            World = world.transform;
            var gardenGo = Obj("Garden", World);
            // Seven targets, as (x, y) pairs relative to Targets, which sits 1.5 below the garden.
            // The first, (-4, -1), lands at (-4, -2.5) in garden space.
            var target = Points("Targets", gardenGo.transform, 0, -1.5f,
                new[] { -4f, -1f, -2f, -2.5f, 0f, -3f, 2f, -2.5f, 4f, -1f, -3f, 0.3f, 3f, 0.3f });
            // Two spawn points, at (-2, -1.5) and (2, -1.5) in garden space.
            var spawner = Points("Spawners", gardenGo.transform, 0, -1.5f, new[] { -2f, 0f, 2f, 0f });
            var homes = Obj("HomeTargets", gardenGo.transform, 0, -2.5f).transform;
            var shares = Obj("ShareTargets", gardenGo.transform, 0, -1.5f).transform;
            // 15 homes and 15 share spots in two rows: i 0..7 fill the first row, and 8..14 wrap
            // into a second row of seven.
            for (int i = 0; i < 15; i++)
            {
                // Homes run from x -6 to 5.9 in steps of 1.7. The second row is 1.2 higher.
                Obj("Home" + i, homes, -6 + (i % 8) * 1.7f, i < 8 ? 0 : 1.2f);
                // Share spots run from x -5.6 to 5.6 in steps of 1.6. The second row is 1.3 lower.
                Obj("Share" + i, shares, -5.6f + (i % 8) * 1.6f, i < 8 ? 0 : -1.3f);
            }
            var settingNode = Obj("SettingNode", gardenGo.transform).transform;
            var roomNode = Obj("RoomNode", World).transform;
            BuildPickups();

            var tapMarks = Obj("TapMarks", World).AddComponent<TapSpriter>();
            // The hit mark starts hidden. TapSpriter gets it through its hitMark field.
            var hit = Obj("HitMark", tapMarks.transform, false);
            hit.AddComponent<SpriteRenderer>().sprite = Art("UI/TapHit");
            tapMarks.Set("hitMark", hit);

            var gameParticles = Obj("GameParticles", World).AddComponent<GameParticleManager>();
            gameParticles.particlePrefabs = new[] { popParticlePrefab };
            var emitters = Obj("Emitters", World).AddComponent<GameEmmiterController>();
            emitters.emitters = new ParticleSystem[] { Obj("GoldTapEmitter", emitters.transform).AddComponent<ParticleSystem>() };

            var dropsGo = Obj("Drops", World);
            var coinPool = dropsGo.AddComponent<GenericPool>();
            coinPool._ObjectPrefab = coinDropPrefab;
            dropsGo.AddComponent<DropsManager>().coinPools = coinPool;

            // ---- UI ----
            var canvasGo = Obj("Canvas");
            // 17.78 by 10 is a 16:9 area in world units, matching the camera's 10-unit view
            // height.
            canvasGo.AddComponent<RectTransform>().sizeDelta = new Vector2(17.78f, 10);
            Canvas = canvasGo.transform;
            Hud = Obj("Hud", Canvas).transform;

            var eggnergyTarget = BuildStats(Hud);
            var counters = BuildCurrency(Hud);
            var feedTarget = Obj("FeedTarget", Hud, 6, 3.6f).transform;
            var chestTarget = Obj("ChestTarget", Hud, 0, 4.5f).transform;
            // The hatcher is built before the egg slots, since each slot holds it.
            var hatcher = BuildHatcher(Canvas);
            BuildEggSlots(Hud, hatcher);

            var eggnergyWindow = BuildEggnergyFull(Canvas);
            var eggReady = BuildEggReady(Canvas);
            // The three no-free-slot windows differ only by their flags. EggsFull gets no buy
            // button, and only the tutorial one hands out gems.
            var slotsFull = BuildSlotsFull(Canvas, "SlotsFull", "All your egg slots are full.", true, false);
            var slotsTutorial = BuildSlotsFull(Canvas, "SlotsFullTutorial", "Your slot is full! Take some gems and buy a new slot.", true, true);
            var eggsFull = BuildSlotsFull(Canvas, "EggsFull", "Every slot is busy.", false, false);
            var slotPurchaser = BuildSlotPurchaser(Canvas);
            var reveal = BuildReveal(Canvas);
            var tutorial = BuildTutorial(Canvas);
            var miniGameTutorial = Popup("MiniGameTutorial", Canvas);
            Label("MiniGameTutorialText", miniGameTutorial.transform, "Chichens run wild in the rooms beyond the garden: 40 coins to start with!");

            // ---- Managers ----
            var managers = Obj("Managers");
            Obj("Sound", managers.transform).AddComponent<SoundManager>();
            Obj("Ads", managers.transform).AddComponent<AdsManager>();
            Obj("WorldSelector", managers.transform).AddComponent<WorldSelector>();
            Obj("Clothing", managers.transform).AddComponent<ClothingManager>();
            var counter = Obj("GameCounter", managers.transform).AddComponent<GameCounter>();
            // One slot per eGameCount name, each created here so none is left unset. Adding a
            // count grows the array.
            counter.counts = new CountSlot[System.Enum.GetNames(typeof(eGameCount)).Length];
            for (int i = 0; i < counter.counts.Length; i++) counter.counts[i] = new CountSlot();
            Obj("FacebookTracking", managers.transform).AddComponent<FacebookTracking>();
            screenTaker = Obj("ScreenTaker", managers.transform).AddComponent<ScreenTaker>();

            miniGame = Obj("MiniGame", managers.transform).AddComponent<MiniGameManager>();
            miniGame.Set("roomNode", roomNode);
            // Play starts the run and hides the tutorial in the same click.
            var play = Button("MiniGameTutorialPlay", miniGameTutorial.transform, miniGame, "StartRun");
            play.onClick.AddPersistentListener(miniGameTutorial, "SetActive", false);
            Close("MiniGameTutorialClose", miniGameTutorial.transform, miniGameTutorial);
            OnBack(miniGameTutorial);

            var input = Obj("PlayerInput", managers.transform).AddComponent<PlayerGameInput>();
            // Each mask holds only its own layer's bit, so chichens, interactables and doors are
            // hit separately.
            input.Set("chichenLayer", (LayerMask)(1 << ChichenLayer))
                .Set("interactableMask", (LayerMask)(1 << InteractableLayer))
                .Set("doorMask", (LayerMask)(1 << DoorLayer))
                .Set("zoomTwener", zoom);

            // Particles fly over the UI to the counters, the bar and the seed counter.
            var particles = Obj("Particles", Canvas);
            particles.AddComponent<RectTransform>();
            particleManager = particles.AddComponent<ParticleManager>();
            particleManager.prefab = currencyFlyPrefab;
            particleManager.eggnergyPrefab = eggnergyFlyPrefab;
            particleManager.CanvasRect = (RectTransform)Canvas;
            // Indexed by eParticleTarget values, so the array must reach the largest of them. The
            // five targets here fill it.
            var targets = new Transform[5];
            targets[(int)ParticleManager.eParticleTarget.coins] = counters.coins;
            targets[(int)ParticleManager.eParticleTarget.gems] = counters.gems;
            targets[(int)ParticleManager.eParticleTarget.feed] = feedTarget;
            targets[(int)ParticleManager.eParticleTarget.chest] = chestTarget;
            targets[(int)ParticleManager.eParticleTarget.eggnergy] = eggnergyTarget;
            particleManager.ParticleTargets = targets;
            // The sprites go in coin, gem, seed order.
            particleManager.ParticleSprites = new[] { Art("UI/Particles/Coin"), Art("UI/Particles/Gem"), Art("UI/Particles/Seed") };

            BuildDebugTools(Canvas);

            // ---- CanvasManager: the windows it opens ----
            canvasManager = canvasGo.AddComponent<CanvasManager>();
            canvasManager.Set("eggnergyWindow", eggnergyWindow)
                .Set("eggSlotPurchaser", slotPurchaser)
                .Set("NewEggSlotPurchaser", slotsFull)
                .Set("NewEggSlotPurchaserTutorial", slotsTutorial)
                .Set("NewEggFilledOpener", eggsFull)
                .Set("bfd", reveal)
                .Set("EggnergyTarget", eggnergyTarget)
                .Set("TutorialEggWindow", eggReady)
                .Set("MiniGameTutorial", miniGameTutorial);

            // The tutorial and the garden last: Garden.Start needs every instance above.
            var tutorialManager = Obj("Tutorial", managers.transform).AddComponent<TutorialManager>();
            tutorialManager.Set("tutorialEgg", tutorial.egg).Set("tapItHint", tutorial.tapIt)
                .Set("halfDiscountHint", tutorial.halfDiscount).Set("logFullHint", tutorial.logFull)
                .Set("newWorldHint", tutorial.newWorld);
            // The tutorial egg was built with no listener. It is wired here because the
            // TutorialManager exists only now.
            tutorial.egg.GetComponent<Button>().onClick.AddPersistentListener(tutorialManager, "EggBreakContinueTutorial");

            // Its fields are set right after AddComponent, before Garden.Start can run, so Start
            // finds its targets when it loads the tutorial or the saved garden.
            var garden = gardenGo.AddComponent<Garden>();
            garden.target = target;
            garden.spawner = spawner;
            garden.homeTargetsNode = homes;
            garden.shareTargetNode = shares;
            garden.SettingNode = settingNode;
        }

        /// <summary>A parent with child points at the given (x, y) pairs, relative to it.</summary>
        static Transform Points(string name, Transform parent, float x, float y, float[] xy)
        {
            var node = Obj(name, parent, x, y).transform;
            // Values are read two at a time, so an odd last value is ignored. Children are named
            // by pair index, Targets_0 to Targets_6.
            for (int i = 0; i + 1 < xy.Length; i += 2) Obj(name + "_" + (i / 2), node, xy[i], xy[i + 1]);
            return node;
        }

        /// <summary>A window or pop-up: hidden until opened, listed by `show` while open.</summary>
        static GameObject Popup(string name, Transform parent, bool active = false)
        {
            var go = Obj(name, parent, active);
            go.AddComponent<RectTransform>();
            // Being in Panels is what makes `show` list the window under "open" while it is
            // active.
            Panels.Add(go);
            return go;
        }

        /// <summary>The back button closes this window (after target.method, when given).</summary>
        static void OnBack(GameObject window, Object target = null, string method = null, object argument = null, bool hide = true)
        {
            // With hide false the window stays up after back, and closing is left to
            // target.method.
            var back = window.AddComponent<AndroidBackButtonHideElement>();
            if (target != null) back.backEvents.AddPersistentListener(target, method, argument);
            back.hideOnBack = hide;
        }

        // ---- World pickups ----

        /// <summary>Objects tapped in the world through their Tapper: a 5-minute egg, the flying
        /// chest and a gem.</summary>
        static void BuildPickups()
        {
            var pickups = Obj("Pickups", World);

            var egg = Pickup("GameEgg", pickups.transform, 4.5f, -3f, "Pickups/Egg");
            // The tap goes to a GameEgg added to the same object.
            egg.onTap.AddPersistentListener(egg.gameObject.AddComponent<GameEgg>(), "OnTap");

            var chest = Pickup("AdFlyChest", pickups.transform, -6.5f, 3.2f, "Pickups/Chest");
            var adFly = chest.gameObject.AddComponent<AdFly>();
            adFly.lRenderer = chest.GetComponent<SpriteRenderer>();
            chest.onTap.AddPersistentListener(adFly, "OnTap");

            var gem = Pickup("GemPickup", pickups.transform, 6.5f, 2.8f, "Pickups/Gem");
            var add = gem.gameObject.AddComponent<AddCurrency>();
            // One gem per tap.
            add.Set("type", eCurrencyType.gem).Set("quanitity", 1);
            gem.onTap.AddPersistentListener(add, "OnTap");
            // A pickup is taken once.
            gem.onTap.AddPersistentListener(gem.gameObject, "SetActive", false);
        }

        static Tapper Pickup(string name, Transform parent, float x, float y, string art)
        {
            var go = Obj(name, parent, x, y);
            go.AddComponent<SpriteRenderer>().sprite = Art(art);
            // A collider on InteractableLayer, which the input's interactableMask hits and `show`
            // lists as tappable.
            Collider(go, InteractableLayer, 0.5f);
            // A label so `show` tells where to tap.
            Label(name + "Spot", go.transform, name + " at " + x + " " + y);
            return go.AddComponent<Tapper>();
        }

        // ---- Eggnergy bar and counters ----

        /// <summary>The eggnergy bar and the mini-game stats; returns the point the eggnergy orbs fly to.</summary>
        static Transform BuildStats(Transform hud)
        {
            var go = Obj("Stats", hud, -6, 4.2f);
            var pairs = new UIStatPair[3];
            string[] names = { "Weapon", "Eggnergy", "Strength" };
            for (int i = 0; i < 3; i++)
            {
                // Only Weapon's outline and background start hidden. The other two stats start
                // shown.
                var outline = Obj(names[i] + "Outline", go.transform, i != 0);
                var background = Add<Image>(names[i] + "Background", go.transform, i != 0);
                pairs[i] = new UIStatPair
                {
                    Outline = outline,
                    BackgroundRenderer = background,
                    normalSprite = Art("UI/Stats/" + names[i]),
                    goldSprite = Art("UI/Stats/" + names[i] + "Gold"),
                    tween = background.gameObject.AddComponent<ScaleTweener>(),
                    outlineTween = outline.AddComponent<ScaleTweener>(),
                    colorTween = background.gameObject.AddComponent<ColorTwener>(),
                };
            }
            var bar = Add<Slider>("EggnergyBar", go.transform);
            var eggnergyLabel = Label("EggnergyLabel", go.transform, "0");
            var strength = Label("StrengthLabel", go.transform);
            var floor = Label("FloorLabel", go.transform);
            var weapon = Add<Image>("WeaponImage", go.transform);
            // The orbs' end point, 1.5 to the right of the stats group.
            var target = Obj("EggnergyTarget", go.transform, 1.5f, 0).transform;

            go.AddComponent<UIStatsGroup>().Set("statPairs", pairs).Set("WeaponImage", weapon).Set("floorLabel", floor)
                .Set("StaminaFill", bar).Set("staminaLabel", eggnergyLabel).Set("strLabel", strength);
            return target;
        }

        class Counters { public Transform coins, gems; }

        static Counters BuildCurrency(Transform hud)
        {
            var go = Obj("Currency", hud, 6.5f, 4.5f);
            var coins = Label("CoinsLabel", go.transform, "0");
            var gems = Label("GemsLabel", go.transform, "0");
            // Gems sit 1.5 to the right of coins.
            gems.transform.localPosition = new Vector3(1.5f, 0, 0);
            var coinTween = coins.gameObject.AddComponent<ScaleTweener>();
            var gemTween = gems.gameObject.AddComponent<ScaleTweener>();
            var group = go.AddComponent<UICurrencyGroup>();
            group.Set("goldLabel", coins).Set("gemLabel", gems).Set("goldTween", coinTween).Set("gemTween", gemTween);
            return new Counters { coins = coins.transform, gems = gems.transform };
        }

        // ---- Egg slots and the hatcher ----

        static Hatcher BuildHatcher(Transform ui)
        {
            var go = Popup("Hatcher", ui);
            go.transform.localPosition = new Vector3(0, -2.5f, 0);
            var label = Label("HatcherText", go.transform, "Hatch it now?");
            var price = Label("HatcherPrice", go.transform);
            var tween = go.AddComponent<ScaleTweener>();
            var hatcher = go.AddComponent<Hatcher>();
            var yes = Button("HatchNowButton", go.transform, hatcher, "TryOpenEgg");
            var exit = Button("HatcherExit", go.transform, hatcher, "DisableHatcher");
            hatcher.Set("label", label).Set("hatcherPrice", price).Set("tween", tween).Set("button", yes).Set("exitButton", exit);
            OnBack(go);
            return hatcher;
        }

        static AnimatorController eggSlotController;

        /// <summary>Five slots, ID 0..4 in hierarchy order; slot 0 is always open, the other four are bought.</summary>
        static EggsManager BuildEggSlots(Transform hud, Hatcher hatcher)
        {
            // Built once and shared by every slot's animator, and reused when the scene is built
            // again. Waiting and Ready switch on the isReady bool.
            if (eggSlotController == null)
            {
                eggSlotController = new AnimatorController()
                    .State("Waiting", 1f, loop: true)
                    .State("Ready", 0.6f, loop: true)
                    .Transition("Waiting", "Ready", boolName: "isReady")
                    .Transition("Ready", "Waiting", boolName: "isReady", boolValue: false);
            }
            var go = Obj("Eggs", hud);
            var node = Obj("EggSlots", go.transform, 0, -4.2f).transform;
            for (int i = 0; i < 5; i++)
            {
                var slot = Button("EggSlot" + i, node, null, null);
                // x = -4 + 2i puts the five slots at -4, -2, 0, 2 and 4, centred on the node.
                slot.transform.localPosition = new Vector3(-4 + 2 * i, 0, 0);
                var bg = Add<Image>("EggBg", slot.transform).gameObject;
                var eggImage = Add<Image>("EggImage", slot.transform, false);
                var locked = Add<Image>("Locked", slot.transform, false);
                locked.sprite = Art("UI/Eggs/Lock");
                var bar = Obj("TimerBar", slot.transform, false);
                var timer = Label("Timer", bar.transform).gameObject.AddComponent<GameLabelTimer>();
                var arrow = Obj("Arrow", slot.transform, false);
                var arrowLabel = Label("ArrowLabel", arrow.transform);
                var tween = slot.gameObject.AddComponent<ScaleTweener>();
                var animator = slot.gameObject.AddComponent<Animator>();
                animator.controller = eggSlotController;
                var egg = slot.gameObject.AddComponent<TimedEgg>();
                // The ID is the loop index, so IDs follow hierarchy order.
                egg.ID = i;
                egg.Set("arrowLabel", arrowLabel).Set("timer", timer).Set("TimerBar", bar).Set("EggImage", eggImage)
                    .Set("LockedImage", locked).Set("tween", tween).Set("hatcher", hatcher).Set("mAnimator", animator)
                    .Set("EggBg", bg);
                slot.onClick.AddPersistentListener(egg, "OnTap");
            }
            var manager = go.AddComponent<EggsManager>();
            manager.eggsNode = node;
            // One egg sprite per eWorlds name, loaded as "UI/Eggs/Egg_" plus that name, so every
            // world needs its art.
            manager.worldEggs = new Sprite[System.Enum.GetNames(typeof(eWorlds)).Length];
            for (int w = 0; w < manager.worldEggs.Length; w++) manager.worldEggs[w] = Art("UI/Eggs/Egg_" + (eWorlds)w);
            manager.EggSprite = Art("UI/Eggs/Egg");
            return manager;
        }

        // ---- Eggnergy windows ----

        static UIEggnergyFilled BuildEggnergyFull(Transform ui)
        {
            var go = Popup("EggnergyFull", ui);
            Label("EggnergyFullText", go.transform, "The eggnergy bar is full: take your egg!");
            var image = Add<Image>("EggnergyFullEgg", go.transform);
            image.gameObject.AddComponent<DrawWorldEgg>().Set("eggImage", image);
            var window = go.AddComponent<UIEggnergyFilled>();
            window.Set("eggButton", Button("GetEggButton", go.transform, window, "CallButton"));
            return window;
        }

        /// <summary>The plain egg offer (CanvasManager's TutorialEggWindow).</summary>
        static UIEggnergyEgg BuildEggReady(Transform ui)
        {
            var go = Popup("EggReady", ui);
            Label("EggReadyText", go.transform, "An egg is ready for you.");
            var window = go.AddComponent<UIEggnergyEgg>();
            Button("TakeEggButton", go.transform, window, "CallButton");
            return window;
        }

        /// <summary>Full bar with no free slot: buy a slot, open the egg now for a gem, or forget it
        /// for coins. The tutorial version hands out the gems for the first slot.</summary>
        static UIEggnergySlotPurchaser BuildSlotsFull(Transform ui, string name, string text, bool buy, bool gemGiver)
        {
            var go = Popup(name, ui);
            Label(name + "Text", go.transform, text);
            var window = go.AddComponent<UIEggnergySlotPurchaser>();
            if (gemGiver)
            {
                var giverGo = Obj("GemGiver", go.transform);
                var giver = giverGo.AddComponent<GemGiver>();
                giver.tween = giverGo.AddComponent<ScaleTweener>();
                // Made without a listener. GiveGems receives this button as its argument.
                var button = Button("GetGemsButton", giverGo.transform, null, null);
                button.onClick.AddPersistentListener(giver, "GiveGems", button);
                Button("TutorialBuySlotButton", go.transform, window, "CallPurchaser");
                // The tutorial window stops here, with only the gems and its buy button: no
                // open-now or forget.
                return window;
            }
            // SlotsFull keeps the plain button names, and the other windows put their own name in
            // front ("EggsFullOpenNowButton"). Find returns the first match, so this lets `click`
            // reach each window's own buttons.
            string prefix = name == "SlotsFull" ? "" : name;
            if (buy) Button(prefix + "BuySlotButton", go.transform, window, "CallPurchaser");
            Button(prefix + "OpenNowButton", go.transform, window, "ForceEggOpener");
            Button(prefix + "ForgetEggButton", go.transform, window, "ForgetEgg");
            return window;
        }

        static EggSlotPurchaser BuildSlotPurchaser(Transform ui)
        {
            var go = Popup("SlotPurchaser", ui);
            var price = Label("SlotPrice", go.transform);
            var purchaser = go.AddComponent<EggSlotPurchaser>();
            purchaser.Set("pricelabel", price);
            Button("SlotYes", go.transform, purchaser, "YesAnswer");
            Button("SlotNo", go.transform, purchaser, "NoAnswer");
            // Back answers No before the window hides.
            OnBack(go, purchaser, "NoAnswer");

            var unlockedGo = Popup("SlotUnlocked", ui);
            Label("SlotUnlockedText", unlockedGo.transform, "New egg slot!");
            var unlocked = unlockedGo.AddComponent<BFD_Slot>();
            Button("SlotUnlockedClose", unlockedGo.transform, unlocked, "DisableBFD");
            // hide false, so back runs DisableBFD and leaves the closing to it.
            OnBack(unlockedGo, unlocked, "DisableBFD", null, false);
            purchaser.bfdSlot = unlocked;
            return purchaser;
        }

        // ---- The reveal of a new chichen ----

        static AnimatorController revealController;

        /// <summary>
        /// The card plays its intro, then waits with the exit arrow and share button shown
        /// (BFDSPawnArrow); the arrow sets End, and leaving the waiting state closes the card and runs
        /// its callbacks (BFDCaller).
        /// </summary>
        static BFDChichen_Group BuildReveal(Transform ui)
        {
            if (revealController == null)
            {
                revealController = new AnimatorController()
                    .State("BFD_ChichenClip", 1.0f, next: "BFD_Wait")
                    .State("BFD_Wait", 1.0f, loop: true)
                    .Behaviour(new BFDSPawnArrow())
                    .Behaviour(new BFDCaller())
                    .State("BFD_Outro", 0.3f)
                    .Transition("BFD_Wait", "BFD_Outro", trigger: "End");
            }
            var panel = Popup("Reveal", ui);
            var go = Obj("RevealCard", panel.transform);
            revealArea = go.AddComponent<RectTransform>();
            revealArea.sizeDelta = new Vector2(6, 7);
            var picture = Add<Image>("RevealPicture", go.transform);
            var corner = Add<Image>("RevealCorner", go.transform);
            var badge = Add<Image>("RevealBadge", go.transform);
            var name = Label("RevealName", go.transform);
            var weight = Label("RevealWeight", go.transform);
            var d1 = Label("RevealDescription1", go.transform);
            var d2 = Label("RevealDescription2", go.transform);
            var d3 = Label("RevealDescription3", go.transform);
            var starsNode = Obj("Stars", go.transform);
            var stars = new GameObject[3];
            // Stars start hidden.
            for (int i = 0; i < 3; i++) stars[i] = Add<Image>("Star" + i, starsNode.transform, false).gameObject;

            var animator = go.AddComponent<Animator>();
            animator.controller = revealController;
            var group = go.AddComponent<BFDChichen_Group>();
            group.Set("ChichenImage", picture).Set("worldCorner", corner).Set("nameLabel", name).Set("weightLabel", weight)
                .Set("descriptionLabel", d1).Set("secondDescriptionLabel", d2).Set("thirdDescriptionLabel", d3);
            group.worldBadge = badge;
            group.stars = stars;
            group.BFDAnimator = animator;
            // The exit arrow starts hidden and sets End.
            group.exitArrow = Button("RevealClose", go.transform, animator, "SetTrigger", "End", false).gameObject;
            // Built with no listener, since BuildMenus wires it.
            revealShareButton = Button("RevealShareButton", go.transform, null, null, null, false);
            // Back plays the outro through End, like the exit arrow, instead of hiding the panel
            // at once.
            OnBack(panel, animator, "SetTrigger", "End", false);
            group.shareButton = revealShareButton.gameObject;
            return group;
        }

        // ---- Tutorial and hints ----

        class Tutorial { public GameObject egg, tapIt, halfDiscount, logFull, newWorld; }

        static Tutorial BuildTutorial(Transform ui)
        {
            var t = new Tutorial();
            // The egg itself is the button (wired to the TutorialManager once it exists).
            t.egg = Button("TutorialEgg", ui, null, null, null, false).gameObject;
            Panels.Add(t.egg);
            Label("TutorialEggText", t.egg.transform, "A mysterious egg... tap it!");
            Add<Image>("TutorialEggImage", t.egg.transform).sprite = Art("UI/Eggs/Egg_Forest");
            // Not in Panels, so `show` does not list it as open, though its label text still
            // shows.
            t.tapIt = Obj("TapItHint", ui, false);
            Label("TapItText", t.tapIt.transform, "Tap it!");
            t.halfDiscount = Hint(ui, "HalfDiscountHint", "This side is full: the next world is half price now!");
            t.logFull = Hint(ui, "LogFullHint", "Every chichen of this world is in your log: the next world is free!");
            t.newWorld = Hint(ui, "NewWorldHint", "New worlds wait on the map!");
            return t;
        }

        static GameObject Hint(Transform ui, string name, string text)
        {
            var go = Popup(name, ui);
            Label(name + "Text", go.transform, text);
            Close(name + "Close", go.transform, go);
            OnBack(go);
            return go;
        }

        // ---- Debug tools ----

        static void BuildDebugTools(Transform ui)
        {
            var go = Popup("DebugTools", ui);
            debugTools = go.transform;
            // The debug button sits on the Hud and shows the panel.
            Button("DebugButton", Hud, go, "SetActive", true);
            Close("DebugClose", go.transform, go);
            OnBack(go);
            var hack = Obj("EggnergyHack", go.transform).AddComponent<Debug_EggnergyHack>();
            Button("EggnergyHackButton", go.transform, hack, "OnTap");
            string[] names = { "DebugTarget", "DebugCurrent", "DebugLevel" };
            for (int i = 0; i < 3; i++)
            {
                var label = Label(names[i], go.transform);
                var d = label.gameObject.AddComponent<Debug_EggnergyTarget>();
                d.label = label;
                // type 0, 1 and 2 go with DebugTarget, DebugCurrent and DebugLevel, in that order.
                d.type = i;
            }
            var example = Obj("ScreenTakerExample", go.transform).AddComponent<ScreenTakerExample>();
            // A fresh material. `show` reports its mainTexture size as "debug shot" once a shot
            // has been taken.
            example.exampleMaterial = new Material { name = "ScreenShotExample" };
            var area = Obj("ShotArea", go.transform, 0, 0).AddComponent<RectTransform>();
            area.sizeDelta = new Vector2(4, 3);
            example.rect = area;
            Obj("AdsTest", go.transform).AddComponent<adstest>();
        }
    }
}
