// The game's scenes, built in code from its scripts as the engine's scene files would build them,
// with every field the scripts read wired. Sprites and clips are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using HWRWeaponSystem;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Playables;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Builds each scene from code when Host asks for it: every builder first clears Buttons, then
/// creates objects, fills the fields the scripts read and records each button listener with On, so
/// Commands.Click sees only the loaded scene's buttons.
/// </summary>
public static class Scenes
{
    /// <summary>Enemies to defeat in each challenge mission.</summary>
    public static readonly int[] MissionKills = { 1, 2, 3, 1, 2, 1, 3, 2 };

    /// <summary>Prices of the three cars, in the vehicle selection and at the car shop.</summary>
    static readonly int[] CarPrices = { 0, 1500, 3000 };

    /// <summary>A UI button's click listener, as the scene wires it: the button calls a method on an object.</summary>
    public class Wire
    {
        public GameObject button;
        /// <summary>
        /// Null for class-level calls, in which case targetName is the class to search.
        /// </summary>
        public UnityEngine.Object target;
        /// <summary>
        /// arg stays text until the click converts it; null means the method takes no argument.
        /// </summary>
        public string targetName, method, arg;
    }

    /// <summary>The buttons of the loaded scene.</summary>
    public static readonly List<Wire> Buttons = new List<Wire>();

    /// <summary>
    /// Each scene is registered with its name, a build index from 0 to 3 and the method that builds
    /// it.
    /// </summary>
    public static void Register()
    {
        Host.RegisterScene("MainMenu", 0, MainMenuScene);
        Host.RegisterScene("Intro", 1, IntroScene);
        Host.RegisterScene("LoadingScene", 2, LoadingScene);
        Host.RegisterScene("GamePlay", 3, GamePlayScene);
    }

    /// <summary>
    /// Adds a Button only when the object has none, so listeners can be stacked on one object, and
    /// returns the object so calls nest: On(On(x, a, ...), b, ...) gives x two listeners, a's
    /// first. A null target needs an explicit targetName.
    /// </summary>
    static GameObject On(GameObject button, UnityEngine.Object target, string method, string arg = null, string targetName = null)
    {
        if (button.GetComponent<Button>() == null) button.AddComponent<Button>();
        Buttons.Add(new Wire { button = button, target = target, targetName = targetName ?? target.name, method = method, arg = arg });
        return button;
    }

    static GameObject Btn(string name, Transform parent, UnityEngine.Object target, string method, string arg = null) =>
        On(Obj(name, parent), target, method, arg);

    /// <summary>
    /// The parent is set with worldPositionStays false before the position, so position is the
    /// world position given, the origin by default; deactivation comes last and the object is still
    /// returned for components to be added.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, bool active = true, string tag = null, Vector3 position = default)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent, false);
        g.transform.position = position;
        if (tag != null) g.tag = tag;
        if (!active) g.SetActive(false);
        return g;
    }

    static T Add<T>(string name, Transform parent = null, bool active = true, string tag = null, Vector3 position = default) where T : Component =>
        Obj(name, parent, active, tag, position).AddComponent<T>();

    static Text Label(string name, Transform parent, string text = "")
    {
        Text t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    /// <summary>
    /// Bars start empty at fillAmount 0, so Commands.Show lists them until something fills them
    /// completely.
    /// </summary>
    static Image Bar(string name, Transform parent)
    {
        Image i = Add<Image>(name, parent);
        i.fillAmount = 0;
        return i;
    }

    /// <summary>
    /// Radius applies only to sphere and capsule colliders; other collider types ignore it.
    /// </summary>
    static T Collider<T>(GameObject g, bool trigger = false, float radius = 0.5f) where T : Collider
    {
        T c = g.AddComponent<T>();
        c.isTrigger = trigger;
        if (c is SphereCollider s) s.radius = radius;
        if (c is CapsuleCollider k) k.radius = radius;
        return c;
    }

    /// <summary>
    /// Names are 1-based while make receives 0-based indexes: Many("Lock", 8, ...) calls make(0) to
    /// make(7) and names the results Lock1 to Lock8, replacing any name make gave.
    /// </summary>
    static GameObject[] Many(string name, int count, Func<int, GameObject> make) =>
        Enumerable.Range(0, count).Select(i => { GameObject g = make(i); g.name = name + (i + 1); return g; }).ToArray();

    /// <summary>
    /// Clip names are 1-based too: Clips("Punch", 2, 0.3f) gives Punch1 and Punch2.
    /// </summary>
    static AudioClip[] Clips(string name, int count, float length) =>
        Enumerable.Range(1, count).Select(i => Host.BlankClip(name + i, length)).ToArray();

    /// <summary>
    /// One child AudioSource per channel and a blank clip for every clip field; both the menu and
    /// gameplay builders call this, so each of those scenes has its own SoundManger.
    /// </summary>
    static SoundManger Sound()
    {
        SoundManger s = Add<SoundManger>("SoundManger");
        AudioSource Source(string name) => Add<AudioSource>(name, s.transform);
        s.sourcePlaying = Source("Music");
        s.tempSoundPlay = Source("Effects");
        s.BreathingSource = Source("Breathing");
        s.handsUpsoundSource = Source("HandsUp");
        s.heliNitro = Source("HeliNitro");
        s.S_mainMenu = Host.BlankClip("MenuMusic", 120);
        s.S_Gameplay = Host.BlankClip("GameplayMusic", 120);
        s.S_InCar = Clips("CarMusic", 3, 120);
        s.S_OnBike = Host.BlankClip("BikeMusic", 120);
        s.S_peopleCryOnShoot = Host.BlankClip("PeopleCry", 2);
        s.S_playerHitSound = Host.BlankClip("PlayerHit", 0.5f);
        s.S_btnclick = Host.BlankClip("Click", 0.1f);
        s.S_breathSound = Host.BlankClip("Breath", 3);
        s.s_HandsUpSound = Host.BlankClip("HandsUp", 2);
        s.s_WomenHitedSound = Host.BlankClip("WomanHit", 0.5f);
        s.S_GameOver = Host.BlankClip("GameOverMusic", 10);
        s.S_ClubeDance = Host.BlankClip("ClubMusic", 120);
        return s;
    }

    static void MainMenuScene()
    {
        Buttons.Clear();
        Sound();
        MyIAPManager iap = Add<MyIAPManager>("MyIAPManager");
        Add<SystemMemoryManager>("SystemMemoryManager");
        Transform canvas = Obj("Canvas").transform;

        // The menu camera is tagged MainCamera; the character camera starts active and the vehicle
        // camera inactive.
        MainMenuCamera menuCamera = Add<MainMenuCamera>("MenuCamera", tag: "MainCamera");
        menuCamera.gameObject.AddComponent<Camera>();
        menuCamera.target = Obj("MenuCameraPos", position: new Vector3(0, 2, -10)).transform;
        GameObject characterCamera = Obj("CharacterCamera");
        GameObject vehicleCamera = Obj("VehicleCamera", active: false);

        MainMenu menu = Add<MainMenu>("MainMenu", canvas);
        menu.mainMenu = Obj("MainMenuPanel", canvas);
        menu.systemMemory = Label("SystemMemoryText", menu.mainMenu.transform);
        menu.settingPannel = Obj("SettingPanel", canvas, false);
        menu.soundBar = Add<Slider>("SoundBar", menu.settingPannel.transform);
        // Every main menu button calls BtnClick with its own name as argument, so 'click MainMenu
        // BtnClick btnPlay' presses btnPlay.
        string[] menuButtons = { "btnPlay", "PlayPrevious", "btnSetting", "RemoveAds", "btnRateUs", "btnMoreGame", "BtnUnlockAll" };
        foreach (string b in menuButtons) Btn(b, menu.mainMenu.transform, menu, "BtnClick", b);
        // These sit in the inactive settings panel, so Click reports them not shown until that
        // panel is active.
        foreach (string b in new[] { "LowQuality", "MidQuality", "HighQuality", "btnBackSetting" }) Btn(b, menu.settingPannel.transform, menu, "BtnClick", b);
        menu.loadingScreen = Obj("LoadingScreen", canvas, false);
        menu.loadingbar = Bar("MenuLoadingBar", menu.loadingScreen.transform);
        menu.lostDataPannel = Obj("LostDataPanel", canvas, false);
        foreach (string b in new[] { "btnYes", "btnNo" }) Btn(b, menu.lostDataPannel.transform, menu, "BtnClick", b);
        menu.screenManger = Add<ScreenManager>("ScreenManager");

        // The character selection starts inactive; its GameObject serves as both selectionPannel
        // and characterSlection.
        ObjectSelection selection = Add<ObjectSelection>("CharacterSelection", canvas, false);
        Transform sp = selection.transform;
        menu.selection = selection;
        menu.selectionPannel = selection.gameObject;
        selection.characterSlection = selection.gameObject;
        // Four characters 3 apart on x, only the first active; the camera positions below use the
        // same x spacing.
        selection.character = Many("Character", 4, i => Obj("", active: i == 0, position: new Vector3(i * 3, 0, 0)));
        selection.price = new[] { 0, 1000, 2000, 3000 };
        selection.camePosList = Many("CharacterCameraPos", 4, i => Obj("", position: new Vector3(i * 3, 2, -6))).Select(g => g.transform).ToArray();
        // Thumbnails pass their 0-based index as text, e.g. 'click CharacterSelection CharacterBtn
        // 2' for the third character.
        for (int i = 0; i < 4; i++) Btn("CharacterThumb" + (i + 1), sp, selection, "CharacterBtn", i.ToString());
        selection.BtnNext = Btn("CharacterNext", sp, selection, "nextButton");
        selection.BtnPrevious = Btn("CharacterPrevious", sp, selection, "PreviousButton");
        selection.errorPannel = Obj("CharacterError", sp, false);
        Btn("CharacterCancel", selection.errorPannel.transform, selection, "CancelBtn");
        Btn("CharacterVideo", sp, selection, "BtnWatchVideo");
        // The buy button is wired on an inactive object, so Click finds it but reports it not
        // shown until it is activated.
        selection.buyButton = On(Obj("CharacterBuy", sp, false), selection, "Buy");
        selection.pricePannel = Obj("CharacterPrice", sp, false);
        selection.priceText = Label("CharacterPriceText", selection.pricePannel.transform);
        selection.selectButton = Btn("CharacterSelect", sp, selection, "SelectBtn");
        selection.totalCoins = Label("CharacterCoins", sp);
        selection.loadingbar = Bar("CharacterLoadingBar", sp);
        selection.UnloackAllbutton = Btn("UnlockAllCharacters", sp, selection, "UnlockAll");
        selection.mainMenuCamera = menuCamera;
        selection.charaterSelectionCamera = characterCamera;
        selection.vehicleSelectionCamera = vehicleCamera;

        VehicleSelection vehicles = Add<VehicleSelection>("VehicleSelection", canvas, false);
        Transform vp = vehicles.transform;
        selection.vehicleSelectionPannel = vehicles.gameObject;
        vehicles.vehiclelSlectionPannel = vehicles.gameObject;
        vehicles.characterSelectionPannel = selection.gameObject;
        // Three vehicle models 5 apart on x, only the first active.
        vehicles.vehicleModel = Many("Vehicle", 3, i => Obj("", active: i == 0, position: new Vector3(i * 5, 0, 20)));
        vehicles.price = CarPrices;
        vehicles.activePos = Obj("VehiclePos", position: new Vector3(0, 0, 10)).transform;
        for (int i = 0; i < 3; i++) Btn("VehicleThumb" + (i + 1), vp, vehicles, "VehicleBtn", i.ToString());
        vehicles.errorPannel = Obj("VehicleError", vp, false);
        Btn("VehicleCancel", vehicles.errorPannel.transform, vehicles, "CancelBtn");
        Btn("VehicleBack", vp, vehicles, "BtnBack");
        Btn("VehicleVideo", vp, vehicles, "BtnWatchVideo");
        vehicles.buyButton = On(Obj("VehicleBuy", vp, false), vehicles, "Buy");
        vehicles.pricePannel = Obj("VehiclePrice", vp, false);
        vehicles.priceText = Label("VehiclePriceText", vehicles.pricePannel.transform);
        vehicles.selectButton = Btn("VehicleSelect", vp, vehicles, "SelectBtn");
        vehicles.totalCoins = Label("VehicleCoins", vp);
        vehicles.unlockAllBtn = Btn("UnlockAllCars", vp, vehicles, "UnlockAllCarBtn");
        vehicles.charaterSelectionCamera = characterCamera;
        vehicles.vehicleSelectionCamera = vehicleCamera;

        ModeSelection modes = Add<ModeSelection>("ModeSelection", canvas, false);
        // The chained assignment makes one object the mode panel for the character selection, the
        // vehicle selection and ModeSelection alike.
        selection.modePannel = vehicles.modePannel = modes.modeSelection = modes.gameObject;
        modes.vehicleSelection = vehicles.gameObject;
        modes.characterSelection = selection.gameObject;
        // Modes are chosen by name, e.g. 'click ModeSelection ModeBtnClick Challange'.
        foreach (string mode in new[] { "DrivingMode", "ShootingMode", "Challange" }) Btn(mode, modes.transform, modes, "ModeBtnClick", mode);
        Btn("ModeBack", modes.transform, modes, "BtnClick", "btnBack");

        LevelSelectionController missions = Add<LevelSelectionController>("ChallengeSelection", canvas, false);
        Transform mp = missions.transform;
        modes.challangePannel = missions.challangeSelection = missions.gameObject;
        missions.modeSelection = modes.gameObject;
        // Eight mission buttons, renamed Mission1 to Mission8 by Many, each calling levelBtnClick
        // with its 0-based index; levelButtons holds their Button components.
        missions.levelButtons = Many("Mission", 8, i => Btn("", mp, missions, "levelBtnClick", i.ToString())).Select(g => g.GetComponent<Button>()).ToArray();
        // Lock i is a child of mission button i, so both arrays share indexes.
        missions.locksImg = Many("Lock", 8, i => Obj("", missions.levelButtons[i].transform));
        missions.missionObjectiveText = Label("MissionObjective", mp);
        missions.StartButton = Btn("StartButton", mp, missions, "btnStart");
        missions.LockMissionImage = Obj("LockMissionImage", mp, false);
        missions.InAppButton = Btn("UnlockAllMissions", mp, missions, "InAppUnlockAllMissionBtn");
        Btn("MissionsBack", mp, missions, "BtnBack");
        missions.targetKill = MissionKills;

        // The purchase manager is given the three selection components built above.
        iap.levelSelection = missions;
        iap.objectSelection = selection;
        iap.vehicleSelection = vehicles;
    }

    /// <summary>
    /// The intro's loading bar, panel and timeline are shared by SkipButtonControl and LevelLoader,
    /// and each has a LoadScene listener wired.
    /// </summary>
    static void IntroScene()
    {
        Buttons.Clear();
        PlayableDirector timeline = Add<PlayableDirector>("Timeline");
        GameObject panel = Obj("IntroLoadingPanel", active: false);
        Image bar = Bar("IntroLoadingBar", panel.transform);
        SkipButtonControl skip = Add<SkipButtonControl>("SkipButtonControl");
        skip.skipButton = Btn("SkipButton", null, skip, "LoadScene");
        // The skip button is wired first and hidden after, so Click finds it but reports it not
        // shown until something activates it.
        skip.skipButton.SetActive(false);
        skip.loagingBar = bar;
        skip.loadingPannel = panel;
        skip.timeline = timeline;
        LevelLoader loader = Add<LevelLoader>("LevelLoader");
        loader.loagingBar = bar;
        loader.loadingPannel = panel;
        loader.timeline = timeline;
        loader.SkipButton = skip.skipButton;
        Btn("ContinueButton", loader.transform, loader, "LoadScene");
        TypeWriter story = Add<TypeWriter>("Story");
        story.txt = story.gameObject.AddComponent<Text>();
        story.txt.text = "One city. One chance.";
        Add<StartVideoController>("StartVideo", Obj("IntroCameraRig").transform);
        FadeInFadeOut fade = Add<FadeInFadeOut>("Fade");
        fade.whiteScreen = Add<Image>("WhiteScreen", fade.transform);
        fade.controller = timeline.gameObject;
    }

    static void LoadingScene()
    {
        Buttons.Clear();
        Add<LoadingScene>("LoadingScene");
        Camera camera = Add<Camera>("Main Camera", tag: "MainCamera");
        camera.orthographicSize = 5;
        EnvironmentScript env = Add<EnvironmentScript>("Env");
        // Six cloud templates, Cloud1 to Cloud6, each with a 2 by 1 blank sprite, a Rigidbody2D
        // and a CloudScript, passed through Host.Prefab.
        env.clouds = Many("Cloud", 6, i =>
        {
            GameObject cloud = Obj("");
            cloud.AddComponent<SpriteRenderer>().sprite = Host.BlankSprite("CloudSprite", 2, 1);
            cloud.AddComponent<Rigidbody2D>();
            cloud.AddComponent<CloudScript>();
            return Host.Prefab(cloud);
        });
        // Each resizer gets its own object with a blank sprite of the given size, e.g. Sky is 4 by
        // 2.5.
        Sprited<SpriteResizer>("Background", 4, 2);
        Sprited<HeightResize>("Sky", 4, 2.5f);
        Sprited<WidthResize>("Road", 4, 1);
        Sprited<MoveBetweenPoints>("LoadingCar", 1, 1).transform.position = new Vector3(5, -3, 0);
    }

    /// <summary>
    /// The sprite is named after the object plus 'Sprite'; the requested component is added after
    /// the renderer.
    /// </summary>
    static T Sprited<T>(string name, float width, float height) where T : Component
    {
        GameObject g = Obj(name);
        g.AddComponent<SpriteRenderer>().sprite = Host.BlankSprite(name + "Sprite", width, height);
        return g.AddComponent<T>();
    }

    /// <summary>
    /// A navmesh character with Animator, NavMeshAgent, solid capsule and AICharacterControl; the
    /// tag sets its role, Enemy or Human in this file.
    /// </summary>
    static GameObject Person(string name, string tag, Vector3 position, Transform parent = null)
    {
        GameObject p = Obj(name, parent, tag: tag, position: position);
        p.AddComponent<Animator>();
        p.AddComponent<NavMeshAgent>();
        Collider<CapsuleCollider>(p);
        p.AddComponent<AICharacterControl>();
        return p;
    }

    /// <summary>
    /// One player template per character index, with physics, fight, swimming and arrow scripts, a
    /// trigger foot and a trigger fist tagged fightingOrgan, passed through Host.Prefab.
    /// </summary>
    static GameObject PlayerPrefab(int i)
    {
        GameObject p = Obj("Player" + (i + 1), tag: "Player");
        p.AddComponent<Rigidbody>();
        Collider<CapsuleCollider>(p);
        p.AddComponent<AudioSource>();
        FightController fight = p.AddComponent<FightController>();
        fight.punchSound = Clips("Punch", 2, 0.3f);
        fight.kickSound = Clips("Kick", 2, 0.3f);
        p.AddComponent<HeadLookController>();
        SwimmingController swim = p.AddComponent<SwimmingController>();
        swim.animator = p.GetComponent<Animator>();
        swim.audioSource = p.GetComponent<AudioSource>();
        swim.noSkybox = new Material { name = "NoSkybox" };
        ArrowManager arrow = p.AddComponent<ArrowManager>();
        // The arrow marker floats 2.5 above the player.
        arrow.arrow = Obj("Arrow", p.transform, position: new Vector3(0, 2.5f, 0));
        Collider<SphereCollider>(Add<FootStepController>("Foot", p.transform).gameObject, true, 0.2f);
        Collider<SphereCollider>(Obj("Fist", p.transform, tag: "fightingOrgan", position: new Vector3(0, 1, 0.5f)), true, 0.2f);
        return Host.Prefab(p);
    }

    static GameObject CarPrefab(int i)
    {
        // The empty name is replaced by Many with Car1 to Car3.
        GameObject c = Obj("", tag: "Vehicle");
        c.AddComponent<Rigidbody>();
        Collider<SphereCollider>(c, false, 2);
        c.AddComponent<VehicleControl>();
        c.AddComponent<AIVehicle>().vehicleStatus = VehicleStatus.Player;
        return Host.Prefab(c);
    }

    static void GamePlayScene()
    {
        Buttons.Clear();
        Add<GameControl>("GameControl");
        GameUI ui = Add<GameUI>("GameUI");
        ui.panels.money = Label("MoneyText", ui.transform);
        SoundManger sound = Sound();
        // MusicOn starts hidden and MusicOff shown; both call methods on this scene's SoundManger.
        ui.vehicleUI.musicOnbtn = On(Obj("MusicOn", ui.transform, false), sound, "MusicChange");
        ui.vehicleUI.musicOffbtn = Btn("MusicOff", ui.transform, sound, "InCarSound");

        GameController game = Add<GameController>("GameController");
        // Canvas, AI control and main camera all start inactive.
        game.Canvas = Obj("Canvas", active: false);
        game.AIControl = Obj("AIControl", active: false);
        game.camera = Obj("Main Camera", active: false, tag: "MainCamera", position: new Vector3(0, 3, -10));
        game.camera.AddComponent<Camera>();
        game.weaponIcone = Obj("WeaponIcon", game.Canvas.transform, false);
        // Four player templates, Player1 to Player4, as many as the characters the menu offers.
        game.player = Many("Player", 4, PlayerPrefab);
        game.drivingModeposition = Obj("DrivingSpawn", position: new Vector3(0, 0, -5)).transform;
        // Per-mission positions are 40 apart on x: mission index 2 spawns at (80,0,-5), its car at
        // (84,0,-5), its shooting spawn at (80,0,-8), its meeting point at (80,0,20) and its
        // success point at (80,0,-30).
        game.challageModeposition = Many("MissionSpawn", 8, i => Obj("", position: new Vector3(i * 40, 0, -5))).Select(g => g.transform).ToArray();
        game.shootingModeposition = Many("ShootingSpawn", 8, i => Obj("", position: new Vector3(i * 40, 0, -8))).Select(g => g.transform).ToArray();
        game.carGenPos = Many("CarSpawn", 8, i => Obj("", position: new Vector3(i * 40 + 4, 0, -5))).Select(g => g.transform).ToArray();
        game.allCars = Many("Car", 3, CarPrefab);
        game.firstPoint = Obj("FirstPoint", active: false);
        game.heliCopterModel = new[] { Obj("Helicopter", position: new Vector3(-30, 0, 0)) };

        GameObject city = Obj("City");
        // Three buildings tagged scene at x 10, 50 and 300, each with a renderer and a radius 2
        // collider; the city then goes through Host.Prefab as the environment.
        float[] distances = { 10, 50, 300 };
        for (int i = 0; i < distances.Length; i++)
        {
            GameObject b = Obj("Building" + (i + 1), city.transform, tag: "scene", position: new Vector3(distances[i], 0, 0));
            b.AddComponent<MeshRenderer>();
            Collider<SphereCollider>(b, false, 2);
        }
        game.Enviornment = Host.Prefab(city);
        game.envPos = Obj("EnvPos");

        game.mettingPoint = new GameObject[8];
        for (int m = 0; m < 8; m++)
        {
            // Each meeting point starts inactive and is a radius 3 trigger carrying an
            // EnemyActivater.
            GameObject point = Obj("MissionPoint" + (m + 1), active: false, position: new Vector3(m * 40, 0, 20));
            Collider<SphereCollider>(point, true, 3);
            EnemyActivater activater = point.AddComponent<EnemyActivater>();
            // MissionKills[m] enemies per point, children of the point, 2 apart on x and 5 ahead
            // on z: mission index 6 gets Enemy7_1 to Enemy7_3 at x 240, 242 and 244, z 25.
            for (int k = 0; k < MissionKills[m]; k++)
            {
                GameObject enemy = Person("Enemy" + (m + 1) + "_" + (k + 1), "Enemy", point.transform.position + new Vector3(k * 2, 0, 5), point.transform);
                enemy.AddComponent<StatusInGame>();
                enemy.AddComponent<KillStatusUpdate>().arrowObj = Obj("EnemyArrow", enemy.transform, false, position: new Vector3(0, 2.5f, 0));
                // The activater's list holds each enemy's AICharacterControl in creation order.
                activater.nearObjController.Add(enemy.GetComponent<AICharacterControl>());
            }
            game.mettingPoint[m] = point;
        }

        // SuccessPoints hangs under the inactive FirstPoint, and each success point is inactive
        // itself too.
        GameObject successPoints = Obj("SuccessPoints", game.firstPoint.transform);
        game.successPoints = successPoints;
        SucessPointController success = Add<SucessPointController>("SucessPointController", game.firstPoint.transform);
        success.successPoint = Many("SuccessPoint", 8, i => Obj("", successPoints.transform, false, position: new Vector3(i * 40, 0, -30)));

        game.TimerPannel = Obj("TimerPanel", game.Canvas.transform, false);
        // The timer sits in the inactive Canvas; its gameOver is the object World returns at the
        // end of this builder.
        TimeCountDown timer = game.TimerPannel.AddComponent<TimeCountDown>();
        timer.timetext = Label("TimerText", game.TimerPannel.transform);

        // The casual flying car starts inactive and is the follow camera's first target.
        GameObject flyingCasual = Obj("FlyingCarCasual", active: false, position: new Vector3(0, 20, 30));
        flyingCasual.AddComponent<FlyingCarAI>();
        flyingCasual.AddComponent<BulletHitterController>();
        Collider<SphereCollider>(flyingCasual, false, 2);
        game.AIflyingCarCasual = flyingCasual;

        FollowTargetCamera follow = game.camera.AddComponent<FollowTargetCamera>();
        follow.target = flyingCasual.transform;
        follow.cameraMotionBlur = game.camera.AddComponent<MotionBlur>();
        follow.cameraSwitchView = new List<Transform>();
        // These damping fields are private, so they are set by reflection.
        Serialized(follow, "rotationDamping", 3f);
        Serialized(follow, "heightDamping", 3f);
        Add<CullingObject>("CullingObject");

        GameStore(ui, game.camera);
        CarShop(ui);
        timer.gameOver = World(game);
    }

    /// <summary>A private field the scene file sets, as the inspector shows a [SerializeField].</summary>
    static void Serialized(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);

    /// <summary>
    /// Every store control except the shop button lives under the inactive weaponMenu, so the menu
    /// must be opened before any of them can be clicked.
    /// </summary>
    static void GameStore(GameUI ui, GameObject mainCamera)
    {
        Store store = Add<Store>("Store");
        Transform s = store.transform;
        store.gameUI = ui;
        store.MainCamera = mainCamera;
        store.weaponCamera = Obj("WeaponCamera", active: false);
        store.weaponMenu = Obj("WeaponMenu", active: false);
        Transform menu = store.weaponMenu.transform;
        store.MainControl = Obj("MainControl");
        // WeaponShopButton carries two listeners, Store.GunsResetPostion then
        // weaponMenu.SetActive(true), so 'click Store GunsResetPostion' also opens the menu.
        On(Btn("WeaponShopButton", store.MainControl.transform, store, "GunsResetPostion"), store.weaponMenu, "SetActive", "true");
        // ItemName, price, Items, ItemsPos and sprit_Detail are parallel arrays indexed by item:
        // index 5 is 'Ammo 100' at 100.
        store.ItemName = new[] { "Pistol", "Shotgun", "Rifle", "Sniper", "Launcher", "Ammo 100", "Ammo 500", "Ammo 1000" };
        store.price = new[] { 500, 800, 1200, 2000, 3000, 100, 400, 700 };
        store.Items = Many("Item", 8, i => Obj("", s));
        store.ItemsPos = Many("Shelf", 8, i => Obj("", s, position: new Vector3(i, 0, 0))).Select(g => g.transform).ToArray();
        store.sprit_Detail = store.ItemName.Select(n => Host.BlankSprite(n)).ToArray();
        store.targetPos = Obj("StoreDisplay", s, position: new Vector3(0, 1, -2)).transform;
        store.BtnNext = Btn("StoreNext", menu, store, "nextButton");
        store.BtnPrevious = Btn("StorePrevious", menu, store, "PreviousButton");
        store.errorPannel = Obj("StoreError", menu, false);
        Btn("StoreCancel", store.errorPannel.transform, store, "CancelBtn");
        store.buyButton = On(Obj("StoreBuy", menu, false), store, "Buy");
        store.pricePannel = Obj("StorePrice", menu, false);
        store.priceText = Label("StorePriceText", store.pricePannel.transform);
        store.totalCoins = Label("StoreCoins", menu);
        store.item_name = Label("ItemName", menu);
        store.ammo = Label("AmmoText", menu);
        store.imageDetail = Add<Image>("ItemImage", menu);
        store.gunStor = Obj("GunStore", menu);
        Btn("StoreVideo", store.gunStor.transform, store, "WatchVideo");
        Btn("StoreClose", menu, store, "Close");
        store.WatchVideoPannel = Obj("WatchVideoPanel", menu, false);
        // With a null target, ShowRewardedAd is looked up on the VideoAdsController class; the
        // chained On calls then hide WatchVideoPanel and show GunStore, in that order.
        GameObject watchVideo = On(Obj("WatchVideoButton", store.WatchVideoPannel.transform), null, "ShowRewardedAd", null, nameof(VideoAdsController));
        On(On(watchVideo, store.WatchVideoPannel, "SetActive", "false"), store.gunStor, "SetActive", "true");
        store.touchControl = Add<TouchController>("TouchControls");
        store.touchControl.touchZones = new[] { new TouchZone(), new TouchZone(), new TouchZone() };
        store.weaponController = Add<WeaponController>("WeaponController");
    }

    static void CarShop(GameUI ui)
    {
        // Three stands 6 apart from x 60, each with a trigger object, a buy particle and an
        // inactive parked car.
        CarActivationController cars = Add<CarActivationController>("CarActivation");
        cars.triggerHandler = Many("CarTrigger", 3, i => Obj("", position: new Vector3(60 + i * 6, 0, 0)));
        cars.stand = Many("CarStand", 3, i => Obj("", position: new Vector3(60 + i * 6, 0, 0)));
        cars.ParticleBuy = Many("BuyParticle", 3, i => Obj(""));
        cars.AllCars = Many("ParkedCar", 3, i => Obj("", active: false, position: new Vector3(60 + i * 6, 0, 0)));

        // Stores are built only for cars 2 and 3; the first car is free.
        for (int i = 1; i < 3; i++)
        {
            Transform stand = cars.stand[i].transform;
            // Each store sits under its stand at the stand's position as a radius 3 trigger.
            CarStoreManager shop = Add<CarStoreManager>("CarStore" + (i + 1), stand, position: stand.position);
            Collider<SphereCollider>(shop.gameObject, true, 3);
            shop.price = CarPrices[i];
            shop.carNum = i;
            shop.gameUI = ui;
            // shop.Buy runs first, then CarActivation.ShowBuyPoint; the buy button and the price
            // panel are root objects that start inactive.
            shop.btnBuy = On(On(Obj("CarBuy" + (i + 1), active: false), shop, "Buy"), cars, "ShowBuyPoint");
            shop.pricePanel = Obj("CarPrice" + (i + 1), active: false);
            shop.priceText = Label("CarPriceText" + (i + 1), shop.pricePanel.transform);
            shop.triggerHandler = cars.triggerHandler[i];
            shop.standHardle = cars.stand[i];
        }
    }

    /// <summary>
    /// Fills the open world with people, traffic, destructibles and trigger zones, and returns the
    /// inactive GameOverText for the mission timer.
    /// </summary>
    static GameObject World(GameController game)
    {
        GameObject pedestrian = Obj("Pedestrian", position: new Vector3(5, 0, 5));
        pedestrian.AddComponent<Animator>();
        pedestrian.AddComponent<NavMeshAgent>();
        // Unlike a Person's solid capsule, the pedestrian's is a trigger.
        Collider<CapsuleCollider>(pedestrian, true);
        pedestrian.AddComponent<NavmeshController>();

        NearObjectController near = Add<NearObjectController>("NearObjects");
        near.areaCenterPoint = near.transform;
        GameObject person = Person("Person1", "Human", new Vector3(8, 0, 8));
        Person("Person2", "Human", new Vector3(-12, 0, 6));
        // The finder looks for Human-type objects within radius 30 of its own point, which is at z
        // -100.
        EnemyFinder finder = Add<EnemyFinder>("EnemyFinder", position: new Vector3(0, 0, -100));
        finder.findObjectType = EnemyFinder.FindObjType.Human;
        finder.radius = 30;
        finder.detectionPoint = finder.transform;

        // The head-look and the turret both track Person1.
        Add<LookAtHead>("HeadLook", position: new Vector3(0, 2, 0)).target = person.transform;
        Add<LookAtTargetController>("Turret", position: new Vector3(0, 3, 15)).Target = person.transform;

        for (int i = 1; i <= 2; i++)
        {
            // TrafficCar1 is at x -20 and TrafficCar2 at x -40.
            GameObject traffic = Obj("TrafficCar" + i, position: new Vector3(-20 * i, 0, 10));
            traffic.AddComponent<StatusInGame>();
            traffic.AddComponent<VehicleControl>();
            Collider<SphereCollider>(traffic, false, 2);
        }
        // Placed under the eighth meeting point; GameObject.Find only finds active objects by
        // name, so this lookup has to stay after the traffic loop that makes both cars.
        StatusZeroAll zero = Add<StatusZeroAll>("MissionCarsDown", game.mettingPoint[7].transform);
        zero.cars = new[] { GameObject.Find("TrafficCar1"), GameObject.Find("TrafficCar2") }.Select(g => g.GetComponent<StatusInGame>()).ToArray();
        Collider<SphereCollider>(Obj("StaticEnemy", tag: "staticEnemy", position: new Vector3(-5, 0, 25)));

        GameObject flyingCar = Obj("FlyingCar", position: new Vector3(30, 10, 30));
        flyingCar.AddComponent<Rigidbody>();
        Collider<SphereCollider>(flyingCar, false, 2);
        flyingCar.AddComponent<StatusInGame>();
        GameObject explosion = Obj("Explosion", position: new Vector3(20, 0, 20));
        explosion.AddComponent<ExplosionForce>();
        // ExplosionOnFlyCollision is given the separate Explosion object, which carries
        // ExplosionForce.
        flyingCar.AddComponent<ExplosionOnFlyCollision>().explosionObject = explosion;
        ParticilController fire = flyingCar.AddComponent<ParticilController>();
        fire.animator = flyingCar.AddComponent<Animator>();
        // Both fire objects start hidden under the flying car.
        fire.fireparticleLeft = Obj("FireLeft", flyingCar.transform, false);
        fire.fireparticlRight = Obj("FireRight", flyingCar.transform, false);
        GameObject barrel = Obj("Barrel", position: new Vector3(22, 0, 20));
        barrel.AddComponent<Rigidbody>();
        Collider<SphereCollider>(barrel);

        Add<DestroyObject>("Debris", position: new Vector3(15, 0, -10));
        Add<MuzzleDeactivitionController>("Muzzle").fireRateTime = 0.1f;
        DoorOpen door = Add<DoorOpen>("Door", position: new Vector3(-10, 0, -10));
        door.anim = door.gameObject.AddComponent<Animation>();
        Collider<SphereCollider>(door.gameObject, true, 2);
        Collider<SphereCollider>(Add<Checkpoint>("Checkpoint", position: new Vector3(0, 0, 40)).gameObject, true, 3);
        // Pool and water are trigger zones of radius 10 and 5, told apart by their tags.
        Collider<SphereCollider>(Obj("Pool", tag: "pool", position: new Vector3(-40, 0, -40)), true, 10);
        Collider<SphereCollider>(Obj("Water", tag: "water", position: new Vector3(-40, 0, -25)), true, 5);
        // The GAME OVER text starts inactive.
        GameOvertTextType gameOver = Add<GameOvertTextType>("GameOverText", active: false);
        gameOver.txt = gameOver.gameObject.AddComponent<Text>();
        gameOver.txt.text = "GAME OVER";
        return gameOver.gameObject;
    }
}
