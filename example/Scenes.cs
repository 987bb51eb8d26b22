// The scenes' objects as the engine would load them: level 0 ("Logo", login and download), the menu scene
// ("Menu") and the race scenes ("Level_<track>").
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UI;
using UnityEngine;

/// <summary>
/// Builds, in code, the objects each scene holds when the host loads it. Register maps level
/// numbers to builder methods: 0 to Logo, 1 to Menu, and 2 to 7 to Race, which every track shares.
/// Each builder creates GameObjects, adds the game's components and sets their fields. Many roots
/// are made inactive, filled, then activated, because Unity wakes a component on an inactive object
/// only once the object is activated. Panels start hidden and go into Watched, which Logo and
/// Interface clear first. Static fields (PropSelectedInfo, AllMissions, Seasons, StoreBoard) carry
/// objects from one helper to later ones, so Menu must call its helpers in the order shown.
/// </summary>
public static class Scenes
{
    /// <summary>The panels, dialogs and menus of the loaded scene, by name, for the host to watch.</summary>
    public static readonly List<GameObject> Watched = new List<GameObject>();

    /// <summary>The game server's address, the setting the first scene's Interface takes.</summary>
    public static string ServerUrl;

    /// <summary>
    /// Must run before the host loads any level. Each registration pairs a number and a scene name
    /// with the builder the host calls when that level loads, so nothing here builds objects yet.
    /// </summary>
    public static void Register(string url)
    {
        // Kept in a static so Logo can hand it to Interface later, when level 0 is actually
        // loaded.
        ServerUrl = url;
        Host.RegisterLevel(0, "Logo", Logo);
        Host.RegisterLevel(1, LogoController.MenuLevel, Menu);
        // The array's order sets the level numbers: index i becomes level 2 + i, so "Bridge" is
        // level 2, "Dust" (i = 3) is level 5 named "Level_Dust", and "Space" is level 7.
        string[] tracks = { "Bridge", "City", "Snow", "Dust", "Mountain", "Space" };
        for (int i = 0; i < tracks.Length; i++)
        {
            Host.RegisterLevel(2 + i, "Level_" + tracks[i], Race);
        }
    }

    /// <summary>A hidden child object.</summary>
    static T Child<T>(GameObject parent, string name) where T : Component
    {
        GameObject go = new GameObject(name);
        // Deactivated before parenting and before the component is added, so the component sits on
        // an inactive object and the caller can set its fields before anything shows or wakes it.
        go.SetActive(false);
        go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    /// <summary>A part of a hidden panel, shown with it.</summary>
    static T Part<T>(GameObject parent, string name) where T : Component
    {
        // Left active itself. It still counts as hidden while any ancestor is inactive
        // (activeInHierarchy), and it appears as soon as its panel does.
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    /// <summary>A panel, dialog or menu (hidden until the game shows it), watched by the host.</summary>
    static GameObject Panel(GameObject parent, string name)
    {
        // The panel is a hidden child with no component beyond its Transform. Its GameObject is
        // registered in Watched and returned, so callers can store it in the controllers' fields.
        return Watch(Child<Transform>(parent, name)).gameObject;
    }

    /// <summary>
    /// Appends without checking for repeats. Because it returns its argument with the same type, a
    /// call can wrap Child&lt;T&gt; and still reach the component or its gameObject.
    /// </summary>
    static T Watch<T>(T panel) where T : Component
    {
        Watched.Add(panel.gameObject);
        return panel;
    }

    static void Logo()
    {
        // A freshly loaded scene replaces the old objects, so the previous scene's panels are
        // dropped before this scene's are added.
        Watched.Clear();
        GameObject client = new GameObject("Client");
        // The client object stays inactive while its components are added and linked. Activating
        // it at the end lets them start with the server URL and the logoController reference
        // already in place.
        client.SetActive(false);
        Client.ClientLogin login = client.AddComponent<Client.ClientLogin>();
        client.AddComponent<UserAllInfo>();
        // The address Register stored goes into the Interface component's AndroidProductURL field,
        // so this scene's requests go to the server given on start-up.
        client.AddComponent<Interface>().AndroidProductURL = ServerUrl;
        // The LogoController is added to the same object, and its reference is handed to
        // ClientLogin before activation.
        login.logoController = client.AddComponent<LogoController>();
        client.AddComponent<NoticeController>();
        client.AddComponent<CompetitionController>();
        client.SetActive(true);

        // The root stays active while each of its dialogs starts hidden. The host's loop watches
        // LoginDialog's activeInHierarchy to know when the login dialog is showing.
        GameObject root = new GameObject("AccountLogin");
        AccountLoginController account = root.AddComponent<AccountLoginController>();
        account.BackGround = Panel(root, "BackGround");
        account.Loading = Panel(root, "Loading");
        account.ProgressBar = Panel(root, "ProgressBar");
        account.NoConnectTip = Panel(root, "NoConnectTip");
        account.FirstEnterGameTip = Panel(root, "FirstEnterGameTip");
        account.BindingAccountTip = Panel(root, "BindingAccountTip");
        account.BindingCancelDialog = Panel(root, "BindingCancelDialog");
        account.BlockTip = Panel(root, "BlockTip");
        // Dialogs that need their own controller are made with Child<T> of that controller type
        // and then Watch, rather than Panel, so the dialog object carries the component.
        account.LoginDialog = Watch(Child<LoginDialogController>(root, "LoginDialog")).gameObject;
        account.RegistDialog = Watch(Child<RegistDialogController>(root, "RegistDialog")).gameObject;
        account.RegistSuccessDialog = Watch(Child<RegistSuccessDialog>(root, "RegistSuccessDialog")).gameObject;
        account.BindingDialog = Watch(Child<BindingDialogController>(root, "BindingDialog")).gameObject;
        account.BindingSuccessDialog = Watch(Child<BindingSuccessDialog>(root, "BindingSuccessDialog")).gameObject;
        account.ForgetPasswordDialog = Watch(Child<ForgetPasswordDialogController>(root, "ForgetPasswordDialog")).gameObject;
    }

    /// <summary>The UI root every scene holds: the dialogs and menus (one hidden panel each), sound and billing.</summary>
    static void Interface(out DialogRootController dialogs, out MenuRootController menus)
    {
        // Both Menu and Race call this first, so it also clears the previous scene's watched
        // panels.
        Watched.Clear();
        GameObject dialogRoot = new GameObject("Dialogs");
        dialogs = dialogRoot.AddComponent<DialogRootController>();
        // Panels returns one hidden panel per DialogType member, at that member's value, so later
        // code can reach a dialog as dialogs.dialogs[(int)DialogType.X].
        dialogs.dialogs = Panels(dialogRoot, typeof(DialogType));
        GameObject menuRoot = new GameObject("Menus");
        menus = menuRoot.AddComponent<MenuRootController>();
        menus.menus = Panels(menuRoot, typeof(MenuType));
        // The layer is watched like any panel but is kept outside the menus array, in its own
        // field.
        menus.unClickLayer = Panel(menuRoot, "UnClickLayer");
        new GameObject("SoundManager").AddComponent<SoundManager>();
        new GameObject("BillingManager").AddComponent<BillingManager>();
    }

    static void Menu()
    {
        DialogRootController dialogs;
        MenuRootController menus;
        Interface(out dialogs, out menus);
        // The StartLoadController lives on a part of the START_LOAD menu, so it only shows when
        // that menu does.
        Part<StartLoadController>(menus.menus[(int)MenuType.START_LOAD], "Loader");
        // Garage runs first: it sets PropSelectedInfo, which Missions and the boot object read,
        // and it creates the MotorPromo that Store reaches through MotorPromo.instance.
        Garage();
        UserCentre(dialogs.dialogs, menus.menus);
        // Store runs before Levels because Levels finds the "TopBoard" object by name, and Store
        // is what creates it. Store also sets StoreBoard, which is handed to the manager below.
        Store(dialogs.dialogs, menus.menus);
        // Levels sets the Seasons static that the diamond queue takes a few lines below.
        Levels(menus);
        Lottery(dialogs.dialogs, menus);
        // Missions fills AllMissions. Its root is left inactive until the end of this method.
        Missions(dialogs.dialogs, menus.menus);
        Competitions(menus);
        Multiplayer(menus);

        GameObject boot = new GameObject("MenuUIManager");
        // The manager's object stays inactive until all of its fields are set at the end.
        boot.SetActive(false);
        MenuUIManager manager = boot.AddComponent<MenuUIManager>();
        manager.diamondBuyQueue = new GameObject("DiamondBuyQueue").AddComponent<DiamondBuyQueue>();
        manager.diamondBuyQueue.seasonController = Seasons;
        manager.storeBoard = StoreBoard;
        manager.startBoard = new GameObject("StartBoard").AddComponent<StartBoard>();
        manager.startBoard.goStartButton.AddComponent<StartButton>();
        // Two boards: the top board made by Store, and the start board made just above.
        menus.boards = new[] { GameObject.Find("TopBoard"), manager.startBoard.gameObject };
        manager.propSelectedInfo = PropSelectedInfo;
        manager.randomProp = Part<RandomProp>(boot, "RandomProp");
        // The random prop table has six entries, one per listed prop type, each with the amount
        // that prop gives. For example, Coin gives 50 and StartSprint gives 3.
        manager.randomProp.randomPropInfos = new[] { new PropInfo { type = PropType.Coin, value = 50 }, new PropInfo { type = PropType.StartSprint, value = 3 },
            new PropInfo { type = PropType.Nitrogen, value = 50 }, new PropInfo { type = PropType.Performance, value = 10 },
            new PropInfo { type = PropType.RevivalSprint, value = 3 }, new PropInfo { type = PropType.Weapon, value = 3 } };
        manager.allMissions = AllMissions;
        boot.SetActive(true);
        // Activated only after the manager, so the mission controllers start with MenuUIManager
        // already active and holding its allMissions reference.
        AllMissions.gameObject.SetActive(true);
    }

    /// <summary>
    /// Set by Garage. Since it is static, it holds the prop info of the most recently built menu
    /// scene.
    /// </summary>
    static PropSelectedInfo PropSelectedInfo;

    /// <summary>
    /// Multiplayer: the button on the main menu, the reward tables' holder, the lobby with its modes, and the
    /// matchmaking screen with its eight player slots.
    /// </summary>
    static void Multiplayer(MenuRootController menus)
    {
        // The type names are used as they stand. The button is a part of the main menu and shows
        // along with it.
        Part<MuityplayerButton>(menus.menus[(int)MenuType.MAIN], "Multiplayer");
        new GameObject("Multiplayer").AddComponent<MuiltyplayerController>();
        GameObject lobby = menus.menus[(int)MenuType.MUILTY_PLAYER];
        MuiltyplayerBoard board = lobby.AddComponent<MuiltyplayerBoard>();
        board.levelData = Part<LevelData>(lobby, "Level");
        Part<MultiplayerModeButton>(lobby, "Classic").type = LevelType.MultiplayerClassic;
        Part<MultiplayerModeButton>(lobby, "Knockout").type = LevelType.MultiplayerKnockout;
        Part<NormalModeButton>(lobby, "Campaign");
        GameObject match = menus.menus[(int)MenuType.MATCH_PALYER];
        MatchMuityplayerController matching = match.AddComponent<MatchMuityplayerController>();
        // The matchmaking screen gets exactly eight slots, named Slot0 to Slot7 and stored in
        // order.
        matching.loadingUserInfo = new LoadingUserInfo[8];
        for (int i = 0; i < 8; i++)
        {
            matching.loadingUserInfo[i] = Part<LoadingUserInfo>(match, "Slot" + i);
        }
    }

    /// <summary>A panel part that lays out other parts in a grid.</summary>
    static GameObject Grid(GameObject parent, string name)
    {
        // Built as a part, so it shows with its panel. A UIWidget is added next to the
        // UIBetterGrid, and the GameObject is returned because the controllers' fields hold
        // GameObjects.
        GameObject grid = Part<UIBetterGrid>(parent, name).gameObject;
        grid.AddComponent<UIWidget>();
        return grid;
    }

    /// <summary>
    /// The competitions: the button on the main menu, the summary with its cards and reward rows, the details
    /// (reward tiers, my rank, the entry and start buttons), the leaderboard, and the prefabs their lists are made of.
    /// </summary>
    static void Competitions(MenuRootController menus)
    {
        Part<CompetitionButton>(menus.menus[(int)MenuType.MAIN], "Competitions");
        GameObject summary = menus.menus[(int)MenuType.COMPETITIONSUMMARY];
        CompetitionSummaryController cards = summary.AddComponent<CompetitionSummaryController>();
        cards.grid = Part<UIGrid>(summary, "Cards");
        cards.rewardGrid = Part<UIGrid>(summary, "Rewards");
        Part<GetRewardButton>(summary, "GetRewards");
        Part<ExchangeCompetitionRewardButton>(summary, "Prizes");

        GameObject details = menus.menus[(int)MenuType.COMPETITIONDETAILS];
        details.AddComponent<CompetitionDitailsController>();
        CompetitionDetailLeftPartController left = Part<CompetitionDetailLeftPartController>(details, "Left");
        left.top = Grid(left.gameObject, "Top");
        left.center = Grid(left.gameObject, "Center");
        left.bottom = Grid(left.gameObject, "Bottom");
        left.competitionReward = Grid(left.gameObject, "Finish");
        left.rankReward = Grid(left.gameObject, "Rank");
        CompetitionRewardScrollViewController tiers = Part<CompetitionRewardScrollViewController>(details, "Tiers");
        tiers.finishGrid = Grid(tiers.gameObject, "Finish");
        tiers.fatherGrid = Grid(tiers.gameObject, "Tops");
        Part<ShowCompetitionListButton>(details, "Leaderboard");
        // This button and the start button below are given the menu root, rather than a single
        // menu, so they can reach any menu.
        Part<SelectCompButton>(details, "Select").rootController = menus;
        // The start-competition button sits on the LEVEL_INFO menu, not on the competition
        // screens.
        Part<StartCompetitionButton>(menus.menus[(int)MenuType.LEVEL_INFO], "StartCompetition").rootController = menus;

        GameObject list = menus.menus[(int)MenuType.COMPETITIONLIST];
        CompetitionListController board = list.AddComponent<CompetitionListController>();
        board.grid = Grid(list, "Grid");
        // The tag is set on the list's grid object, which lets that grid be found by tag.
        board.grid.tag = "CompetitionListContent";

        // Registers, by name, how the host builds each prefab. Each lambda adds the components to
        // a fresh prefab object, the same way Race registers Missile and Rider before loading them
        // through Resources.Load.
        Host.RegisterPrefab("ShowCompetitionDetailButton", prefab => prefab.AddComponent<ShowCompetitionDetailButton>());
        // The prefab's haveGet object starts hidden.
        Host.RegisterPrefab("GetCompetitionRewardButton", prefab => prefab.AddComponent<GetCompetitionRewardButton>().haveGet.SetActive(false));
        Host.RegisterPrefab("CompetitionListItem", prefab => { prefab.AddComponent<UIWidget>(); prefab.AddComponent<CompetitionListItem>(); });
        Host.RegisterPrefab("RewardItemPrefab", prefab =>
        {
            prefab.AddComponent<UIWidget>();
            // Each reward row gets two background sprites, Background0 and Background1, in that
            // order.
            prefab.AddComponent<RewardItemPrefab>().background = new[] { Part<UISprite>(prefab, "Background0"), Part<UISprite>(prefab, "Background1") };
        });
        Host.RegisterPrefab("ChildContent", prefab => prefab.AddComponent<ChildContent>().childGrid = Grid(prefab, "Grid"));
        Host.RegisterPrefab("TopRewardItem", prefab => prefab.AddComponent<UILabel>());
        Host.RegisterPrefab("CompetitionFinishGiftItem", prefab => prefab.AddComponent<UILabel>());
    }

    /// <summary>
    /// A race scene (every track's scene holds the same objects here): the race's UI (controls, options, the end
    /// board, the result screen), the race machinery (RacePrepare with a forward and a reverse start, each with its
    /// race manager; MyRaceManager and its audio; the bikes of every motor type for the player and the AI; the pause
    /// controller; the camera and its countdown places), the seasons' data for the next level, and the track's
    /// pickups, zones and scenery.
    /// </summary>
    static void Race()
    {
        DialogRootController dialogs;
        MenuRootController menus;
        // Starts the race scene with the same dialog and menu root as the menu scene, and clears
        // the watched list.
        Interface(out dialogs, out menus);
        GameObject play = menus.menus[(int)MenuType.PLAY];
        // The gravity-control menu (PLAY) and the button-control menu (BUTTON_PLAY) each get their
        // own full set of control buttons.
        foreach (GameObject controls in new[] { play, menus.menus[(int)MenuType.BUTTON_PLAY] })
        {
            Part<TurnLeftButton>(controls, "Left");
            Part<TurnRightButton>(controls, "Right");
            Part<BrakeButton>(controls, "Brake");
            Part<NitrogenButton>(controls, "Nitro");
            UseMissileButton missileButton = Part<UseMissileButton>(controls, "Missile");
            // The missile button's uiButton field points to a UIButton added on the same object.
            missileButton.uiButton = missileButton.gameObject.AddComponent<UIButton>();
            Part<UseWeaponButton>(controls, "Weapon");
            Part<CameraButton>(controls, "Camera");
            Part<PauseButton>(controls, "Pause");
            Part<OptionButton>(controls, "Option").rootController = menus;
            Part<ResetButton>(controls, "Reset");
        }
        // Each control menu gets the mode button that switches away from it: the gravity one on
        // PLAY and the button-mode one on BUTTON_PLAY.
        Part<GravityModeButton>(play, "Mode");
        Part<ButtonModeButton>(menus.menus[(int)MenuType.BUTTON_PLAY], "Mode");
        GameObject options = menus.menus[(int)MenuType.GAME_OPTION];
        Part<ResumeButton>(options, "Resume");
        Part<RestartButton>(options, "Restart");
        Part<BackMainButton>(options, "Back");
        EndCompInfo competition = menus.menus[(int)MenuType.END_COMP].AddComponent<EndCompInfo>();
        // The competition end screen gets two light objects, Light0 and Light1, plus its own back
        // and restart buttons, all as parts of that menu.
        competition.lights = new[] { Part<Transform>(competition.gameObject, "Light0").gameObject, Part<Transform>(competition.gameObject, "Light1").gameObject };
        competition.backButton = Part<BackMainButton>(competition.gameObject, "Back").gameObject;
        competition.restartButton = Part<RestartButton>(competition.gameObject, "Restart").gameObject;
        GameObject rank = menus.menus[(int)MenuType.MUITYPLAY_RANK];
        rank.AddComponent<MuityplayRankBoard>();
        Part<EnterMuityplayRecordButton>(rank, "Results");
        MuityplayRecordBoardController results = menus.menus[(int)MenuType.MUITYPLAY_RECORD].AddComponent<MuityplayRecordBoardController>();
        results.Grid = Grid(results.gameObject, "Rewards");
        // These three buttons call the record board's methods directly through EventDelegates
        // bound to that one board instance.
        Part<UIButton>(results.gameObject, "Back").onClick.Add(new EventDelegate(results.QuitMuityplay));
        Part<UIButton>(results.gameObject, "ChangeMotor").onClick.Add(new EventDelegate(results.ChangeMotor));
        Part<UIButton>(results.gameObject, "Next").onClick.Add(new EventDelegate(results.StartNext));
        GameObject over = menus.menus[(int)MenuType.OVER];
        over.AddComponent<EndLevelInfo>();
        Part<RestartButton>(over, "Restart");
        Part<NextLevelButton>(over, "Next");
        Part<BackMainButton>(over, "Back");

        GameObject hub = new GameObject("PlayExeMessage");
        // The hub stays inactive until the bikes, camera and RacePrepare exist; it is activated
        // after them. Its end board is a watched, hidden child.
        hub.SetActive(false);
        hub.AddComponent<PlayExeMessage>().endBoard = Watch(Child<EndBoard>(hub, "EndBoard")).gameObject;
        // The pause holder's gameDestoryController field is set to a PauseController that lives on
        // a separate object.
        new GameObject("Pause").AddComponent<GameDestoryInstance>().gameDestoryController = new GameObject("PauseController").AddComponent<WelnoVan.PauseController>();
        new GameObject("Seasons").AddComponent<SeasonShowController>();
        GameObject camera = new GameObject("Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<MotorCameraController>();
        // A single cull entry, named "Scenery", with the layer and distance values given here.
        camera.AddComponent<LayerCull>().layercull = new[] { new LayerCull.LayerCullData { name = "Scenery", layer = 8, distance = 300 } };
        // The countdown object is made hidden under a new "Grid" object. It gets three camera
        // places at local positions, and only then is it activated.
        CameraStartPos start = Child<CameraStartPos>(new GameObject("Grid"), "CountDown");
        start.positions = new[] { Place(start.gameObject, "1", new Vector3(0, 2, -6)), Place(start.gameObject, "2", new Vector3(-8, 2, 4)),
            Place(start.gameObject, "3", new Vector3(10, 4, 15)) };
        start.gameObject.SetActive(true);
        MyRaceManager race = new GameObject("MyRaceManager").AddComponent<MyRaceManager>();
        MyRaceAudio audio = race.gameObject.AddComponent<MyRaceAudio>();
        // The background music list holds one clip, the audio's start clip.
        audio.backgroundMusic = new[] { audio.start };
        audio.countDown.gameObject.AddComponent<IsEnableAudio>();

        MotorInfoContainner bikes = new GameObject("Bikes").AddComponent<MotorInfoContainner>();
        // There is one slot per MotorType name, so playerMotors[i] and AiMotors[i] are the
        // player's and an AI's bike of the same type.
        string[] types = Enum.GetNames(typeof(MotorType));
        bikes.playerMotors = new GameObject[types.Length];
        bikes.AiMotors = new GameObject[types.Length];
        // Both prefabs are registered before the Resources.Load calls below ask for them by the
        // same names.
        Host.RegisterPrefab("Missile", prefab => prefab.AddComponent<MissleParent>());
        Host.RegisterPrefab("Rider", prefab =>
        {
            prefab.AddComponent<Animation>();
            prefab.AddComponent<MotorPlayerSkin>().root = Part<Rigidbody>(prefab, "Body").transform;
        });
        GameObject missile = (GameObject)Resources.Load("Missile");
        GameObject rider = (GameObject)Resources.Load("Rider");
        for (int i = 0; i < types.Length; i++)
        {
            // The player's bike gets the missile prefab. The AI's gets null, and Bike uses that
            // null to build an AI bike instead.
            bikes.playerMotors[i] = Bike(bikes.gameObject, types[i], rider, missile);
            bikes.AiMotors[i] = Bike(bikes.gameObject, types[i], rider, null);
        }

        GameObject prepareObject = new GameObject("RacePrepare");
        prepareObject.SetActive(false);
        RacePrepare prepare = prepareObject.AddComponent<RacePrepare>();
        // Two hidden RaceObjects children, Forward and Reverse, are set before RacePrepare's
        // object is activated.
        prepare.raceObjs = new[] { Child<RaceObjects>(prepareObject, "Forward"), Child<RaceObjects>(prepareObject, "Reverse") };
        prepareObject.SetActive(true);
        hub.SetActive(true);

        GameObject track = new GameObject("Track");
        // Each pickup's effect is a separate FollowTrans part on the track, not a child of the
        // pickup.
        Part<Coin>(track, "Coin").effect = Part<FollowTrans>(track, "CoinEffect");
        NitroCan nitroCan = Part<NitroCan>(track, "NitroCan");
        nitroCan.particle = Part<FollowTrans>(track, "NitroEffect");
        nitroCan.gameObject.AddComponent<Collider>();
        Part<AIrRollTrigger>(track, "RollZone");
        Part<AccelerateTrigger>(track, "BoostZone");
        Part<OutSideCheck>(track, "Wall");
        Part<HelpTrigger>(track, "GuideZone");
        // The moving obstacle stands at z = 100, and the plain collider block sits 10 units
        // further along, at z = 110.
        Part<MoveObstacle>(track, "Obstacle").transform.position = new Vector3(20, 0, 100);
        Part<Collider>(track, "Block").transform.position = new Vector3(20, 0, 110);
        Part<ArrowOnWallManager>(track, "Arrows");
        Part<BannerBlink>(track, "Banner");
    }

    /// <summary>A bike of one motor type, as a prefab (hidden): the player's (with its missile) or an AI's.</summary>
    static GameObject Bike(GameObject parent, string type, GameObject rider, GameObject missile)
    {
        // The missile argument alone decides the kind: for a type "A" a non-null missile gives
        // "PlayerA" and null gives "AIA". Child keeps the bike hidden, so it stays an inactive
        // template.
        GameObject bike = Child<Rigidbody>(parent, (missile != null ? "Player" : "AI") + type).gameObject;
        bike.layer = 13;
        bike.AddComponent<Collider>();
        bike.AddComponent<AudioSource>();
        bike.AddComponent<IsEnableAudio>();
        bike.AddComponent<MotorControl>();
        if (missile != null)
        {
            // Only the player's bike gets the "Player" tag and a MotorInputPlayer. AI bikes get a
            // MotorInput instead.
            bike.tag = "Player";
            MotorInputPlayer input = bike.AddComponent<MotorInputPlayer>();
            input.missile = missile;
            // One missile start point, 2 units ahead of the bike along its local z axis.
            input.missileStartPoint = new[] { Place(bike, "MissileStart", new Vector3(0, 0, 2)) };
            // The steering curve has two keys: it maps -1 to -1 and 1 to 1.
            input.steerCurve = new AnimationCurve(new Keyframe(-1, -1), new Keyframe(1, 1));
        }
        else
        {
            bike.AddComponent<MotorInput>();
        }
        // Every bike, player or AI, gets a Seat part that holds the same Rider prefab.
        Part<MotorPlayerSkinController>(bike, "Seat").playerPrefab = rider;
        return bike;
    }

    /// <summary>A place in the scene: an empty child object at this local position.</summary>
    static Transform Place(GameObject parent, string name, Vector3 position)
    {
        // The parent is set before localPosition, so the position is taken relative to the parent.
        Transform place = new GameObject(name).transform;
        place.parent = parent.transform;
        place.localPosition = position;
        return place;
    }
    static AllMissionsController AllMissions;

    /// <summary>
    /// Missions (their figures and the weekly sign-in's from the Missions data file), the sign-in board and the
    /// mission and notice buttons on the main menu, the exchange-code and prize-address dialogs, the event centre
    /// with its detail panel, the notice dialog, and the prefabs their lists are made of.
    /// </summary>
    static void Missions(GameObject[] dialogs, GameObject[] menus)
    {
        // Missions.json is read from the host's resources folder each time the menu scene is
        // built.
        JObject data = JObject.Parse(File.ReadAllText(Path.Combine(Host.ResourcesPath, "Missions.json")));
        GameObject root = new GameObject("AllMissions");
        root.SetActive(false);
        // The root stays inactive here. Menu activates it only after MenuUIManager is active.
        AllMissions = root.AddComponent<AllMissionsController>();
        AllMissions.addUpMissions = Figures<MissionData>(root, data["addUpMissions"]);
        AllMissions.dailyMissions = Part<DailyMissions>(root, "Daily");
        AllMissions.dailyMissions.dailyMissionDatas = Figures<MissionData>(AllMissions.dailyMissions.gameObject, data["dailyMissions"]);
        GameObject missionMenu = menus[(int)MenuType.MISSION];
        // Rows are the cumulative missions plus three daily ones. With 5 cumulative missions, rows
        // Mission0 to Mission4 get missionData and missionIndex -5 to -1. Mission5 to Mission7 get
        // null data and missionIndex 0, 1 and 2, which index the daily missions.
        for (int i = 0; i < AllMissions.addUpMissions.Length + 3; i++)
        {
            MissionShowController row = Part<MissionShowController>(missionMenu, "Mission" + i);
            row.missionData = i < AllMissions.addUpMissions.Length ? AllMissions.addUpMissions[i] : null;
            row.missionIndex = i - AllMissions.addUpMissions.Length;
            row.dailyMissions = AllMissions.dailyMissions;
            row.propSelectedInfo = PropSelectedInfo;
        }
        GameObject main = menus[(int)MenuType.MAIN];
        Part<MissionButton>(main, "Missions").missionController = AllMissions;
        GameObject signIn = Part<RewardDialog>(main, "SignIn").gameObject;
        // Builds one RewardReceiveButon per sign-in entry under the sign-in board, each filled
        // from its entry.
        Figures<RewardReceiveButon>(signIn, data["signIn"]);
        Part<ShowNoticeInfoButton>(main, "Notices");
        Part<ExchangeButton>(main, "Exchange");

        Part<ExchangeInputOKButton>(dialogs[(int)DialogType.ExchangeInput], "OK");
        ExchangeRewardDialog rewards = dialogs[(int)DialogType.ExchangeReward].AddComponent<ExchangeRewardDialog>();
        rewards.grid = Part<UIBetterGrid>(rewards.gameObject, "Grid").gameObject;
        Part<ExchangeRewardInputOKButton>(dialogs[(int)DialogType.ExchangeCompetitionReward], "OK");

        new GameObject("ActivityCenter").AddComponent<ActivityCenterController>();
        ChildActivityController detail = new GameObject("ActivityDetail").AddComponent<ChildActivityController>();
        // The detail controller is tagged so it can be found by tag.
        detail.tag = "ChildActivityController";
        detail.ChildActivityGrid = Part<UITable>(detail.gameObject, "Grid").gameObject;
        Part<UIScrollBar>(detail.gameObject, "Scroll");
        Host.RegisterPrefab("ActivityController", prefab =>
        {
            ActivityController row = prefab.AddComponent<ActivityController>();
            // Each activity row holds three child objects: its background, its selected background
            // and its "New" marker.
            row.ButtonMessage = new ButtonShowMessage { BG = Part<Transform>(prefab, "BG").gameObject,
                SelectedBG = Part<Transform>(prefab, "SelectedBG").gameObject, New = Part<Transform>(prefab, "New").gameObject };
        });
        Host.RegisterPrefab("ChildActivityShowMessages", prefab => prefab.AddComponent<ChildActivityShowMessages>());
        Host.RegisterPrefab("ChildActivityReward", prefab => prefab.AddComponent<ChildActivityReward>());

        dialogs[(int)DialogType.NoticeInfo].AddComponent<NoticeInfoDialogController>();
        Part<CloseNoticeInfoButton>(dialogs[(int)DialogType.NoticeInfo], "Close");
        Host.RegisterPrefab("NoticeInfoTitleButton", prefab => prefab.AddComponent<NoticeInfoTitleButton>());
    }

    /// <summary>One child component per entry of a data file's list, its fields filled from the entry.</summary>
    static T[] Figures<T>(GameObject parent, JToken list) where T : Component
    {
        List<T> parts = new List<T>();
        // Part names count up per type, such as "MissionData0" and "MissionData1". An empty list
        // gives an empty array.
        foreach (JToken figures in list)
        {
            T part = Part<T>(parent, typeof(T).Name + parts.Count);
            // Json.NET copies each property of the entry onto the member of the component with the
            // matching name.
            JsonConvert.PopulateObject(figures.ToString(), part);
            parts.Add(part);
        }
        return parts.ToArray();
    }

    /// <summary>
    /// The lottery: its draw buttons with their prices and weighted prize tables (the Lottery data file), the free
    /// draws, the prize reveal and its prize prefab, the motor-won dialog, the tabs, the prize table and the card
    /// flip; the lottery button with its free-draw dot on the main menu.
    /// </summary>
    static void Lottery(GameObject[] dialogs, MenuRootController menus)
    {
        Part<LotteryButton>(menus.menus[(int)MenuType.MAIN], "Lottery");
        GameObject board = menus.menus[(int)MenuType.LOTTERY];
        LotteryController lottery = board.AddComponent<LotteryController>();
        JObject data = JObject.Parse(File.ReadAllText(Path.Combine(Host.ResourcesPath, "Lottery.json")));
        Dictionary<string, LotteryStartButton> buttons = new Dictionary<string, LotteryStartButton>();
        // Each button is named after its entry's "name" and filled from the entry. Its prize table
        // is the entry of "tables" named by the entry's "table" key.
        foreach (JObject figures in data["buttons"])
        {
            LotteryStartButton button = Part<LotteryStartButton>(board, (string)figures["name"]);
            JsonConvert.PopulateObject(figures.ToString(), button);
            button.lotteryDatas = data["tables"][(string)figures["table"]].ToObject<LotteryData[]>();
            button.lotteryController = lottery;
            // Buttons are keyed by name, so a later entry with the same name replaces the earlier
            // one in this dictionary.
            buttons[button.name] = button;
        }
        // These lookups, and the ten-draw ones below, throw KeyNotFoundException if the Lottery
        // data has no button by that name.
        lottery.GoldLotteryFree = buttons["GoldFree"].gameObject;
        lottery.GoldLottryOne = buttons["GoldOne"].gameObject;
        lottery.DiamondLotteryFree = buttons["DiamondFree"].gameObject;
        lottery.DiamondLotteryOne = buttons["DiamondOne"].gameObject;
        LotteryBoardController tabs = board.AddComponent<LotteryBoardController>();
        tabs.rootController = menus;
        tabs.toggles = new[] { Part<UIToggle>(board, "DiamondTab"), Part<UIToggle>(board, "GoldTab") };
        // The shown prize table comes from the GoldOne button's data, with one panel per prize
        // named by its lotteryIndex.
        foreach (LotteryData prize in buttons["GoldOne"].lotteryDatas)
        {
            Part<LotteryShowController>(board, "Prize" + prize.lotteryIndex).lotteryData = prize;
        }
        Part<ItemLotteryAnimation>(board, "Card");

        LotteryAwardShowController reveal = dialogs[(int)DialogType.LotteryAwardShowDialog].AddComponent<LotteryAwardShowController>();
        // The reveal dialog is linked to the two ten-draw buttons.
        reveal.goldLotteryStartButton = buttons["GoldTen"];
        reveal.diamondLotteryStartButton = buttons["DiamondTen"];
        dialogs[(int)DialogType.LotteryGetMotorDialog].AddComponent<LotteryGetMotorDialog>();
        Host.RegisterPrefab("LotteryAwardData", prefab =>
        {
            LotteryAwardDataController prize = prefab.AddComponent<LotteryAwardDataController>();
            prefab.AddComponent<LotteryItemAnimation>().dataController = prize;
        });
    }
    static SeasonShowController Seasons;

    /// <summary>
    /// The main menu, the options and back buttons, and the level screens: the seasons and levels (loaded from the
    /// Levels data file by SeasonShowController), a select button per level and an unlock button per season on the
    /// level menu (it shows every season at once: the season whose unlock button is tapped is the shown one), the
    /// selected level's card with its unlock button on the level info menu, the start buttons.
    /// </summary>
    static void Levels(MenuRootController menus)
    {
        GameObject main = menus.menus[(int)MenuType.MAIN];
        main.AddComponent<MainBoard>();
        Part<OptionButton>(main, "Option").rootController = menus;
        // TopBoard is found by name, so Store must have created it earlier in Menu. The back
        // button is a part of its goBackButton object.
        Part<BackButton>(GameObject.Find("TopBoard").GetComponent<TopBoardController>().goBackButton, "Back");

        // The loop right below reads seasons just after AddComponent, so the list must already be
        // filled once the controller has been added.
        Seasons = new GameObject("Seasons").AddComponent<SeasonShowController>();
        GameObject levelMenu = menus.menus[(int)MenuType.LEVEL];
        foreach (SeasonData season in Seasons.seasons)
        {
            foreach (LevelData level in season.GetComponentsInChildren<LevelData>())
            {
                // Names join the season and level indices: season 1, level 3 gives "Level1_3".
                LevelSelectButton select = Part<LevelSelectButton>(levelMenu, "Level" + season.seasonIndex + "_" + level.levelIndex);
                select.gameObject.AddComponent<UISprite>();
                select.uiButton = select.gameObject.AddComponent<UIButton>();
                select.seasonData = season;
                select.leveData = level;
            }
            // Only locked seasons get an unlock button.
            if (season.isLock)
            {
                UnLockSeasonButton unlock = Part<UnLockSeasonButton>(levelMenu, "UnlockSeason" + season.seasonIndex);
                unlock.seasonData = season;
                unlock.uiButton = unlock.gameObject.AddComponent<UIButton>();
                // Since C# 5, each foreach pass gets its own season variable, so every button's
                // lambda selects the season it was made for, not the last one in the list.
                unlock.uiButton.onClick.Add(new EventDelegate(() => Seasons.Select(season.seasonIndex)));
                unlock.seasonLockInfo = Part<SeasonLockInfo>(unlock.gameObject, "Lock");
            }
        }
        GameObject levelInfo = menus.menus[(int)MenuType.LEVEL_INFO];
        LevelInfo card = levelInfo.AddComponent<LevelInfo>();
        UnLockLevelButton unlockLevel = Part<UnLockLevelButton>(levelInfo, "UnlockLevel");
        unlockLevel.levelInfo = card;
        // The card's lock tag is a part of the unlock-level button, so the two show together.
        card.lockTag = Part<MotorLockTag>(unlockLevel.gameObject, "Lock");
        Part<StartButton>(levelInfo, "Start");
        Part<StartButton>(menus.menus[(int)MenuType.PROP], "Start");
    }
    static StoreBoardController StoreBoard;

    static SpreeItem Item(SpreeType type, int count) { return new SpreeItem { type = type, count = count }; }

    /// <summary>Room for a pack's items on a dialog: icon, count and gift tag each.</summary>
    static SpreeContainer[] Containers(GameObject dialog, int count)
    {
        SpreeContainer[] containers = new SpreeContainer[count];
        for (int i = 0; i < count; i++)
        {
            containers[i] = new SpreeContainer { iconSprite = Part<UISprite>(dialog, "Icon" + i), countLabel = Part<UILabel>(dialog, "Count" + i),
                handselTag = Part<Transform>(dialog, "Gift" + i).gameObject };
        }
        return containers;
    }

    /// <summary>
    /// The store: its tabs, the diamond packs (real money), the gold packs (diamonds), the gift packs with the
    /// contents Interface grants for each, the shortage dialogs, the promotions, the balance header, and the
    /// Confirm dialog that finishes a purchase waiting for diamonds (DiamondBuyQueue).
    /// </summary>
    static void Store(GameObject[] dialogs, GameObject[] menus)
    {
        GameObject store = menus[(int)MenuType.STORE];
        StoreBoard = store.AddComponent<StoreBoardController>();
        StoreBoard.toggles = new UIToggle[4];
        // Four tabs, Tab0 to Tab3, in this order.
        for (int i = 0; i < 4; i++) StoreBoard.toggles[i] = Part<UIToggle>(store, "Tab" + i);
        // The two arrays are matched by index. Pack i costs yuan[i] and gives diamondGifts[i]
        // extra diamonds; pack 0 has no gift, so its gift type is None.
        int[] yuan = { 6, 12, 30, 68 }, diamondGifts = { 0, 20, 80, 240 };
        BuyDiamondButton[] diamondPacks = new BuyDiamondButton[yuan.Length];
        for (int i = 0; i < yuan.Length; i++)
        {
            diamondPacks[i] = Part<BuyDiamondButton>(store, "DiamondPack" + i);
            // The pay code is "3" plus the two-digit index, so pack 2 gets "302".
            diamondPacks[i].payCost = Cost(CostType.Yuan, yuan[i], "3" + i.ToString("D2"));
            diamondPacks[i].handselCost = Cost(i == 0 ? CostType.None : CostType.Diamond, diamondGifts[i]);
        }
        // Gold packs are matched by index in the same way: pack i costs diamonds[i] and gives
        // goldGifts[i] extra gold, with no gift for pack 0.
        int[] diamonds = { 10, 30, 60, 120 }, goldGifts = { 0, 200, 600, 1500 };
        BuyGoldButton[] goldPacks = new BuyGoldButton[diamonds.Length];
        for (int i = 0; i < diamonds.Length; i++)
        {
            goldPacks[i] = Part<BuyGoldButton>(store, "GoldPack" + i);
            goldPacks[i].payCost = Cost(CostType.Diamond, diamonds[i]);
            goldPacks[i].handselCost = Cost(i == 0 ? CostType.None : CostType.Gold, goldGifts[i]);
        }
        // The shortage dialogs get the same pack buttons as the store, not copies of them.
        dialogs[(int)DialogType.GoldDeficiency].AddComponent<GoldDeficiencyDialog>().BuyGoldInfos = goldPacks;
        dialogs[(int)DialogType.DiamondDeficiency].AddComponent<DiamondDeficiencyDialog>().BuyDiamondInfos = diamondPacks;
        MissileDeficiencyDialog missiles = dialogs[(int)DialogType.MissileDeficiency].AddComponent<MissileDeficiencyDialog>();
        missiles.costInfo = Cost(CostType.Diamond, 10);
        missiles.missileCount = 5;

        // Each row holds the dialog type, the price in yuan, the original price, and the items.
        // Every row has at most four items, which matches the four containers on the success
        // dialog.
        object[][] packs =
        {
            new object[] { DialogType.FirstSpree, 0, 0, new[] { Item(SpreeType.Diamond, 288), Item(SpreeType.Gold, 9999), Item(SpreeType.Prop_StartSprint, 20), Item(SpreeType.Prop_Missile, 20) } },
            new object[] { DialogType.BigSpree, 30, 100, new[] { Item(SpreeType.Diamond, 399), Item(SpreeType.Gold, 15999), Item(SpreeType.Prop_Missile, 150), Item(SpreeType.Weapon_Cactus, 150) } },
            new object[] { DialogType.ValueSpree, 10, 40, new[] { Item(SpreeType.Weapon_Cactus, 40), Item(SpreeType.Prop_StartSprint, 40), Item(SpreeType.Prop_Performance, 40), Item(SpreeType.Prop_Missile, 40) } },
            new object[] { DialogType.BlessSpree, 0, 2, new[] { Item(SpreeType.Diamond, 10), Item(SpreeType.Gold, 99), Item(SpreeType.Weapon_Cactus, 1), Item(SpreeType.Prop_Missile, 1) } },
            new object[] { DialogType.GoldSpree, 20, 60, new[] { Item(SpreeType.Gold, 29999), Item(SpreeType.Prop_Reserve, 15), Item(SpreeType.Prop_StartSprint, 10), Item(SpreeType.Prop_Shield, 10) } },
            new object[] { DialogType.MissileSpree, 10, 30, new[] { Item(SpreeType.Prop_Missile, 65), Item(SpreeType.Prop_Shield, 25), Item(SpreeType.Prop_RevivalSprint, 25) } },
            new object[] { DialogType.WeaponSpree, 15, 45, new[] { Item(SpreeType.Gold, 5999), Item(SpreeType.Weapon_Cactus, 30), Item(SpreeType.Weapon_Bat, 30), Item(SpreeType.Weapon_Chain, 30) } },
            new object[] { DialogType.MotorASpree, 20, 60, new[] { Item(SpreeType.Motor, 7), Item(SpreeType.Prop_Missile, 10), Item(SpreeType.Prop_StartSprint, 10), Item(SpreeType.Prop_Shield, 10) } },
            new object[] { DialogType.MotorSSpree, 30, 90, new[] { Item(SpreeType.Motor, 9), Item(SpreeType.Prop_Missile, 15), Item(SpreeType.Prop_Reserve, 15), Item(SpreeType.Prop_Performance, 15) } },
        };
        foreach (object[] pack in packs)
        {
            DialogType type = (DialogType)pack[0];
            GameObject dialog = dialogs[(int)type];
            SpreeData spree = dialog.AddComponent<SpreeData>();
            // The pay code is "2" plus the dialog type's value in two digits, so a type whose
            // value is 7 gets "207".
            spree.buyCost = Cost(CostType.Yuan, (int)pack[1], "2" + ((int)type).ToString("D2"));
            spree.originCost = (int)pack[2];
            spree.items = (SpreeItem[])pack[3];
            // One container per item, so each item's icon, count and gift tag have their own parts
            // on the dialog.
            spree.containers = Containers(dialog, spree.items.Length);
            // The first-recharge gift is opened only by FirstSpreeButton, which hides it once received.
            if (type == DialogType.FirstSpree) continue;
            // The store button is named after the type, such as "BigSpreeButton". The main menu
            // gets a separate part with the same name below.
            BuySpreeButton button = Part<BuySpreeButton>(store, type + "Button");
            button.spreeType = type;
            button.spreeData = spree;
        }
        // The receive button reads the SpreeData that the loop above added to the first-recharge
        // dialog.
        Part<FirstSpreeReceiveButton>(dialogs[(int)DialogType.FirstSpree], "Receive").spreeData = dialogs[(int)DialogType.FirstSpree].GetComponent<SpreeData>();
        Part<FirstSpreeButton>(store, "FirstSpreeButton");
        Part<BigSpreeButton>(menus[(int)MenuType.MAIN], "BigSpreeButton");
        Part<ValueSpreeButton>(menus[(int)MenuType.MAIN], "ValueSpreeButton");
        GameObject success = dialogs[(int)DialogType.SpreeSuccess];
        success.AddComponent<SpreeSuccessDialog>().containers = Containers(success, 4);

        Part<DiamondPromoController>(store, "DiamondPromo");
        Part<BuyGoldGiveMotorButton>(menus[(int)MenuType.GARAGE], "GoldGiveMotor");
        // MotorPromo.instance refers to the MotorPromo that Garage created earlier in Menu.
        GameObject promo = MotorPromo.instance.promoDialog;
        BuyMotorButton promoBuy = Part<BuyMotorButton>(promo, "Buy");
        promoBuy.motorLockTag = Part<MotorLockTag>(promoBuy.gameObject, "Lock");

        GameObject top = new GameObject("TopBoard");
        // The top board is built inactive so its parts exist before its controller wakes. Its
        // goTypeInfo object gets the TypeInfoController.
        top.SetActive(false);
        top.AddComponent<TopBoardController>().goTypeInfo.AddComponent<TypeInfoController>();
        Part<OpenDiamondButton>(top, "OpenDiamond").gameObject.AddComponent<UIButton>();
        Part<OpenGoldButton>(top, "OpenGold").gameObject.AddComponent<UIButton>();
        Part<StoreButton>(top, "Store");
        top.SetActive(true);

        UIButton ok = Part<UIButton>(dialogs[(int)DialogType.Confirm], "OK");
        // DiamondBuyQueue.instance is looked up only when OK is clicked. That queue is created
        // later in Menu, after Store has returned.
        ok.onClick.Add(new EventDelegate(() => DiamondBuyQueue.instance.DoDiamondBuy()));
    }

    /// <summary>
    /// The user centre's screen and dialogs: the figures, the player header on the main menu, the avatars, the
    /// nickname (a rename costs 10 diamonds), about and feedback on the options menu.
    /// </summary>
    static void UserCentre(GameObject[] dialogs, GameObject[] menus)
    {
        menus[(int)MenuType.USER_CENTER].AddComponent<UserCenterController>();
        menus[(int)MenuType.MAIN].AddComponent<UserInfo>();
        GameObject pictures = dialogs[(int)DialogType.EditUserPicture];
        // Eight avatars, Icon0 to Icon7, and each one's iconId equals its index.
        for (int i = 0; i < 8; i++)
        {
            Part<EditUserPicture>(pictures, "Icon" + i).iconId = i;
        }
        Part<EditUserPictureOKButton>(pictures, "OK");
        GameObject nickname = dialogs[(int)DialogType.EditUserNickname];
        NickNameOKButton ok = Part<NickNameOKButton>(nickname, "OK");
        ok.costInfo = Cost(CostType.Diamond, 10);
        // The random-name button writes into the same nickname input object that the OK button
        // reads.
        Part<RandomNicknameButton>(nickname, "Random").inputText = ok.nickName;
        dialogs[(int)DialogType.ChangeNicknameConfirm].AddComponent<ChangeNicknameConfirmDialog>();
        Part<AboutInfo>(menus[(int)MenuType.OPTION], "About");
        Part<FeedBackButton>(menus[(int)MenuType.OPTION], "FeedBack");
    }

    /// <summary>
    /// The pay code defaults to empty, as it is for gold and diamond prices.
    /// </summary>
    static CostInfo Cost(CostType type, int value, string payCode = "")
    {
        return new CostInfo { type = type, value = value, payCode = payCode };
    }

    /// <summary>
    /// The garage as the scene holds it: the 14 motors (their grade and the prices the motor table doesn't hold;
    /// the rest comes from the table), the weapons and the props with their prices.
    /// </summary>
    static void Garage()
    {
        // Fourteen motors with their grades. Each price scales with grade + 1: for grade 3 (motor
        // 7), hiring costs 1200 gold, a full upgrade 80 diamonds, the gift 40 diamonds and the
        // promotion 24 yuan, with pay code "107".
        int[] grades = { 0, 0, 1, 1, 1, 2, 2, 3, 3, 3, 4, 4, 4, 5 };
        GameObject garage = new GameObject("MotorShow");
        garage.SetActive(false);
        MotorShowController show = garage.AddComponent<MotorShowController>();
        show.BackupMotors = new GameObject[grades.Length];
        for (int i = 0; i < grades.Length; i++)
        {
            MotorData motor = Part<MotorData>(garage, "Motor" + i);
            motor.motorIndex = i;
            motor.motorGrade = grades[i];
            motor.hiredCost = Cost(CostType.Gold, 300 * (grades[i] + 1));
            motor.allUpdateCost = Cost(CostType.Diamond, 20 * (grades[i] + 1));
            motor.handselCost = Cost(CostType.Diamond, 10 * (grades[i] + 1));
            motor.promoCost = Cost(CostType.Yuan, 6 * (grades[i] + 1), "1" + i.ToString("D2"));
            show.BackupMotors[i] = motor.gameObject;
        }
        garage.SetActive(true);
        // One index point per motor, in the same order as the motors.
        MotorIndexPoints points = new GameObject("MotorIndexPoints").AddComponent<MotorIndexPoints>();
        points.points = new UISprite[grades.Length];
        for (int i = 0; i < grades.Length; i++)
        {
            points.points[i] = Part<UISprite>(points.gameObject, "Point" + i);
        }
        new GameObject("MotorCamera").AddComponent<MotorCameraController>();
        MotorPromo promo = new GameObject("MotorPromo").AddComponent<MotorPromo>();
        // The promotion dialog is a watched, hidden child. Store adds its buy button through
        // MotorPromo.instance.
        promo.promoDialog = Watch(Child<MotorPromoDialog>(promo.gameObject, "MotorPromoDialog")).gameObject;

        GameObject weaponRoot = new GameObject("WeaponSelect");
        weaponRoot.SetActive(false);
        WeaponSelectController weapons = weaponRoot.AddComponent<WeaponSelectController>();
        // The weapon display names, costs and WeaponType values are matched by index: weapon i has
        // type (WeaponType)i and damage 10 × (i + 1), from 10 up to 40.
        string[] weaponNames = { "靴子", "棒球棍", "链条", "仙人掌" };
        CostInfo[] weaponCosts = { Cost(CostType.Gold, 0), Cost(CostType.Gold, 800), Cost(CostType.Gold, 1500), Cost(CostType.Diamond, 20) };
        weapons.weapons = new WeaponData[weaponNames.Length];
        for (int i = 0; i < weaponNames.Length; i++)
        {
            WeaponData weapon = Part<WeaponData>(weaponRoot, "Weapon" + i);
            weapon.weaponIndex = i;
            weapon.weaponName = weaponNames[i];
            weapon.type = (WeaponType)i;
            weapon.buyCost = weaponCosts[i];
            weapon.damageValue = 10 * (i + 1);
            weapons.weapons[i] = weapon;
        }
        weaponRoot.SetActive(true);

        GameObject propRoot = new GameObject("PropSelected");
        propRoot.SetActive(false);
        PropSelectedInfo = propRoot.AddComponent<PropSelectedInfo>();
        PropSelectedInfo.weaponController = weapons;
        // The three arrays are matched by index. Prop i has type types[i], value values[i] and
        // cost propCosts[i]; the Reserve prop at index 2, for example, has value 2 and costs 600
        // gold.
        PropType[] types = { PropType.None, PropType.StartSprint, PropType.Reserve, PropType.Shield, PropType.RevivalSprint, PropType.Performance, PropType.Missile };
        float[] values = { 0, 3, 2, 0, 3, 10, 0 };
        CostInfo[] propCosts = { Cost(CostType.Gold, 350), Cost(CostType.Gold, 500), Cost(CostType.Gold, 600), Cost(CostType.Diamond, 5),
            Cost(CostType.Gold, 400), Cost(CostType.Diamond, 8), Cost(CostType.Diamond, 5) };
        PropSelectedInfo.propDatas = new PropData[types.Length];
        for (int i = 0; i < types.Length; i++)
        {
            PropData prop = Part<PropData>(propRoot, "Prop" + i);
            prop.propIndex = i;
            prop.propInfo = new PropInfo { type = types[i], value = values[i] };
            prop.buyCost = propCosts[i];
            PropSelectedInfo.propDatas[i] = prop;
        }
        // Activated only after every PropData and the weapon controller are set.
        propRoot.SetActive(true);
    }

    /// <summary>One hidden panel per member of the enum, at the member's index.</summary>
    static GameObject[] Panels(GameObject parent, Type names)
    {
        // Each panel goes to its member's value, in an array with one slot per name. This needs
        // the members to be numbered 0 up to count − 1.
        string[] members = Enum.GetNames(names);
        GameObject[] panels = new GameObject[members.Length];
        for (int i = 0; i < members.Length; i++)
        {
            panels[(int)Enum.Parse(names, members[i])] = Panel(parent, members[i]);
        }
        return panels;
    }
}
