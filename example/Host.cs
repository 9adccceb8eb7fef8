// The engine's part that Unity plays for the game: builds each scene in code when it loads, with
// the game's components wired as the scene would wire them, and passes on typed input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Platformer;
using SWS;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Each scene is built by the entry in scenes that the sceneLoaded handler added by Boot picks,
    /// and Run turns each typed command into at most one engine frame, whose effect lands in that
    /// frame's input phase, between Start and Update. Boot has to come before any Run, since
    /// without its handler a loaded scene gets no objects of its own.
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// Serves both as the scene Boot loads and as a key in scenes, so the two stay in step when
        /// it changes.
        /// </summary>
        public const string FirstScene = "Splash";

        /// <summary>The bools that the dragon's animator controller declares.</summary>
        static readonly string[] AnimatorBools = { "IsWalking", "IsRunning", "IsFlying" };

        /// <summary>
        /// Keys match scene names in any letter case, so a load of "gameplay" also runs GamePlay. A
        /// loaded name with no entry builds nothing: Load has already removed every root object not
        /// kept by DontDestroyOnLoad, so only the kept objects are left.
        /// </summary>
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase)
        {
            [FirstScene] = Splash,
            ["MainMenu"] = MainMenu,
            ["InventoryScene"] = InventoryScene,
            ["GamePlay"] = GamePlay,
        };

        /// <summary>Starts the game at its first scene.</summary>
        public static void Boot()
        {
            // Set before the first frame, so components that read the identifier in Awake or Start
            // already see it.
            Application.identifier = "com.example.platformer";
            // The handler must be in place before the first load completes at the end of
            // Engine.Frame. Engine.Reset clears sceneLoaded, so Boot after a reset adds it afresh;
            // a second Boot without a reset adds a second handler, and each scene would then be
            // built twice.
            SceneManager.sceneLoaded += (scene, mode) =>
            {
                Console.WriteLine("Scene " + scene.name);
                // The name is printed for every load, whether or not a builder exists for it.
                if (scenes.TryGetValue(scene.name, out Action build))
                {
                    build();
                }
            };
            // LoadScene only queues the name; the frame below ends by building Splash and calling
            // Awake on its components, while their Start waits for the next frame, which is the
            // one the first command runs.
            SceneManager.LoadScene(FirstScene);
            Engine.Frame();
        }

        /// <summary>
        /// One line of input: tap Component.Method [int], enter|exit object other,
        /// mouse x y down|move|up, slide object value, wait seconds, or look. Each but wait and look
        /// is handled in a frame of its own.
        /// </summary>
        public static void Run(string line)
        {
            // Dropping empty entries lets words be separated by several spaces; a blank line
            // yields no words, so FirstOrDefault gives null and no frame runs. Tabs are not
            // separators.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            Action input = null;
            try
            {
                switch (words.FirstOrDefault())
                {
                    case null:
                        return;
                    case "tap":
                        // Every word after the target is parsed now, inside the try, so "tap
                        // Name.Method 2 x" prints Cannot read, while "tap Name.Method 2" passes
                        // one boxed 2 and Tap then wants a method with exactly one parameter.
                        object[] args = words.Skip(2).Select(int.Parse).Cast<object>().ToArray();
                        input = () => Tap(words[1], args);
                        break;
                    case "enter":
                    case "exit":
                        // Both names are read here, inside the try, so a command missing one
                        // prints Cannot read instead of running a frame.
                        string message = words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", name = words[1], other = words[2];
                        input = () => Touch(message, name, other);
                        break;
                    case "mouse":
                        // The pointer position and the press are set before Frame runs, and input
                        // stays null. Any fourth word other than move or down counts as a release:
                        // "mouse 10 20 up" calls Press(false).
                        Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                        if (words[3] != "move")
                        {
                            Input.Press(words[3] == "down");
                        }
                        break;
                    case "slide":
                        // The slider is looked up before the value is parsed and checked only
                        // after, so "slide Missing abc" prints Cannot read rather than No slider.
                        // Find sees only active objects, so a slider inside an inactive dialog
                        // such as Settings is not found.
                        Slider slider = Find(words[1])?.GetComponent<Slider>();
                        float value = Number(words[2]);
                        if (slider == null)
                        {
                            Console.WriteLine("No slider " + words[1]);
                            return;
                        }
                        // The value is set in the frame's input phase, after Start and before
                        // Update.
                        input = () => slider.value = value;
                        break;
                    case "wait":
                        // Engine.Run runs Math.Round(seconds / 0.02) frames with no input, so
                        // "wait 1" is 50 frames and "wait 0.001" none. The count ignores
                        // Time.timeScale, which scales only each frame's deltaTime.
                        Engine.Run(Number(words[1]));
                        return;
                    case "look":
                        // look runs no frame; it prints the skybox when one is set, then every
                        // active root object with its active children.
                        if (RenderSettings.skybox != null)
                        {
                            Console.WriteLine("Skybox " + RenderSettings.skybox.name);
                        }
                        // Roots are objects without a parent, taken in creation order; Look
                        // descends into children itself.
                        Look(Engine.Objects.Where(o => o.transform.parent == null), 0);
                        return;
                    default:
                        Console.WriteLine("Unknown command: " + line);
                        return;
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
            {
                Console.WriteLine("Cannot read: " + line);
                return;
            }
            // Each command that gets this far runs exactly one frame; for mouse, input is null and
            // the frame runs Start and Update with no input action.
            Engine.Frame(input);
        }

        /// <summary>
        /// Invariant culture keeps the decimal point a dot whatever the machine's locale, so "0.5"
        /// always reads as one half.
        /// </summary>
        static float Number(string word)
        {
            return float.Parse(word, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// At most two decimals and no trailing zeros: 2f gives "2", 1.5f gives "1.5", 0.333f gives
        /// "0.33".
        /// </summary>
        static string Number(float number)
        {
            return number.ToString("0.##", CultureInfo.InvariantCulture);
        }

        /// <summary>Calls a public method on the active component of that type, as a UI button wired to it would.</summary>
        static void Tap(string target, object[] args)
        {
            string[] parts = target.Split('.');
            // The type is matched by its simple name, without namespace, on components of active
            // objects in creation order, and the first match wins; whether the component is
            // enabled is not checked. Only public methods are found, by the text after the last
            // dot.
            MonoBehaviour component = Engine.Objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.GetComponents<MonoBehaviour>()).FirstOrDefault(c => c.GetType().Name == parts[0]);
            MethodInfo method = component?.GetType().GetMethod(parts.Last());
            // A missing component, a missing method or a wrong count of numbers prints Not found
            // and calls nothing; the frame still runs.
            if (method == null || method.GetParameters().Length != args.Length)
            {
                Console.WriteLine("Not found: " + target + " " + string.Join(" ", args));
                return;
            }
            // Engine.Call looks the method up again by name and prints any exception the method
            // throws without stopping play.
            Engine.Call(component, method.Name, args);
        }

        /// <summary>The trigger message for other's collider on the object, when both colliders are on.</summary>
        static void Touch(string message, string name, string otherName)
        {
            // Only the object named first gets the message, through SendMessage to each of its
            // components that has the method; the other object receives nothing. isTrigger is not
            // checked, only that both colliders exist and are enabled.
            GameObject target = Find(name), other = Find(otherName);
            Collider collider = target?.GetComponent<Collider>(), otherCollider = other?.GetComponent<Collider>();
            if (collider == null || otherCollider == null || !collider.enabled || !otherCollider.enabled)
            {
                Console.WriteLine("No trigger between " + name + " and " + otherName);
                return;
            }
            target.SendMessage(message, otherCollider);
        }

        /// <summary>
        /// The first active object of that exact name in creation order; inactive objects, and
        /// those under an inactive parent, are never returned.
        /// </summary>
        static GameObject Find(string name)
        {
            return Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        static void Look(IEnumerable<GameObject> objects, int depth)
        {
            // Each level is indented two spaces more than its parent. Filtering on activeSelf is
            // enough because Look descends only into objects it printed, so every parent here is
            // already active.
            foreach (GameObject go in objects.Where(o => o.activeSelf))
            {
                Text text = go.GetComponent<Text>();
                Console.WriteLine(new string(' ', depth * 2) + go.name + Shown(go) + (text == null ? string.Empty : ": " + text.text));
                Look(Enumerable.Range(0, go.transform.childCount).Select(i => go.transform.GetChild(i).gameObject), depth + 1);
            }
        }

        /// <summary>What the screen would show of the object beyond its name, where there is something to show.</summary>
        static string Shown(GameObject go)
        {
            // Parts follow a fixed order, position, yaw, animator, body, camera, volume, slider
            // value, each left out when it has nothing to show. For Start2.3 in GamePlay, at (30,
            // 0, 10) and turned 30 degrees, this gives " (30, 0, 10) yaw 30".
            Vector3 p = go.transform.position;
            Quaternion q = go.transform.rotation;
            // Yaw about the vertical axis in whole degrees: for Quaternion.Euler(0, 10, 0), x and
            // z are 0, w is cos 5° and y is sin 5°, so atan2(sin 10°, cos 10°) gives 10.
            float yaw = (float)Math.Round(Math.Atan2(2 * (q.x * q.z + q.w * q.y), 1 - 2 * (q.x * q.x + q.y * q.y)) * 180 / Math.PI);
            Animator animator = go.GetComponent<Animator>();
            // An animator lists only those AnimatorBools that are true; a rigidbody shows
            // kinematic if set, else gravity if on, else nothing, so GamePlay's GravityOn block
            // shows kinematic and its Rock shows nothing.
            Rigidbody body = go.GetComponent<Rigidbody>();
            Camera camera = go.GetComponent<Camera>();
            AudioSource audio = go.GetComponent<AudioSource>();
            Slider slider = go.GetComponent<Slider>();
            // The position is left out only when all three coordinates are exactly zero.
            return (p.x == 0 && p.y == 0 && p.z == 0 ? string.Empty : " (" + Number(p.x) + ", " + Number(p.y) + ", " + Number(p.z) + ")")
                + (yaw == 0 ? string.Empty : " yaw " + Number(yaw))
                + (animator == null ? string.Empty : " animator " + (animator.enabled ? "on" : "off") + string.Concat(AnimatorBools.Where(animator.GetBool).Select(b => " " + b)))
                + (body == null ? string.Empty : body.isKinematic ? " kinematic" : body.useGravity ? " gravity" : string.Empty)
                + (camera == null ? string.Empty : " far clip " + Number(camera.farClipPlane))
                + (audio == null ? string.Empty : " volume " + Number(audio.volume))
                + (slider == null ? string.Empty : " value " + Number(slider.value));
        }

        static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
        {
            // Tag and parent are set before SetActive so activeInHierarchy already reflects the
            // parent. SetActive and AddComponent ask the engine to wake the object, but while a
            // scene builder runs the engine skips that, and Load wakes every root after the
            // builder returns, so Awake sees the fully wired scene.
            GameObject go = new GameObject(name) { tag = tag };
            go.transform.parent = parent?.transform;
            go.SetActive(active);
            return go;
        }

        static T Add<T>(string name, GameObject parent = null, bool active = true, string tag = "Untagged") where T : Component, new()
        {
            // A new object per call, holding only its transform and this component.
            return Obj(name, parent, active, tag).AddComponent<T>();
        }

        /// <summary>Objects named name1, name2, ... under parent; first sets whether the first is active, rest the others.</summary>
        static GameObject[] Items(string name, int count, GameObject parent, bool first = true, bool rest = false)
        {
            // Names are 1-based: Items("Level", 5, p) gives Level1 to Level5, with Level1 active
            // and the others inactive by default.
            return Enumerable.Range(0, count).Select(i => Obj(name + (i + 1), parent, i == 0 ? first : rest)).ToArray();
        }

        static GameObject Trigger(string name, GameObject parent = null, string tag = "Untagged")
        {
            // An active object with a trigger BoxCollider, so Touch accepts it on either side of
            // an enter or exit command.
            GameObject go = Obj(name, parent, true, tag);
            go.AddComponent<BoxCollider>().isTrigger = true;
            return go;
        }

        static AudioClip Clip(string name)
        {
            // A clip with only a name and no sample data.
            return new AudioClip { name = name };
        }

        static string Data(string file)
        {
            // An absolute file URI into the data folder beside the program, with spaces and
            // similar characters escaped, for the link fields of the promotion and icon
            // components.
            return new Uri(Path.Combine(AppContext.BaseDirectory, "data", file)).AbsoluteUri;
        }

        static void Splash()
        {
            // Splash builds no canvas; the sound manager is tagged sound and gets an AudioSource
            // on its own object.
            GameObject sound = Obj("SoundManager", tag: "sound");
            SoundManager manager = sound.AddComponent<SoundManager>();
            manager.SoundAudioSource = sound.AddComponent<AudioSource>();
            manager.buttonClickSound = Clip("click");
            manager.levelSuccessSound = Clip("success");
            manager.levelFailSound = Clip("fail");
            manager.CoinClickSound = Clip("coin");
            manager.menuMusic = Clip("menu music");
            manager.gamePlayMusic = Clip("gameplay music");
            Obj("AdsCallingManager").AddComponent<AdsCallingManager>();
            Obj("TapToContinue").AddComponent<TapToContinue>();
        }

        static void MainMenu()
        {
            Obj("AdsCallingManager").AddComponent<AdsCallingManager>();
            GameObject canvas = Obj("Canvas");
            MainMenuHandler menu = Obj("MainMenuHandler").AddComponent<MainMenuHandler>();
            menu.mainmenu = Obj("MainMenu", canvas);
            menu.Remove_AdsButton = Obj("RemoveAdsButton", menu.mainmenu);
            // Settings, Store and ModeSelection start inactive, so Find and look cannot reach them
            // until something activates them.
            menu.SettingsDlg = Obj("Settings", canvas, false);
            menu.StoreDlg = Obj("Store", canvas, false);
            menu.ModeSelection = Obj("ModeSelection", canvas, false);
            menu.purchaseLevelsButton = Obj("UnlockAllLevelsButton", menu.ModeSelection);
            // Level1 is active and Level2 to Level5 inactive; every level gets an active Lock
            // image, an inactive Tick image and a button that starts not interactable.
            menu.Levels = Items("Level", 5, menu.ModeSelection);
            menu.lockImg = menu.Levels.Select(l => Add<Image>("Lock", l)).ToArray();
            menu.TickImgs = menu.Levels.Select(l => Add<Image>("Tick", l, false)).ToArray();
            foreach (GameObject level in menu.Levels)
            {
                level.AddComponent<Button>().interactable = false;
            }
            menu.slider = Add<Slider>("VolumeSlider", menu.SettingsDlg);
            menu.slider.value = 1f;
            menu.True = Add<Image>("True", menu.SettingsDlg);
            menu.False = Add<Image>("False", menu.SettingsDlg);
            menu.Audio = Add<AudioSource>("Music");
            menu.Audio.clip = Clip("menu music");
            menu.CoinsText = Add<Text>("Coins", canvas);
            // The loading screen and its bar start hidden.
            menu.LoadingScreenObj = Obj("LoadingScreen", canvas, false);
            menu.slider1 = Add<Slider>("LoadingBar", menu.LoadingScreenObj);

            ChartboostManager promo = Obj("ChartboostManager").AddComponent<ChartboostManager>();
            // The promotion and icon components get file URIs from Data and inactive containers
            // for their images.
            promo.serverlink = Data("links.txt");
            promo.ChartboostImageLink = Data("promo1.png");
            promo.ChartboostSecondImageLink = Data("promo2.png");
            promo.ChartboostBg = Obj("ChartboostBg", canvas, false);
            promo.ChartboostImage = Add<RawImage>("ChartboostImage", promo.ChartboostBg);
            menu.cb = promo;

            jsonParsing icons = Obj("jsonParsing").AddComponent<jsonParsing>();
            icons.ServerUrlForLinks = Data("icons.txt");
            icons.GameImagesURLs = new[] { Data("icon1.png"), Data("icon2.png"), Data("icon3.png") };
            icons.IconObject = Obj("IconObject", canvas, false);
            // Icon1 is active and Icon2 and Icon3 inactive under the hidden IconObject; each holds
            // a RawImage, three of them as there are three URLs.
            icons.GameImageArray = Items("Icon", 3, icons.IconObject).Select(i => i.AddComponent<RawImage>()).ToArray();
        }

        static void InventoryScene()
        {
            Obj("AdsCallingManager").AddComponent<AdsCallingManager>();
            GameObject canvas = Obj("Canvas");
            GameObject player = Obj("Player", tag: "Player");
            player.AddComponent<CharacterMotor>();

            VehicleSelction shop = Obj("VehicleSelction").AddComponent<VehicleSelction>();
            shop.Player = player;
            shop.Costume = Obj("CostumeStage", canvas);
            shop.Sword = Obj("SwordStage", canvas, false);
            shop.Shield = Obj("ShieldStage", canvas, false);
            // The item sets are children of the player; in each, the first item is active and the
            // other two inactive.
            shop.Vehicles = Items("Costume", 3, player);
            shop._Swords = Items("Sword", 3, player);
            shop._SwordsImgs = Items("SwordImage", 3, shop.Sword);
            shop._Shields = Items("Shield", 3, player);
            shop._ShieldsImgs = Items("ShieldImage", 3, shop.Shield);
            shop.prices = new[] { 0, 100, 300 };
            shop.playButton = Obj("PlayButton", canvas);
            shop.BuyButton = Obj("BuyButton", canvas);
            // The price text is a child of BuyButton with no field referring to it.
            Add<Text>("Price", shop.BuyButton);
            shop.userCoinsText = Add<Text>("Coins", canvas);
            shop.StoreDlg = Obj("Store", canvas, false);
            // Hidden at the start, with its message already set.
            shop.notCoins = Add<Text>("NotEnoughCoins", canvas, false);
            shop.notCoins.text = "Not enough coins";

            InventoryHandler inventory = Obj("InventoryHandler").AddComponent<InventoryHandler>();
            inventory.Player = player;
            // Buttons and panels are given in the same order, costumes, swords, shields; buttons
            // start visible and panels hidden.
            inventory.InventoryButtons = new[] { Obj("CostumesButton", canvas), Obj("SwordsButton", canvas), Obj("ShieldsButton", canvas) };
            inventory.InventoryCollection = new[] { Obj("CostumesPanel", canvas, false), Obj("SwordsPanel", canvas, false), Obj("ShieldsPanel", canvas, false) };
        }

        static void GamePlay()
        {
            Obj("AdsCallingManager").AddComponent<AdsCallingManager>();
            GameObject canvas = Obj("Canvas");
            // Prefabs is an inactive root, so the levels and the fireball under it never wake.
            // Instantiate copies an object's own active flag and gives the copy no parent, so a
            // clone of FireBall, active in itself, comes out active and awake.
            GameObject prefabs = Obj("Prefabs", null, false);
            gameplaycontroller game = Obj("gameplaycontroller").AddComponent<gameplaycontroller>();
            game.ObjectiveDlg = Obj("ObjectiveDlg", canvas, false);
            game.Objective = Add<Text>("Objective", game.ObjectiveDlg);
            game.levelFailed = Obj("LevelFailed", canvas, false);
            game.levelComplete = Obj("LevelComplete", canvas, false);
            game.levelPause = Obj("LevelPause", canvas, false);
            game.RateDialog = Obj("RateDialog", canvas, false);
            // All five stars start inactive.
            game.starsActive = Items("Star", 5, game.RateDialog, false).Select(s => s.AddComponent<Image>()).ToArray();
            game.LevelTimerTextParent = Obj("Timer", canvas);
            game.LevelTimerText = Add<Text>("TimerText", game.LevelTimerTextParent);
            game.coins = Add<Text>("Coins", canvas);
            // All five hearts start active.
            game.Hearts = Items("Heart", 5, canvas, true, true);
            game.AfterCutScene = new[] { Obj("Controls", canvas, false) };
            game.Cam = Add<Camera>("Camera", tag: "MainCamera");
            // Ten units behind the origin; look prints its far clip.
            game.Cam.transform.position = new Vector3(0, 0, -10);

            // The player is a trigger, so enter and exit commands can name it as either side.
            game.Player = Trigger("Player", tag: "Player");
            game.Player.AddComponent<Rigidbody>();
            game.Player.AddComponent<CharacterMotor>();
            game.PlayerShades = Items("Costume", 3, game.Player);
            game.Swords = Items("Sword", 3, game.Player);
            game.Shields = Items("Shield", 3, game.Player);

            // Light1 to Light5 are inactive roots; the skyboxes are bare named materials, and look
            // prints the name of whichever one is set on RenderSettings.
            game.lights = Items("Light", 5, null, false);
            game.SkyBoxes = Enumerable.Range(1, 5).Select(i => new Material { name = "Sky" + i }).ToArray();
            // All five levels are active in themselves but stay asleep under the inactive Prefabs.
            game.Levels = Items("Level", 5, prefabs, true, true);
            // One array of four checkpoints is shared by every level's LevelInfo.
            GameObject[] checkPoints = Enumerable.Range(1, 4).Select(i => Trigger("CheckPoint" + i)).ToArray();
            foreach (GameObject checkPoint in checkPoints)
            {
                checkPoint.AddComponent<CheckPoint>();
            }
            // For level index n from 0 to 4, LevelTime is 60 + 30n, so 60 to 180 seconds, and the
            // objective names level n + 1. Its five starts Start(n+1).i sit at (10i, 0, 10n)
            // turned 10i degrees, so Start3.2 is at (20, 0, 20) with yaw 20. The ToArray calls
            // create all 25 start objects now, as active roots.
            game.LevelInfo = Enumerable.Range(0, 5).Select(level => new LevelInfoClass
            {
                LevelTime = 60 + level * 30,
                Objective = "Level " + (level + 1) + ": reach the end",
                LevelWin = 1,
                CheckPoints = checkPoints,
                startPosition = Enumerable.Range(0, 5).Select(i =>
                {
                    GameObject start = Obj("Start" + (level + 1) + "." + i);
                    start.transform.position = new Vector3(i * 10, 0, level * 10);
                    start.transform.rotation = Quaternion.Euler(0, i * 10, 0);
                    return start;
                }).ToArray(),
            }).ToArray();

            // The cut scene's objects sit under this inactive root, so none of them wake or can be
            // found until it is activated; the dragon's Animator and splineMove also start
            // disabled.
            game.CutSceneAssets = Obj("CutSceneAssets", null, false);
            cameraCutScene cutScene = Trigger("CutSceneTrigger", game.CutSceneAssets).AddComponent<cameraCutScene>();
            Trigger("Pickup", game.CutSceneAssets, "Pickup");
            Trigger("ActionNinja", game.CutSceneAssets, "ActionNinja");
            Trigger("CutSceneEnemy", game.CutSceneAssets, "Enemy");
            cutScene.dragon = Obj("Dragon", game.CutSceneAssets);
            cutScene.dragon.AddComponent<Animator>().enabled = false;
            cutScene.dragon.AddComponent<DragonHandler>();
            cutScene.dragon.AddComponent<splineMove>().enabled = false;

            Trigger("Coin", tag: "Coin").AddComponent<CoinsWorking>();
            Trigger("MissionWin").AddComponent<MissionWin>();
            OnEnemies enemies = Trigger("OnEnemies").AddComponent<OnEnemies>();
            // Enemy1 and Enemy2 are inactive roots tagged Enemy, each with a CharacterMotor;
            // Enemies2 is active.
            enemies.Enemies = new[] { Obj("Enemy1", null, false, "Enemy"), Obj("Enemy2", null, false, "Enemy") };
            enemies.Enemies.ToList().ForEach(e => e.AddComponent<CharacterMotor>());
            enemies.Enemies2 = new[] { Obj("Enemies2") };
            GameObject fireBall = Trigger("FireBall", prefabs, "FireBall");
            fireBall.AddComponent<Rigidbody>();
            Trigger("FireBallsCreator").AddComponent<FireBallsCreator>().FireBall = fireBall;
            Trigger("DestroyObjects").AddComponent<DestroyObjects>();
            GameObject falling = Trigger("GravityOn");
            falling.AddComponent<GravityOn>();
            Rigidbody body = falling.AddComponent<Rigidbody>();
            // Held in place: kinematic with gravity off, which look shows as kinematic.
            body.isKinematic = true;
            body.useGravity = false;
            GravityOnOther rockDrop = Trigger("GravityOnOther").AddComponent<GravityOnOther>();
            rockDrop.Rock = Trigger("Rock");
            // The rock is neither kinematic nor under gravity, so look shows nothing for its body
            // until something turns gravity on.
            rockDrop.Rock.AddComponent<Rigidbody>().useGravity = false;
            // LightOn and LightsOff share this one array, so both act on the same inactive Lamp.
            GameObject[] lamps = { Obj("Lamp", null, false) };
            Trigger("LightOn").AddComponent<LightOn>().Lights = lamps;
            Trigger("LightsOff").AddComponent<LightsOff>().Lights = lamps;
            Trigger("ChairHandler").AddComponent<ChairHandler>().SitBtn = Obj("SitButton", canvas, false);
            Trigger("WoodParticles").AddComponent<WoodParticles>().WoodEffect = Obj("WoodEffect", null, false);
            Trigger("Tree", tag: "Tree");
            Obj("Rotator").AddComponent<Rotator>().speed = 2;
            GameObject flower = Trigger("Flower", tag: "Flower");
            // The flower starts 2 units below its target at (2, 0, 0); NextFlower waits inactive.
            flower.transform.position = new Vector3(2, -2, 0);
            DragDropScript drag = flower.AddComponent<DragDropScript>();
            drag.otherOne = Obj("FlowerTarget");
            drag.otherOne.transform.position = new Vector3(2, 0, 0);
            drag.nextOne = Obj("NextFlower", null, false);
            // LevelLoader gets the same five level objects as the controller, as their transforms.
            Obj("LevelLoader").AddComponent<LevelLoader>().levelsArray = game.Levels.Select(l => l.transform).ToArray();
        }
    }
}
