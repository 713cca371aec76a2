// The game scene's prefabs as the Unity project holds them: the chichen with its animator
// controller, the flying coin/gem/eggnergy sprites, the coin drop, the pop particle, the world
// settings (RoomSets/Setting_<world>) and the mini-game rooms (Rooms/Room_<n>).
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>Prefabs the scene's serialized fields point at.</summary>
        static CurvedAnimation currencyFlyPrefab, eggnergyFlyPrefab;
        static PoolObject coinDropPrefab;
        static GameObject popParticlePrefab;

        const int RoomCount = 3;

        static void BuildPrefabs()
        {
            Resources.Register("Prefabs/Chichen", Engine.BuildAsset(BuildChichen));
            currencyFlyPrefab = Engine.BuildAsset(() => BuildFlyer("CurrencyFlyer", false)).GetComponent<CurvedAnimation>();
            eggnergyFlyPrefab = Engine.BuildAsset(() => BuildFlyer("EggnergyFlyer", true)).GetComponent<CurvedAnimation>();
            coinDropPrefab = Engine.BuildAsset(BuildCoinDrop).GetComponent<PoolObject>();
            popParticlePrefab = Engine.BuildAsset(() =>
            {
                var go = Obj("PopParticle", null, false);
                go.AddComponent<ParticleSystem>();
                return go;
            });
            foreach (eWorlds world in System.Enum.GetValues(typeof(eWorlds)))
            {
                var w = world;
                Resources.Register("RoomSets/Setting_" + w, Engine.BuildAsset(() => BuildSetting(w)));
            }
            for (int i = 0; i < RoomCount; i++)
            {
                int n = i;
                Resources.Register("Rooms/Room_" + n, Engine.BuildAsset(() => BuildRoom(n)));
            }
        }

        // ---- The chichen ----

        /// <summary>
        /// The controller's states drive only the frame index (UpdateChichenSpriter) and the end of the
        /// one-shot actions (ActionEnded): the sprite itself follows the controller's current action.
        /// Eat, Idle and Sleep end back in Stand (their actions chain on to Walk); Pop runs on into Run,
        /// which loops until ChichenActionRun resets the animator.
        /// </summary>
        static AnimatorController chichenController;

        static AnimatorController ChichenAnimatorController()
        {
            if (chichenController != null) return chichenController;
            var c = new AnimatorController();
            c.State("Stand", 1.0f, loop: true);
            Frames(c, 2);
            c.State("Walk", 0.5f, loop: true);
            Frames(c, 2);
            c.State("Eat", 2.4f, next: "Stand");
            Frames(c, 6);
            c.Event(1f, "ActionEnded", eChichenAction.Eat);
            c.State("Idle", 2.0f, next: "Stand");
            Frames(c, 4);
            c.Event(1f, "ActionEnded", eChichenAction.Idle);
            c.State("Sleep", 4.0f, next: "Stand");
            Frames(c, 8);
            c.Event(1f, "ActionEnded", eChichenAction.Sleep);
            c.State("Pop", 0.4f, next: "Run");
            c.Event(0f, "CallParticle");
            Frames(c, 2);
            c.Event(1f, "ActionEnded", eChichenAction.Pop);
            c.State("Run", 0.3f, loop: true);
            Frames(c, 2);
            c.State("Dead", 1.0f);
            Frames(c, 1);
            // Reset first: an action sets Reset and then its own trigger in the same frame, so the
            // animator leaves the old state before it enters the new one.
            c.Transition(AnimatorController.Any, "Stand", trigger: "Reset");
            c.Transition(AnimatorController.Any, "Dead", boolName: "Dead");
            foreach (var s in new[] { "Walk", "Eat", "Idle", "Sleep", "Pop" })
                c.Transition(AnimatorController.Any, s, trigger: s);
            return chichenController = c;
        }

        /// <summary>count frame events spread over the clip: UpdateChichenSpriter(0), (1), ...</summary>
        static void Frames(AnimatorController c, int count)
        {
            for (int i = 0; i < count; i++) c.Event((float)i / count, "UpdateChichenSpriter", i);
        }

        /// <summary>Inactive, as the pool hands it out: InjectSpriterData switches it on.</summary>
        static GameObject BuildChichen()
        {
            var go = Obj("Chichen", null, false);
            var body = go.AddComponent<SpriteRenderer>();
            body.sprite = Art("Chichens/Forest_0_Idle_0");

            // Child 0: the hat (PartyShare resets GetChild(0).localScale).
            var hatGo = Obj("Hat", go.transform, 0.1f, 0.5f);
            var hatRenderer = hatGo.AddComponent<SpriteRenderer>();
            hatRenderer.enabled = false;

            var spriter = go.AddComponent<ChichenSpriter>();
            spriter.Set("mRenderer", body);
            var agent = go.AddComponent<ChichenAgent>();
            agent.chichenRenderer = body;
            agent.walkCurve = AnimationCurve.Constant(0, 1, 1);
            var stats = go.AddComponent<ChichenStats>();
            var animator = go.AddComponent<Animator>();
            animator.controller = ChichenAnimatorController();

            var controller = go.AddComponent<ChichenController>();
            controller.spriter = spriter;
            controller.agent = agent;
            controller.stats = stats;

            go.AddComponent<ChichenActionWalk>();
            go.AddComponent<ChichenActionRun>();
            Universal(go, eChichenAction.Eat, "Eat", eChichenAction.Walk);
            Universal(go, eChichenAction.Idle, "Idle", eChichenAction.Walk);
            Universal(go, eChichenAction.Sleep, "Sleep", eChichenAction.Walk);
            Universal(go, eChichenAction.Pop, "Pop", eChichenAction.Run);
            go.AddComponent<ForcedChichenAction_WalkHome>();
            go.AddComponent<ForcedChichenAction_WalkShare>();
            go.AddComponent<ChichenPoolReturner>();
            go.AddComponent<GameParticlePlayer>().ParticleType = eGameParticle.Pop;
            go.AddComponent<DynamicSorting>();

            var cloth = hatGo.AddComponent<ChichenClothComponent>();
            cloth.Set("mRenderer", hatRenderer).Set("agent", agent).Set("spriter", spriter).Set("controller", controller);

            Collider(go, ChichenLayer, 0.6f);
            return go;
        }

        static void Universal(GameObject go, eChichenAction action, string trigger, eChichenAction atFinish)
        {
            var a = go.AddComponent<ChichenUniversalAction>();
            a.actionToShow = action;
            a.triggerString = trigger;
            a.actionAtFinish = atFinish;
        }

        // ---- Flying sprites (ParticleManager) ----

        /// <summary>A UI sprite with one trail per rarity; the eggnergy orb also carries its emitter.</summary>
        static GameObject BuildFlyer(string name, bool eggnergy)
        {
            var go = Obj(name);
            go.AddComponent<RectTransform>();
            var anim = go.AddComponent<CurvedAnimation>();
            anim.mRenderer = go.AddComponent<Image>();
            anim.mRenderer.sprite = Art(eggnergy ? "UI/Particles/Eggnergy" : "UI/Particles/Coin");
            anim.particles = new GameObject[4];
            string[] rarity = { "Common", "Uncommon", "Rare", "Epic" };
            for (int i = 0; i < 4; i++) anim.particles[i] = Obj("Trail" + rarity[i], go.transform, i == 0);
            if (eggnergy) Obj("Emitter", go.transform).AddComponent<ParticleEmitter>();
            return go;
        }

        // ---- The coin drop (DropsManager's pool) ----

        /// <summary>Tapped through its Tapper: the coin flies to the counter and the drop goes back to its pool.</summary>
        static GameObject BuildCoinDrop()
        {
            var go = Obj("CoinDrop", null, false);
            go.AddComponent<SpriteRenderer>().sprite = Art("Drops/Coin");
            var pool = go.AddComponent<PoolObject>();
            var gold = go.AddComponent<Gold>();
            gold.Tapped = new UnityEvent();
            gold.Tapped.AddPersistentListener(pool, "ReturnObject");
            Collider(go, InteractableLayer, 0.35f);
            go.AddComponent<Tapper>().onTap.AddPersistentListener(gold, "OnTap");
            return go;
        }

        // ---- World settings ----

        /// <summary>The scenery of a world, one panel per side.</summary>
        static GameObject BuildSetting(eWorlds world)
        {
            var go = Obj("Setting_" + world);
            go.AddComponent<SpriteRenderer>().sprite = Art("RoomSets/" + world + "_Background");
            var setting = go.AddComponent<Setting>();
            setting.SideA = Obj("SideA", go.transform);
            setting.SideA.AddComponent<SpriteRenderer>().sprite = Art("RoomSets/" + world + "_SideA");
            setting.SideB = Obj("SideB", go.transform, false);
            setting.SideB.AddComponent<SpriteRenderer>().sprite = Art("RoomSets/" + world + "_SideB");
            return go;
        }

        // ---- Mini-game rooms ----

        /// <summary>
        /// A room: floor, decal, terrain with its collider, walk targets and spawners, breakables, the
        /// Normal initializer and two doors (one to the next room, one back to the world).
        /// </summary>
        static GameObject BuildRoom(int n)
        {
            var go = Obj("Room_" + n);
            var room = go.AddComponent<RoomData>();
            room.FloorRenderer = Obj("Floor", go.transform).AddComponent<SpriteRenderer>();
            room.DecalMaterial = new Material { name = "RoomDecal_" + n };

            room.targetsParent = Obj("Targets", go.transform, 0, -1.5f).transform;
            float[] xs = { -3, -1.5f, 1.5f, 3 };
            foreach (var x in xs) Obj("Target", room.targetsParent, x, (n - 1) * 0.3f);
            room.chichenSpawnersParent = Obj("Spawners", go.transform, 0, -1).transform;
            Obj("Spawner", room.chichenSpawnersParent, -1, 0);
            Obj("Spawner", room.chichenSpawnersParent, 1, 0);

            room.Breakables = Obj("Breakables", go.transform, false);

            var terrainGo = Obj("Terrain", go.transform);
            room.terrain = terrainGo.AddComponent<Ferr2DT_PathTerrain>();
            terrainGo.AddComponent<PolygonCollider2D>();
            room.hasCollider = true;

            var init = Obj("Init_Normal", go.transform, false).AddComponent<RoomInitBase>();
            room.initializers = new RoomInitBase[] { init };

            room.doorsNode = Obj("Doors", go.transform).transform;
            Door(room.doorsNode, "DoorNext", -5, 2, eDoorType.DoorsOfCompletion);
            Door(room.doorsNode, "DoorHome", 5, 2, eDoorType.DoorsOfWorld);
            return go;
        }

        /// <summary>A door on the door layer; its sign shows while it answers taps.</summary>
        static void Door(Transform parent, string name, float x, float y, eDoorType type)
        {
            var go = Obj(name, parent, x, y);
            go.AddComponent<SpriteRenderer>().sprite = Art("Rooms/" + name);
            var door = go.AddComponent<GameDoor>();
            door.type = type;
            var sign = Obj("OpenSign", go.transform, false);
            sign.AddComponent<TextMeshProUGUI>().text = "open: tap " + x + " " + y;
            door.Set("openSign", sign);
            Collider(go, DoorLayer, 0.8f);
        }
    }
}
