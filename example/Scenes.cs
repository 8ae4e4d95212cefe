/*
 * Each scene is a builder method that makes GameObjects through Make, which records every object
 * by name in Objects so that commands and later builders can find it with Get. Load swaps the
 * engine scene, drops entries whose objects were destroyed, runs the builder, then runs one frame.
 * Builders wire scripts together with Add and Set, which write serialized fields by reflection
 * from name and value pairs. Start must come first: it resets the host and loads the menu before
 * the game.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scenes in code, as the engine would load them from its scene assets: the
/// scripts of src/ on their objects, serialized fields set by reflection, blank placeholder art.
/// </summary>
public static class Scenes
{
    /// <summary>The objects of the loaded scenes by name, inactive ones included.</summary>
    public static readonly Dictionary<string, GameObject> Objects = new Dictionary<string, GameObject>();

    /// <summary>
    /// Load indexes this map directly, so an unknown scene name throws KeyNotFoundException;
    /// Commands checks a name against Names before it calls Load.
    /// </summary>
    static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>
    {
        ["MenuScene"] = BuildMenu,
        ["GameScene"] = BuildGame,
        ["StoreScene"] = BuildStore,
    };

    public static IEnumerable<string> Names => builders.Keys;

    /// <summary>A new app session: the menu, one frame, then the game, as the game starts.</summary>
    public static void Start()
    {
        Host.Reset();
        // Only the menu's builder makes AdsManager and GSD, and the game's builder makes neither,
        // so the menu has to be loaded first.
        Load("MenuScene");
        Load("GameScene");
    }

    /// <summary>Loads a scene and runs its first frame.</summary>
    public static void Load(string name)
    {
        SceneManager.LoadScene(name);
        // A destroyed Unity object tests false, so this removes the entries the scene change
        // destroyed and keeps those that survived; the keys are copied with ToList because
        // removing while enumerating Keys would throw.
        foreach (var key in Objects.Keys.Where(k => !Objects[k]).ToList()) Objects.Remove(key);
        // The builder runs after the pruning, so the names it makes replace any surviving entry of
        // the same name.
        builders[name]();
        Host.RunFrames(1);
    }

    /// <summary>
    /// Null both for a name never made and for a stale entry whose object has since been destroyed,
    /// which the second test catches.
    /// </summary>
    public static GameObject Get(string name) => Objects.TryGetValue(name, out var go) && go ? go : null;

    static GameObject Make(string name, GameObject parent = null, bool active = true, float x = 0f, float y = 0f, float z = 0f)
    {
        var go = new GameObject(name);
        // A null parent leaves the object at the root, and the position below is then a world
        // position.
        go.transform.parent = parent?.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        go.SetActive(active);
        // A later object with the same name replaces the earlier entry. The menu and the game each
        // call Common, so after the game loads, "AdPreloader" finds the game's object.
        Objects[name] = go;
        return go;
    }

    /// <summary>Adds a component and sets its serialized fields, given as name and value pairs.</summary>
    static T Add<T>(GameObject go, params object[] fields) where T : Component, new() => Set(go.AddComponent<T>(), fields);

    /// <summary>
    /// Fields come as alternating name and value, hence the step of 2. For example,
    /// Set(dailyBoxManager, "_loadOpenBoxCanvas", boxCanvas) is one pair.
    /// </summary>
    static T Set<T>(T component, params object[] fields)
    {
        for (int i = 0; i < fields.Length; i += 2)
        {
            // Searching non-public instance fields as well reaches private [SerializeField]
            // fields. A misspelt name makes GetField return null, and the SetValue call then
            // throws.
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .SetValue(component, fields[i + 1]);
        }
        return component;
    }

    static Sprite Art(string name) => new Sprite { name = name };

    /// <summary>
    /// Makes count sprites named name0 to name(count-1); Art("perfect", 11) gives perfect0 to
    /// perfect10.
    /// </summary>
    static Sprite[] Art(string name, int count) => Enumerable.Range(0, count).Select(i => Art(name + i)).ToArray();

    static Image Image(string name, GameObject parent = null, float x = 0f, float y = 0f) => Add<Image>(Make(name, parent, true, x, y));

    /// <summary>
    /// Text objects are always active and are made at the parent's origin.
    /// </summary>
    static Text Text(string name, GameObject parent = null, string text = "") => Add<Text>(Make(name, parent), "text", text);

    /// <summary>
    /// The objects that the menu, the store and the game each make for themselves.
    /// </summary>
    static void Common()
    {
        Add<AdPreloader>(Make("AdPreloader"));
        Add<LoadCards>(Make("LoadCards"));
    }

    static void BuildMenu()
    {
        Add<AdsManager>(Make("AdsManager"));
        // Each count matches the length of its name array: 2 banners and 1 interstitial.
        Add<GlobalStateData>(Make("GSD"), "banners", 2, "banners_str", new[] { "crossad_banner_1", "crossad_banner_2" },
            "inters", 1, "inters_str", new[] { "crossad_interstitial_1" });
        Common();
    }

    static void BuildStore()
    {
        Add<CoinsController>(Make("CoinsController"), "_coinsText", Text("Coins"));
        Common();
    }

    static void BuildGame()
    {
        var ball = Make("Ball");
        Add<Rigidbody2D>(ball);
        Add<Collider2D>(ball);

        var hoop = Make("Hoop");
        var basketController = Add<BasketController>(hoop);
        Add<Collider2D>(Make("Canasta", hoop, true, -0.5f));
        Add<Collider2D>(Make("Agarre", hoop, true, 0.6f, 0.5f));
        var basket = Make("Basket", hoop, true, 0f, -0.3f);
        Add<Animator>(basket);
        Add<Collider2D>(basket);
        var net = Add<NetController>(basket);
        // The hoop's only trigger collider; the "through" command sends the ball into it.
        Add<Collider2D>(Make("HoopTrigger", hoop), "isTrigger", true);
        Add<Collider2D>(Make("Floor", null, true, 0f, -4.5f));

        var playArea = Make("PlayArea");
        // The collider that "tap" clicks. OpenBox and LoadOpenBoxCanvas are handed it as
        // clickCollider as well.
        var clickCollider = Add<Collider2D>(playArea);
        var gameController = Add<GameController>(playArea);
        var scoreManager = Add<ScoreManager>(Make("ScoreManager"));
        var coinsController = Add<CoinsController>(Make("CoinsController"), "_coinsText", Text("Coins"));
        // A goal of 10 opens the daily box once the day's basket count reaches 10.
        var dailyBoxManager = Add<DailyBoxManager>(Make("DailyBoxManager"), "_goal", 10);
        var cameraShake = Add<CameraShake>(Make("Camera", null, true, 0f, 0f, -10f));
        var background = Make("Background");
        var colorRandomizer = Add<ColorRandomizer>(background, "bgImage", Add<SpriteRenderer>(background));
        var spotlight = Make("Spotlight", null, true, 0f, 5f, -5f);
        Add<Light>(spotlight);
        Add<LookAtBall>(spotlight, "Ball", ball);

        // Status counts the enabled lights of Lamp0 to Lamp10, so all 11 start switched off.
        var lamps = Enumerable.Range(0, 11).Select(i => Add<Light>(Make("Lamp" + i))).ToArray();
        foreach (var lamp in lamps) lamp.enabled = false;
        var particles = Enumerable.Range(0, 3).Select(i => Add<ParticleSystem>(Make("Particles" + i))).ToArray();
        var perfectImage = Image("PerfectImage", null, 0f, 2f);
        // A zero scale keeps the image invisible until something scales it up.
        perfectImage.transform.localScale = Vector3.zero;

        var ballController = Add<BallController>(ball, "basketController", basketController, "gameController", gameController,
            "netController", net, "scoreManager", scoreManager, "cameraShake", cameraShake,
            "colorRandomizer", colorRandomizer, "ForceX", 1.5f, "ForceY", 7f, "particles", particles,
            "lights", lamps, "perfectSprites", Art("perfect", 11), "perfectImage", perfectImage);
        // GameController was added before BallController existed, so its references are filled in
        // afterwards. ScoreManager and DailyBoxManager are completed the same way further down.
        Set(gameController, "ball", ballController, "_scoreManager", scoreManager, "timeImage", Image("TimeBar"));

        // Both windows start inactive, and Commands.Button ignores a window that is not active in
        // the hierarchy.
        var rewardedWindow = Make("RewardedWindow", null, false);
        var ratingWindow = Make("RatingWindow", null, false);
        Add<Rate>(ratingWindow);
        Set(scoreManager, "_scoreText", Text("Score", null, "0"), "_bestScoreText", Text("Best"),
            "_dailyBoxManager", dailyBoxManager, "_ratingWindow", ratingWindow, "_rewardedWindow", rewardedWindow,
            "_rewardImage", Image("RewardImage", null, 0f, 3f), "_1coins", Art("coins1"), "_2coins", Art("coins2"),
            "_5coins", Art("coins5"), "_10coins", Art("coins10"), "_coinsController", coinsController,
            "ball", ballController, "gameController", gameController);

        var sounds = Make("SoundsManager");
        Add<AudioSource>(sounds);
        var clips = new[] { "bounce", "tablero", "success", "aplausos1", "successGold", "aplausos2", "whistle", "finalCount" };
        // Every clip name is flattened into a name and value pair, so each field gets the clip of
        // its own name: "bounce" fills the bounce field with a clip named bounce.
        Add<SoundsManager>(sounds, clips.SelectMany(c => new object[] { c, new AudioClip { name = c } }).ToArray());

        var panel = Make("BoxPanel", null, false);
        var boxImage = Image("BoxImage", panel);
        var boxCap = Image("BoxCap", panel, 0f, 1f);
        // Made with Make and Add rather than Image, which always makes an active object.
        var counterImage = Make("CounterImage", panel, false);
        Add<Image>(counterImage);
        var card = Image("Card", panel);
        var sun = Image("Sun", panel);
        card.transform.localScale = sun.transform.localScale = Vector3.zero;
        // The cap and card start and end markers are empty objects whose positions the box
        // animation reads. The panel starts inactive until a box is loaded.
        var openBox = Add<OpenBox>(panel, "boxCap", boxCap, "openText", Text("OpenText", panel, "Tap to open"),
            "counterText", Text("Counter", counterImage), "counterImage", counterImage.GetComponent<Image>(),
            "canvas", panel, "RewardImg", card, "SunImg", sun,
            "boxCapInitialPosition", Make("CapStart", panel, true, 0f, 1f), "boxCapFinalPosition", Make("CapEnd", panel, true, 1.5f, 2.5f),
            "RewardFinalPos", Make("CardEnd", panel, true, 0f, 1.5f), "RewardInitialPos", Make("CardStart", panel),
            "classicSprites", Art("classic", 20), "crazySprites", Art("crazy", 20), "weirdSprites", Art("weird", 10),
            "legendSprites", Art("legend", 16), "luxurySprites", Art("luxury", 3), "ball", ballController,
            "clickCollider", clickCollider);
        // Six box images and six cap images.
        var boxCanvas = Add<LoadOpenBoxCanvas>(Make("BoxCanvas"), "openBoxCanvas", panel, "boxImage", boxImage, "boxCapImage", boxCap,
            "openBoxManager", openBox, "ball", ballController, "clickCollider", clickCollider,
            "boxesImages", Art("box", 6), "boxesCaps", Art("cap", 6));
        Set(dailyBoxManager, "_loadOpenBoxCanvas", boxCanvas);

        // The fade image starts active, so Status lists FadeImage among the windows shown right
        // after loading.
        var fade = Make("FadeImage");
        Add<Image>(fade);
        Add<FadeImage>(fade);
        Text("LoadText", fade);
        Common();
    }
}
