// The game's scenes, built in code as Unity would load them from the build list (scene files and art
// are not written: placeholder objects, plain materials and prefabs).
//   0 menu, 1 play, 2 waypoint demo.
using System.Linq;
using SWS;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Holds the eight car prefabs. It is also the flag that tells Register it has already run.
    /// </summary>
    static Transform[] cars;
    /// <summary>
    /// Prefabs are made once in Register and handed to every Play build, so each load of scene 1
    /// shares the same objects.
    /// </summary>
    static GameObject stone, pumpkin, hitGround, hitCar;
    /// <summary>
    /// Materials are made once when the class is first used, so repeated scene loads hand the same
    /// material instances to the menu and the character.
    /// </summary>
    static readonly Material skyNight = new Material("SkyNight");
    static readonly Material[] skyDefault = { new Material("SkyDesert0"), new Material("SkyDesert1"), new Material("SkyDesert2") };

    /// <summary>Makes the prefabs (before any scene is loaded, so they are assets) and registers the scenes, once.</summary>
    public static void Register()
    {
        // The first call leaves cars non-null. A second call returns here, so no duplicate prefabs
        // are made and no scene builder is registered twice.
        if (cars != null)
            return;
        // Range passes indexes 0 to 7 to Car, so the prefabs are named Car0 through Car7.
        cars = Enumerable.Range(0, 8).Select(Car).ToArray();
        stone = Ball("Stone");
        pumpkin = Ball("Pumpkin");
        hitGround = Add<ParticleSystem>("HitGround").gameObject;
        hitCar = Add<ParticleSystem>("HitCar").gameObject;
        // Desert0, Desert1 and Desert2 are stored in Engine.Assets by name.
        // Resources.Load("Desert1", typeof(GameObject)) then returns that object, because the
        // requested type matches.
        for (int i = 0; i < 3; i++)
            Engine.Assets["Desert" + i] = Make("Desert" + i);
        // The number is the build index that Engine.Load and the load command take; scene 0 runs
        // Menu.
        Engine.Register(0, Menu);
        Engine.Register(1, Play);
        Engine.Register(2, Waypoints);
    }

    static void Menu()
    {
        Camera cam = MainCamera();
        // One Sounds object with a single Click child is shared by the menu, the settings dialog
        // and both shops.
        GameObject sounds = Sounds("Click");
        Make("Ads").AddComponent<AdScript>();
        var menu = Make("Menu").AddComponent<MainMenuScriptNew>();
        menu.cam = cam;
        menu.sounds = sounds;
        menu.mainMenu = Make("MainMenu");
        menu.settingPanel = Make("SettingPanel");
        menu.settingPanel.AddComponent<Animator>();
        var setting = menu.settingPanel.AddComponent<SettingDialog>();
        setting.soundON = Make("SoundON", menu.settingPanel);
        setting.soundOFF = Make("SoundOFF", menu.settingPanel);
        setting.sounds = sounds;
        menu.rateUsDialog = Add<Animator>("RateUsDialog").gameObject;
        menu.exitDialog = Add<Animator>("ExitDialog").gameObject;

        // The shop panels start hidden, so their children are not active in the hierarchy either,
        // and a plain show leaves them out until a panel is activated.
        var axes = Add<SelectionAxe>("AxeSelection", active: false);
        Shop(axes, "Axe", cam, sounds);
        axes.arrayAxe = Row("Axe", axes.gameObject);
        axes.axePrices = new[] { 300, 500 };
        axes.axePriceText = Add<Text>("AxePrice", axes.gameObject);

        var envs = Add<SelectionENV>("EnvSelection", active: false);
        Shop(envs, "Env", cam, sounds);
        envs.arrayENV = Row("Env", envs.gameObject);
        envs.envPrices = new[] { 400, 800 };
        envs.envPriceText = Add<Text>("EnvPrice", envs.gameObject);
        envs.skyMat = skyNight;
        envs.skyDfault = skyDefault[0];

        // The road sits at z -30, so its spawn points land at world (-40, 0, -30) and (40, 0,
        // -30).
        var road = Add<instantiateCars>("Road", z: -30);
        road.cars = cars;
        road.carInstantiatePoints = SpawnPoints(road.gameObject);
        Add<rotateScript>("Turntable");
    }

    static void Play()
    {
        MainCamera();
        Make("Ads").AddComponent<AdScript>();
        GameObject sounds = Sounds("Click", "GamePlaySound", "LevelFailSound");
        // Sounds adds children in argument order: Click is 0, GamePlaySound is 1 and
        // LevelFailSound is 2. This starts the gameplay sound as soon as the scene is built.
        sounds.transform.GetChild(1).GetComponent<AudioSource>().Play();

        var launcher = Add<BallLauncher>("Launcher");
        launcher.sounds = sounds;
        launcher.destructionSFXCar = Add<AudioSource>("CarDestruction", launcher.gameObject);
        launcher.playerScore = Add<Text>("Score");
        launcher.tries = Add<Text>("Tries");
        launcher.popParent = Make("PopParent");
        launcher.popUpPoints = Add<Text>("PopUpPoints", launcher.popParent);
        launcher.popUpMissed = Add<Text>("PopUpMissed", launcher.popParent);
        launcher.popUpMissed.text = "Missed";
        launcher.sliderBar = Add<Slider>("Slider");
        launcher.gameButtons = Make("GameButtons");
        Text failed = Add<Text>("Failed");
        failed.text = "Failed";
        failed.enabled = false;
        launcher.rateUsDialog = Make("RateUsDialog");
        launcher.gamefailDialogBox = Add<GameFailDialog>("GameFailDialog").gameObject;
        launcher.currentScoreText = Add<Text>("CurrentScore", launcher.gamefailDialogBox);
        launcher.highScoreText = Add<Text>("HighScore", launcher.gamefailDialogBox);
        var pause = Add<PauseDialog>("PauseDialog", active: false);
        pause.soundON = Make("PauseSoundON", pause.gameObject);
        pause.soundOFF = Make("PauseSoundOFF", pause.gameObject);
        pause.sounds = sounds;
        launcher.particlehitGround = hitGround;
        launcher.particlehitCars = hitCar;
        launcher.ballPrefabsStone = stone;
        launcher.ballPrefabsPumpkin = pumpkin;
        // The Select index supplies the suffix, giving Target0 at x 6, Target1 at x 0 and Target2
        // at x -6, all on the road line at z -30.
        launcher.target = new[] { 6f, 0f, -6f }.Select((x, i) => Make("Target" + i, x: x, z: -30).transform).ToArray();
        // With a null parent, Line0 to Line2 are made as root objects.
        launcher.drawLines = Row("Line", null);
        launcher.cars = cars;
        // This Road exists only to hold the launcher's two spawn points; it has no component of
        // its own.
        launcher.carInstantiatePoints = SpawnPoints(Make("Road", z: -30));
        launcher.gravityStrength = -30;

        var character = Add<CharaterScript>("Character");
        launcher.chAnim = character.gameObject.AddComponent<Animator>();
        character.hitSoundSFX = Add<AudioSource>("HitSound", character.gameObject);
        character.axes = Row("Axe", character.gameObject);
        // Every axe gets its own Collider and AxeCutRope, so any of the three can meet the
        // catapult's Rope collider.
        foreach (GameObject axe in character.axes)
        {
            axe.AddComponent<Collider>();
            axe.AddComponent<AxeCutRope>();
        }
        character.pos = new[] { new Vector3(1.5f, 0, 1), new Vector3(1.5f, 0, 1.2f), new Vector3(1.5f, 0, 1.4f) };
        character.rot = new[] { new Vector3(0, 169, 0), new Vector3(0, 180, 0), new Vector3(0, 191, 0) };
        character.skyNightMat = skyNight;
        character.skyDefault = skyDefault;

        var catapult = Add<pullBallByCataPult>("Catapult");
        catapult.cataPult = catapult.gameObject.AddComponent<Animator>();
        catapult.rope = Add<Collider>("Rope", catapult.gameObject, y: 1, tag: "Rope").gameObject;
        // The catapult sits at the origin, so BallBack's local offset (0, 2, 1.5) is also its
        // world position.
        launcher.ballBackPos = Make("BallBack", catapult.gameObject, y: 2, z: 1.5f).transform;

        Add<Collider>("Ground", tag: "Ground");
        // RoadEnd at x 45 lies just past the right spawn point at x 40, on the same z -30 line.
        Add<Collider>("RoadEnd", x: 45, z: -30).gameObject.AddComponent<destroyCar>();
        var kaddu = Add<rotateKaddu>("Kaddu", x: -4);
        kaddu.vector = Vector3.up;
        kaddu.speed = 30;
        var fx = Add<soundFX>("SoundFX");
        fx.playSoundsFX = fx.gameObject.AddComponent<AudioSource>();
        var arc = Add<LineRenderer>("ArcLine").gameObject.AddComponent<LaunchArcLine>();
        arc.vel = 10;
        arc.angle = 45;
    }

    static void Waypoints()
    {
        var walker = Add<splineMove>("Walker");
        // The legs are 10 and 10 units, 20 in all. Once StartMove runs at speed 4, the tween lasts
        // 20 / 4 = 5 seconds.
        walker.waypoints = new[] { new Vector3(0, 0, 0), new Vector3(0, 0, 10), new Vector3(10, 0, 10) };
        walker.speed = 4;
        walker.gameObject.AddComponent<Animator>();
        walker.gameObject.AddComponent<PathInputDemo>();
        var cam = MainCamera().gameObject.AddComponent<splineMove>();
        // This path is 25 units long. At splineMove's default speed of 5 it also takes 5 seconds.
        cam.waypoints = new[] { new Vector3(0, 5, -10), new Vector3(0, 5, 20) };
        cam.gameObject.AddComponent<CameraInputDemo>();
        var windmill = Add<RotationHelper>("Windmill", y: 5);
        windmill.duration = 2;
        windmill.rotation = 90;
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged", bool active = true)
    {
        // The parent is set before localPosition, so x, y and z are offsets from the parent. With
        // no parent they are world coordinates. SetActive comes last.
        var g = new GameObject(name) { tag = tag };
        g.transform.parent = parent?.transform;
        g.transform.localPosition = new Vector3(x, y, z);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// It returns the component, not the object, so callers reach the object through .gameObject.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged", bool active = true) where T : Component, new() =>
        Make(name, parent, x, y, z, tag, active).AddComponent<T>();

    /// <summary>
    /// It makes three children, prefix0 to prefix2, all at the parent's origin.
    /// </summary>
    static GameObject[] Row(string prefix, GameObject parent) => Enumerable.Range(0, 3).Select(i => Make(prefix + i, parent)).ToArray();

    static Camera MainCamera()
    {
        // The MainCamera tag lets Camera.main find it. At (0, 8, 10), with a 180 degree yaw and a
        // 20 degree pitch, it faces toward negative z, where the road lies.
        var cam = Add<Camera>("Main Camera", y: 8, z: 10, tag: "MainCamera");
        cam.transform.eulerAngles = new Vector3(20, 180, 0);
        return cam;
    }

    /// <summary>
    /// Children keep the order of names, so a caller can reach a sound by its position with
    /// GetChild.
    /// </summary>
    static GameObject Sounds(params string[] names)
    {
        GameObject sounds = Make("Sounds");
        foreach (string name in names)
            Add<AudioSource>(name, sounds);
        return sounds;
    }

    /// <summary>The shop panel's parts, named PREFIX + part, as both shops have them.</summary>
    static void Shop(dynamic shop, string prefix, Camera cam, GameObject sounds)
    {
        // The shop is dynamic, so these field names are bound at run time. A name the shop type
        // lacks throws when this runs, not when the code compiles.
        GameObject panel = shop.gameObject;
        shop.cam = cam;
        shop.sounds = sounds;
        shop.cashtext = Add<Text>(prefix + "Cash", panel);
        shop.lockImg = Make(prefix + "Lock", panel);
        shop.priceBarImg = Make(prefix + "PriceBar", panel);
        shop.selectBtn = Make(prefix + "Select", panel);
        shop.buy = Make(prefix + "Buy", panel);
        shop.needMoreCashDialog = Make(prefix + "NeedMoreCash", panel);
        shop.confirmCashDialog = Make(prefix + "ConfirmCash", panel);
        shop.selectionMenuBtns = Make(prefix + "Buttons", panel);
    }

    /// <summary>Spawn points at both ends of a road along x, each heading for the other end.</summary>
    static Transform[] SpawnPoints(GameObject road)
    {
        Transform left = Make("SpawnLeft", road, x: -40).transform, right = Make("SpawnRight", road, x: 40).transform;
        // A yaw of 90 turns the left point to face +x, and -90 turns the right point to face -x.
        left.eulerAngles = new Vector3(0, 90, 0);
        right.eulerAngles = new Vector3(0, -90, 0);
        return new[] { left, right };
    }

    static Transform Car(int index)
    {
        // Cars are tagged Cars and carry a Collider. They are made as root objects during
        // Register, before any scene exists.
        var car = Add<Collider>("Car" + index, tag: "Cars").gameObject;
        Make("Lights", car);
        var horn = car.AddComponent<playCarHorn>();
        horn.playHorn = Add<AudioSource>("Horn", car);
        horn.engineSound = Add<AudioSource>("Engine", car);
        return car.transform;
    }

    static GameObject Ball(string name)
    {
        // A Rigidbody has useGravity set by default, so the ball falls under Physics.gravity
        // unless it is made kinematic.
        var ball = Add<Rigidbody>(name).gameObject;
        ball.AddComponent<Collider>();
        ball.AddComponent<CollisionDetection>();
        return ball;
    }
}
