// The example program's scenes: built in code in place of the Unity scene files, in their plainest
// form (blank sprites, no art), with only what the game's scripts look up or need.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The game's scenes in their plainest form: only the objects, scripts and references that the
    /// scripts look up or need, named as they expect, with blank sprites and no art. Persistent
    /// listeners are joined as a scene's inspector would join them.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Pairs each scene name with the method that builds it. The method is passed as a delegate
        /// and is not called here. Program.Main runs this before loading "splash", and the "load
        /// SCENE" command takes these same four names.
        /// </summary>
        public static void Register()
        {
            EngineHost.RegisterScene("splash", Splash);
            EngineHost.RegisterScene("main", MainMenu);
            EngineHost.RegisterScene("level1", Level1);
            EngineHost.RegisterScene("demo", Demo);
        }

        /// <summary>
        /// Makes a plain object with an ordinary Transform and hands it to Place, so x, y and z are
        /// local to the parent when one is given and world coordinates otherwise.
        /// </summary>
        static GameObject Make(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0, float z = 0)
        {
            GameObject go = new GameObject(name);
            return Place(go, parent, active, x, y, z);
        }

        /// <summary>
        /// Same as Make, but the object is created with a RectTransform, as UI objects have. It
        /// always sits at the parent's origin until a caller moves it, as chooshBoostPanel is moved
        /// in Level1.
        /// </summary>
        static GameObject UI(string name, GameObject parent = null, bool active = true)
        {
            return Place(new GameObject(name, typeof(RectTransform)), parent, active, 0, 0, 0);
        }

        /// <summary>
        /// Shared tail of Make and UI. The parent is set before localPosition so the position is
        /// read relative to that parent, and SetActive comes last. An object made with active
        /// false, or under an inactive parent, fails activeInHierarchy, so Program's show, tap,
        /// call and touch commands skip it until it is turned on.
        /// </summary>
        static GameObject Place(GameObject go, GameObject parent, bool active, float x, float y, float z)
        {
            if (parent != null) go.transform.parent = parent.transform;
            go.transform.localPosition = new Vector3(x, y, z);
            go.SetActive(active);
            return go;
        }

        /// <summary>
        /// Takes the object from EngineHost.Prefab and adds each listed component type in the given
        /// order. With no types, as for VideoManager, the object comes back with nothing added.
        /// </summary>
        static GameObject Prefab(string name, params System.Type[] components)
        {
            GameObject go = EngineHost.Prefab(name);
            foreach (System.Type t in components) go.AddComponent(t);
            return go;
        }

        /// <summary>
        /// Adds a Text to a fresh UI object and sets its string. Program's show prints it as "name:
        /// text" only while the object is active in the hierarchy and the Text is enabled.
        /// </summary>
        static Text Label(string name, GameObject parent, string text = "", bool active = true)
        {
            Text label = UI(name, parent, active).AddComponent<Text>();
            label.text = text;
            return label;
        }

        /// <summary>
        /// Makes three labels for three slots, named by suffix 1 to 3. Labels("objText", objCan)
        /// makes objText1, objText2 and objText3, all active, in that order in the array.
        /// </summary>
        static Text[] Labels(string name, GameObject parent)
        {
            return new[] { Label(name + "1", parent), Label(name + "2", parent), Label(name + "3", parent) };
        }

        /// <summary>
        /// A button object gets an Image and then a Button. When onClick is given, it is joined as
        /// a persistent listener, which is what Program.Tap runs through onClick.Invoke once the
        /// button is active, enabled and interactable. A null onClick leaves the button with no
        /// listener, for callers that join one afterwards or need none.
        /// </summary>
        static Button Press(string name, GameObject parent, UnityAction onClick = null, bool active = true)
        {
            GameObject go = UI(name, parent, active);
            go.AddComponent<Image>();
            Button button = go.AddComponent<Button>();
            if (onClick != null) button.onClick.AddPersistentListener(onClick);
            return button;
        }

        /// <summary>
        /// Wraps one call in a new UnityEvent with a persistent listener. The WindowManeger
        /// afterClose arrays are built from these, one event per entry.
        /// </summary>
        static UnityEvent Event(UnityAction call)
        {
            UnityEvent e = new UnityEvent();
            e.AddPersistentListener(call);
            return e;
        }

        static AudioClip Clip(string name) { return new AudioClip(name); }
        static Sprite Blank(string name) { return new Sprite(name, 1, 1); }

        /// <summary>
        /// Frames are numbered from 1, not 0. Frames("bird", 6) gives sprites bird1 to bird6 at
        /// indexes 0 to 5, and a count of 0 gives an empty array.
        /// </summary>
        static Sprite[] Frames(string name, int count)
        {
            Sprite[] frames = new Sprite[count];
            for (int i = 0; i < count; i++) frames[i] = Blank(name + (i + 1));
            return frames;
        }

        /// <summary>
        /// The camera sits at z -10 at the given x and y and carries the MainCamera tag, the tag
        /// Camera.main goes by. Level1 passes a size of 10, while the other scenes keep 5.
        /// </summary>
        static GameObject MainCamera(float x = 0, float y = 0, float size = 5)
        {
            GameObject cam = Make("Main Camera", null, true, x, y, -10);
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>().orthographicSize = size;
            return cam;
        }

        static void Splash()
        {
            MainCamera();
            // global:: is needed because inside Scenes the bare name Splash means this method, not
            // the Splash script type.
            Make("Splash").AddComponent<global::Splash>().VideoManager = Prefab("VideoManager");
            Make("ObjectiveLoader").AddComponent<ObjectiveLoader>();
            // The ads manager's four identifier fields are set as strings, as a scene's inspector
            // would set them.
            AdsManager ads = Make("AdsManager").AddComponent<AdsManager>();
            ads.unityAdID = "1000000";
            ads.ApplovinKey = "applovin-sdk-key";
            ads.admobUnitIdAndroid = "admob-interstitial-unit";
            ads.gamePackageAndroid = "com.example.runner";
        }

        static void MainMenu()
        {
            // The menu script and an AudioSource share the camera object, and the click and bonus
            // clips are handed to the script.
            GameObject cam = MainCamera();
            cam.AddComponent<AudioSource>();
            mainMenu menu = cam.AddComponent<mainMenu>();
            menu.click = Clip("click");
            menu.bonus = Clip("bonus");
            Make("EventSystem").AddComponent<EventSystem>();

            // MainCan is a root UI object holding the two side panels, the settings button and the
            // loading bar and text. RewardPanel, NoMoreText, musicPanel, storeCan and ObjCan are
            // roots of their own, so they show and hide apart from it.
            GameObject mainCan = UI("MainCan");
            menu.MainCan = mainCan;
            menu.leftpanel = UI("leftpanel", mainCan);
            menu.rightpanel = UI("rightpanel", mainCan);
            Button play = Press("playButton", menu.leftpanel, menu.playButton);
            buttonAnim playAnim = play.gameObject.AddComponent<buttonAnim>();
            playAnim.myButton = play.GetComponent<Image>();
            playAnim.pos1 = Blank("play1");
            playAnim.pos2 = Blank("play2");
            menu.timer4bonus = Label("bonusTimer", menu.rightpanel);
            menu.settingsButton = Press("settingsButton", mainCan, menu.openMusicPanel);
            // The loading bar and its LOADING... label start inactive, so show lists neither until
            // they are turned on.
            menu.loadingbar = UI("loadingbar", mainCan, false).AddComponent<Image>();
            menu.loadingtxt = Label("loadingtxt", mainCan, "LOADING...", false).gameObject;
            // RewardAmountText is active itself, but it sits under the inactive RewardPanel, so it
            // stays out of show until the panel is activated.
            menu.RewardPanel = UI("RewardPanel", null, false);
            menu.RewardAmountText = Label("RewardAmountText", menu.RewardPanel);
            menu.NoMoreText = Label("NoMoreText", null, "NO MORE VIDEOS FOR TODAY", false).gameObject;
            menu.musicPanel = UI("musicPanel", null, false);
            // settingsButton now has two persistent listeners: openMusicPanel, joined by Press,
            // and this one, which activates musicPanel.
            menu.settingsButton.onClick.AddPersistentListener(() => menu.musicPanel.SetActive(true));
            // The four sound buttons start inactive inside an inactive panel. Both the button and
            // musicPanel must be on before tap can reach any of them.
            menu.effectsoff = Press("effectsoff", menu.musicPanel, menu.EffectsOff, false).gameObject;
            menu.effectson = Press("effectson", menu.musicPanel, menu.EffectsOn, false).gameObject;
            menu.musicoff = Press("musicoff", menu.musicPanel, menu.MusicOff, false).gameObject;
            menu.musicon = Press("musicon", menu.musicPanel, menu.MusicOn, false).gameObject;
            menu.inAPP = Prefab("inAPP", typeof(InAppManager));

            // The store is an inactive root with an Animator, the shop script and a WindowManeger
            // on the same object. Of its four panels, only boostPanel starts active.
            GameObject store = UI("storeCan", null, false);
            store.AddComponent<Animator>();
            StoreCanvas shop = store.AddComponent<StoreCanvas>();
            WindowManeger storeWindow = store.AddComponent<WindowManeger>();
            menu.storeCan = store;
            shop.mainCanvas = mainCan;
            shop.click = Clip("click");
            shop.buySound = Clip("buy");
            shop.moneyTxt = Label("moneyTxt", store);
            shop.fishPanel = UI("fishPanel", store, false);
            shop.boostPanel = UI("boostPanel", store);
            shop.itemPanel = UI("itemPanel", store, false);
            shop.packagePanel = UI("packagePanel", store, false);
            // Six price labels in a fixed order (clown, ski, pirate, strong, fly, robot), each
            // showing its price as text with thousands commas.
            shop.pricebacks = new[]
            {
                Label("priceClown", shop.boostPanel, "10,000").gameObject, Label("priceSki", shop.boostPanel, "30,000").gameObject,
                Label("pricePirate", shop.boostPanel, "100,000").gameObject, Label("priceStrong", shop.boostPanel, "90,000").gameObject,
                Label("priceFly", shop.boostPanel, "70,000").gameObject, Label("priceRobot", shop.boostPanel, "1,000,000").gameObject,
            };
            shop.robotLock = UI("robotLock", shop.boostPanel);
            // This button carries the tag "PackageButton" as well as the name.
            Press("PackageButton", store, shop.PackageButton).gameObject.tag = "PackageButton";
            // The back button is both the shop's backButton and the window's windowButton, and its
            // onClick runs shop.back. The window's single afterClose event calls shop.AfterClose.
            Button storeBack = Press("backButton", store, shop.back);
            shop.backButton = storeBack.gameObject;
            storeWindow.windowButton = storeBack;
            storeWindow.afterClose = new[] { Event(shop.AfterClose) };

            GameObject objCan = UI("ObjCan", null, false);
            objCan.AddComponent<Animator>();
            objectiveMainScript missions = objCan.AddComponent<objectiveMainScript>();
            WindowManeger objWindow = objCan.AddComponent<WindowManeger>();
            menu.ObjCan = objCan;
            // Three mission slots: objText1 to objText3 here, and below, skip1 to skip3, each with
            // a price label skipPrice1 to skipPrice3 as its child.
            missions.texts = Labels("objText", objCan);
            missions.skips = new Button[3];
            missions.moneyToSkipTexts = new Text[3];
            for (int i = 0; i < 3; i++)
            {
                // slot is copied on each pass because the lambda captures variables, not values,
                // and the for loop's i is one variable shared by all passes. Without the copy,
                // every button would see the loop's final value. With it, skip1 calls
                // skipButton(1) and skip3 calls skipButton(3).
                int slot = i + 1;
                missions.skips[i] = Press("skip" + slot, objCan, () => missions.skipButton(slot));
                missions.moneyToSkipTexts[i] = Label("skipPrice" + slot, missions.skips[i].gameObject);
            }
            missions.mainCanvas = mainCan;
            missions.storeCanvas = store;
            // objBackButton runs missions.back and also serves as the window's windowButton.
            Button objBack = Press("objBackButton", objCan, missions.back);
            missions.backButton = objBack.gameObject;
            missions.wm = objWindow;
            missions.click = Clip("click");
            objWindow.windowButton = objBack;
            // The objectives window has two afterClose events: index 0 calls AfterClose and index
            // 1 calls OpenStore.
            objWindow.afterClose = new[] { Event(missions.AfterClose), Event(missions.OpenStore) };

            // The notification and save managers sit on root objects of their own, with no fields
            // set.
            Make("NtificationManger").AddComponent<NtificationManger>();
            Make("SaveManeger").AddComponent<SaveManeger>();
        }

        static void Level1()
        {
            // prefabs
            GameObject boom = Prefab("boom", typeof(SpriteRenderer), typeof(boomScript));
            GameObject alert = Prefab("alert", typeof(SpriteRenderer));
            // The bird prefab has gravity scale 0 and a trigger collider, so it does not fall
            // under gravity and overlaps without blocking. It carries both birdScript and
            // spikeScript, which share the same boom prefab.
            GameObject bird = Prefab("bird", typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D), typeof(BoxCollider2D));
            bird.rigidbody2D.gravityScale = 0;
            bird.GetComponent<BoxCollider2D>().isTrigger = true;
            birdScript birdLogic = bird.AddComponent<birdScript>();
            // The six wing frames go to bird1 to bird6 one by one, because birdScript holds them
            // as separate fields.
            Sprite[] wings = Frames("bird", 6);
            birdLogic.bird1 = wings[0]; birdLogic.bird2 = wings[1]; birdLogic.bird3 = wings[2];
            birdLogic.bird4 = wings[3]; birdLogic.bird5 = wings[4]; birdLogic.bird6 = wings[5];
            birdLogic.alertSprite = alert;
            bird.AddComponent<spikeScript>().boom = boom;
            // Unlike the bird and the rocket, the bomb keeps its gravity. It has a trigger
            // collider, and the player's pirateScript is handed it below.
            GameObject bomb = Prefab("bomb", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D));
            bomb.GetComponent<BoxCollider2D>().isTrigger = true;
            bombScript bombLogic = bomb.AddComponent<bombScript>();
            bombLogic.boom = boom;
            bombLogic.sound = Clip("bombSound");
            // The rocket prefab has gravity scale 0 and a velocity of 40 to the right set on the
            // prefab itself. RobotFireScript on Robotarm receives it together with the muzzle
            // flash.
            GameObject rocket = Prefab("rocket", typeof(SpriteRenderer), typeof(Rigidbody2D));
            rocket.rigidbody2D.gravityScale = 0;
            rocket.rigidbody2D.velocity = new Vector2(40, 0);
            rocketAnim rocketFrames = rocket.AddComponent<rocketAnim>();
            Sprite[] flames = Frames("rocket", 6);
            rocketFrames.pos1 = flames[0]; rocketFrames.pos2 = flames[1]; rocketFrames.pos3 = flames[2];
            rocketFrames.pos4 = flames[3]; rocketFrames.pos5 = flames[4]; rocketFrames.pos6 = flames[5];
            GameObject flash = Prefab("muzzleFlash", typeof(SpriteRenderer));
            muzlleflash flashFrames = flash.AddComponent<muzlleflash>();
            Sprite[] flashes = Frames("flash", 6);
            flashFrames.pos1 = flashes[0]; flashFrames.pos2 = flashes[1]; flashFrames.pos3 = flashes[2];
            flashFrames.pos4 = flashes[3]; flashFrames.pos5 = flashes[4]; flashFrames.pos6 = flashes[5];
            // Five power-ups in the order power, pilot, clown, ski, pirate, and that same order
            // becomes track.prefabs. Each has a trigger collider and eight frames named after it,
            // such as power1 to power8.
            GameObject[] powerUps = new GameObject[5];
            string[] powerNames = { "power", "pilot", "clown", "ski", "pirate" };
            for (int i = 0; i < powerUps.Length; i++)
            {
                powerUps[i] = Prefab(powerNames[i], typeof(SpriteRenderer), typeof(BoxCollider2D));
                powerUps[i].GetComponent<BoxCollider2D>().isTrigger = true;
                boostAnimation shine = powerUps[i].AddComponent<boostAnimation>();
                Sprite[] f = Frames(powerNames[i], 8);
                shine.pos1 = f[0]; shine.pos2 = f[1]; shine.pos3 = f[2]; shine.pos4 = f[3];
                shine.pos5 = f[4]; shine.pos6 = f[5]; shine.pos7 = f[6]; shine.pos8 = f[7];
            }
            // The landing platform is built like a track piece but of kind LANDING, with an
            // endPoint at local x 12 and a solid floor at x 6. It has no fish and no spike.
            GameObject landing = Prefab("waterPlatform", typeof(BoxCollider2D));
            landing.GetComponent<BoxCollider2D>().isTrigger = true;
            PlatformScript landingLogic = landing.AddComponent<PlatformScript>();
            landingLogic.platformKind = PlatformScript.PlatformKind.LANDING;
            landingLogic.endPoint = Make("endPoint", landing, true, 12);
            Make("floor", landing, true, 6).AddComponent<BoxCollider2D>();

            // the player
            GameObject player = Make("player", null, true, 0, -4.5f, 5);
            // The player starts at (0, -4.5, 5) with gravity scale 6 and a fixed box size. Its
            // movement, animation and pirate scripts all sit on this one object.
            player.AddComponent<SpriteRenderer>();
            player.AddComponent<Animator>();
            player.AddComponent<Rigidbody2D>().gravityScale = 6;
            player.AddComponent<BoxCollider2D>().size = new Vector2(1.294261f, 2.15607f);
            player.AddComponent<AudioSource>();
            playerMovement move = player.AddComponent<playerMovement>();
            playerAnim anim = player.AddComponent<playerAnim>();
            pirateScript pirate = player.AddComponent<pirateScript>();
            pirate.bomb = bomb;
            pirate.sound = Clip("throw");
            // Twenty-one frame arrays. The run and flip sets, dead, fly and flyPilot have nine
            // frames each, and the jump sets have five.
            anim.player = player;
            anim.run = Frames("run", 9); anim.runClown = Frames("runClown", 9); anim.runPower = Frames("runPower", 9);
            anim.runSki = Frames("runSki", 9); anim.runPirate = Frames("runPirate", 9); anim.runRobot = Frames("runRobot", 9);
            anim.jump = Frames("jump", 5); anim.jumpClown = Frames("jumpClown", 5); anim.jumpPower = Frames("jumpPower", 5);
            anim.jumpSki = Frames("jumpSki", 5); anim.jumpPirate = Frames("jumpPirate", 5); anim.jumpRobot = Frames("jumpRobot", 5);
            anim.fly = Frames("fly", 9); anim.flyPilot = Frames("flyPilot", 9); anim.dead = Frames("dead", 9);
            anim.flip = Frames("flip", 9); anim.flipClown = Frames("flipClown", 9); anim.flipPower = Frames("flipPower", 9);
            anim.flipSki = Frames("flipSki", 9); anim.flipPirate = Frames("flipPirate", 9); anim.flipRobot = Frames("flipRobot", 9);
            // Robotarm is a child at local (1, 1) that starts inactive and has no gravity. It
            // holds the gun script and is handed to playerMovement.
            GameObject arm = Make("Robotarm", player, false, 1, 1);
            arm.AddComponent<Rigidbody2D>().gravityScale = 0;
            RobotFireScript gun = arm.AddComponent<RobotFireScript>();
            gun.rocket = rocket;
            gun.muzzleFlash = flash;
            gun.ShootSound = Clip("shoot");
            move.Robotarm = arm;
            // bubbels, dust and puf are empty children of the player that start inactive.
            move.bubbels = Make("bubbels", player, false);
            move.dust = Make("dust", player, false);
            move.puf = Make("puf", player, false);
            move.death = Clip("death"); move.jumpSound = Clip("jump"); move.powerupSound = Clip("powerup");
            move.enterWater = Clip("enterWater"); move.fishSound = Clip("fish"); move.boomSound = Clip("boom");
            move.robotJump = Clip("robotJump");

            // camera, backgrounds, shark and sky
            GameObject cam = MainCamera(4.2f, -3.8f, 10);
            // The level camera starts at (4.2, -3.8) with size 10. It carries the music source,
            // the follow script aimed at the player, the parallax script and the music manager.
            AudioSource musicSource = cam.AddComponent<AudioSource>();
            cam.AddComponent<cameraFollow>().player = player;
            BackGroundMove parallax = cam.AddComponent<BackGroundMove>();
            musicManager music = cam.AddComponent<musicManager>();
            // The chained assignment gives the one regular clip to both music.regular and the
            // camera's AudioSource.
            music.regular = musicSource.clip = Clip("musicRegular");
            music.water = Clip("musicWater");
            music.powerup = Clip("musicPowerup");
            // Two background layers: background1 at y 2 and z 20, and background2 at y -2 and z
            // 15. Each gets one land tile child whose backgroundTilling holds land2 and land3.
            GameObject[] layers = { Make("background1", null, true, 0, 2, 20), Make("background2", null, true, 0, -2, 15) };
            foreach (GameObject layer in layers)
            {
                GameObject tile = Make("land", layer);
                tile.AddComponent<SpriteRenderer>().sprite = new Sprite("land", 60, 20);
                backgroundTilling tiling = tile.AddComponent<backgroundTilling>();
                tiling.land2 = new Sprite("land2", 60, 20);
                tiling.land3 = new Sprite("land3", 60, 20);
            }
            // backgrounds and parallaxRates pair by index, background1 with 0.8 and background2
            // with 0.5, so the two arrays keep the same length and order. playerMovement gets the
            // same two layers.
            parallax.backgrounds = new[] { layers[0].transform, layers[1].transform };
            parallax.parallaxRates = new[] { 0.8f, 0.5f };
            move.backgrounds = layers;
            // The shark starts at (-10, -9.02, 4). Its follow script gets distance -10 and
            // distanceInWater -6, and its animation gets ten frames, shark1 to shark10.
            GameObject shark = Make("shark", null, true, -10, -9.02f, 4);
            shark.AddComponent<SpriteRenderer>();
            shark.AddComponent<Animator>();
            sharkFollowScript chase = shark.AddComponent<sharkFollowScript>();
            chase.distance = -10;
            chase.distanceInWater = -6;
            sharkAnim sharkFrames = shark.AddComponent<sharkAnim>();
            Sprite[] fins = Frames("shark", 10);
            sharkFrames.pos1 = fins[0]; sharkFrames.pos2 = fins[1]; sharkFrames.pos3 = fins[2]; sharkFrames.pos4 = fins[3];
            sharkFrames.pos5 = fins[4]; sharkFrames.pos6 = fins[5]; sharkFrames.pos7 = fins[6]; sharkFrames.pos8 = fins[7];
            sharkFrames.pos9 = fins[8]; sharkFrames.pos10 = fins[9];
            Make("sky", null, true, 0, 10, 30).AddComponent<SkyFollow>().playerTransform = player.transform;
            // "buttom" is a solid, non-trigger collider far below the track at y -35.
            Make("buttom", null, true, 0, -35).AddComponent<BoxCollider2D>();

            // the track: pools of pieces, the first one under the player
            GameObject[] Pool(string name, PlatformScript.PlatformKind kind)
            {
                // Each pool holds three inactive pieces named with a letter suffix. Pool("piece1",
                // ...) makes piece1a, piece1b and piece1c, and only the third (i == 2) gets the
                // special fish. The local function uses boom from the enclosing method.
                GameObject[] pool = new GameObject[3];
                for (int i = 0; i < pool.Length; i++)
                    pool[i] = Piece(name + (char)('a' + i), kind, boom, i == 2);
                return pool;
            }
            // piece0 is built like the pooled pieces, then moved to (-2, -6.4, 8.3) and activated,
            // so it is the piece under the player at the start. playerMovement's lastPlatform
            // points at it. With the five pools this makes sixteen pieces, and only this one
            // starts active.
            GameObject first = Piece("piece0", PlatformScript.PlatformKind.LEVEL1, boom, false);
            first.transform.position = new Vector3(-2, -6.4f, 8.3f);
            first.SetActive(true);
            move.lastPlatform = first;

            // the run's managers
            GameObject gm = Make("_GM");
            // _GM carries the run's managers side by side: GameManager, gameLogic,
            // GenerateObsticale, objectiveLogic, and Generatebird with the bird prefab.
            gm.AddComponent<GameManager>();
            gameLogic logic = gm.AddComponent<gameLogic>();
            GenerateObsticale track = gm.AddComponent<GenerateObsticale>();
            objectiveLogic goals = gm.AddComponent<objectiveLogic>();
            gm.AddComponent<Generatebird>().bird = bird;
            // The track generator gets the player, the power-up prefabs, the landing platform and
            // five pools: three level pools, water and slope.
            track.player = player;
            track.prefabs = powerUps;
            track.landingPlatform = landing;
            track.platformsLevel1 = Pool("piece1", PlatformScript.PlatformKind.LEVEL1);
            track.platformsLevel2 = Pool("piece2", PlatformScript.PlatformKind.LEVEL2);
            track.platformsLevel3 = Pool("piece3", PlatformScript.PlatformKind.LEVEL3);
            track.waters = Pool("water", PlatformScript.PlatformKind.WATER);
            track.skis = Pool("slope", PlatformScript.PlatformKind.SKI);
            logic.click = Clip("click");
            goals.player = player;
            Make("EventSystem").AddComponent<EventSystem>();

            // the run's screen
            GameObject gameCan = UI("gameCan");
            // gameCan is active from the start and holds the counter, the coins label, the pause
            // button, the objectives intro and the boost chooser. bar, barIcon and Reloadbar start
            // hidden.
            logic.gameCan = gameCan;
            move.countertxt = Label("counter", gameCan);
            logic.cointxt = Label("coins", gameCan);
            move.bar = UI("bar", gameCan, false);
            move.barIcon = UI("barIcon", gameCan, false);
            move.Reloadbar = UI("Reloadbar", gameCan, false);
            Press("PauseButton", gameCan, logic.PauseButton);
            GameObject start = UI("objStart", gameCan);
            logic.objStartAnim = start.AddComponent<Animator>();
            logic.objStarttxts = Labels("objStart", start);
            GameObject chooser = UI("chooshBoostPanel", gameCan);
            // The chooser is moved to local (-376, -85, 0) after UI placed it at its parent's
            // origin.
            chooser.transform.localPosition = new Vector3(-376, -85, 0);
            move.chooshBoostPanel = chooser;
            move.clownBtn = Press("clownBtn", chooser, move.ChooseClown);
            move.skiBtn = Press("skiBtn", chooser, move.ChooseSki);
            move.pirateBtn = Press("pirateBtn", chooser, move.ChoosePirate);
            move.powerBtn = Press("powerBtn", chooser, move.ChoosePower);
            move.flyBtn = Press("flyBtn", chooser, move.ChooseFly);
            // robotBtn and robotImg start inactive, while the other five boost buttons start
            // active.
            move.robotBtn = Press("robotBtn", chooser, move.ChooseRobot, false).gameObject;
            move.robotImg = UI("robotImg", chooser, false);

            // the end of a run
            GameObject finish = UI("finishCan", null, false);
            // finishCan is an inactive root, so its labels and buttons stay out of show and tap
            // until it is activated.
            logic.finishCan = finish;
            logic.cointxtFaild = Label("coinsEarned", finish);
            logic.metertxtFaild = Label("distance", finish);
            logic.BestmetertxtFaild = Label("bestDistance", finish);
            logic.greatJobBack = UI("greatJobBack", finish).AddComponent<Image>();
            logic.newBestBack = Blank("newBest");
            Press("RetryButton", finish, logic.RetryButton);
            Press("HomeButton", finish, logic.HomeButton);
            Press("shareButton", finish, logic.shareButton);
            GameObject objPanel = UI("ObjPanel", finish);
            // ObjPanel's Animator is added disabled. stopAnim is given the arrow button's and the
            // arrow text's transforms.
            objPanel.AddComponent<Animator>().enabled = false;
            stopAnim slide = objPanel.AddComponent<stopAnim>();
            // Press joins no listener to objButton; stopAnim's Open is joined on the next line.
            Button arrow = Press("objButton", objPanel);
            arrow.onClick.AddPersistentListener(slide.Open);
            slide.arrowButton = arrow.transform;
            slide.arrowText = UI("arrowText", objPanel).transform;
            logic.objButton = arrow.gameObject;
            logic.objtxts = Labels("objText", objPanel);
            logic.outofTxts = Labels("objProgress", objPanel);
            goals.ObjPanel = objPanel;
            goals.objheader = Label("objheader", objPanel, "MISSIONS");
            goals.v = new GameObject[3];
            // The three tick marks v1 to v3 start inactive, each with an Image and nine frames.
            // The frame sprites are also named v1 to v9, but they are sprites, not objects.
            for (int i = 0; i < 3; i++)
            {
                goals.v[i] = UI("v" + (i + 1), objPanel, false);
                goals.v[i].AddComponent<Image>();
                vAnim tick = goals.v[i].AddComponent<vAnim>();
                Sprite[] f = Frames("v", 9);
                tick.pos1 = f[0]; tick.pos2 = f[1]; tick.pos3 = f[2]; tick.pos4 = f[3]; tick.pos5 = f[4];
                tick.pos6 = f[5]; tick.pos7 = f[6]; tick.pos8 = f[7]; tick.pos9 = f[8];
            }
            // pauseCan has its own button named HomeButton, calling the same logic.HomeButton as
            // the one in finishCan. Program.Tap takes the first active button with that name, so
            // which one a tap reaches depends on which canvas is active.
            GameObject pauseCan = UI("pauseCan", null, false);
            logic.pauseCan = pauseCan;
            Press("resumeButton", pauseCan, logic.resumeButton);
            Press("HomeButton", pauseCan, logic.HomeButton);
            // loadingCan starts inactive and holds this scene's loadingbar Image; the main menu
            // builds a loadingbar of its own.
            GameObject loadingCan = UI("loadingCan", null, false);
            logic.loadingCan = loadingCan;
            logic.loadingbar = UI("loadingbar", loadingCan).AddComponent<Image>();

            GameObject cont = UI("continuePanel", null, false);
            cont.AddComponent<Animator>();
            WindowManeger contWindow = cont.AddComponent<WindowManeger>();
            move.continuePanel = cont;
            // noThanksButton has no listener of its own; it serves only as the window's
            // windowButton.
            contWindow.windowButton = Press("noThanksButton", cont);
            // The pay and idol buttons call CloseWindow on the panel's own WindowManeger with 1
            // and 2.
            move.payupbutton = Press("payupbutton", cont, () => contWindow.CloseWindow(1));
            move.revivePaymentText = Label("revivePrice", move.payupbutton.gameObject);
            move.idolbutton = Press("idolbutton", cont, () => contWindow.CloseWindow(2));
            move.idolPaymentText = Label("idolPrice", move.idolbutton.gameObject);
            move.idol = move.idolbutton.transform;
            move.continueRewardedButton = Press("continueRewardedButton", cont, logic.playRewarded).gameObject;
            // afterClose order: index 0 is noThanks, 1 payUp, 2 payIdol and 3 continueFunc. The
            // numbers 1 and 2 passed by the buttons above match the payUp and payIdol slots.
            contWindow.afterClose = new[] { Event(move.noThanks), Event(move.payUp), Event(move.payIdol), Event(move.continueFunc) };
        }

        /// <summary>A piece of track: its trigger asks for the next piece; floor, fish and spike on it.</summary>
        static GameObject Piece(string name, PlatformScript.PlatformKind kind, GameObject boom, bool specialFish)
        {
            // Every piece is a root object created inactive at (0, -6.4, 8.3). Pool leaves its
            // pieces that way, and Level1 moves and activates piece0 itself.
            GameObject piece = Make(name, null, false, 0, -6.4f, 8.3f);
            piece.AddComponent<BoxCollider2D>().isTrigger = true;
            PlatformScript platform = piece.AddComponent<PlatformScript>();
            platform.platformKind = kind;
            // Every kind shares the trigger collider, the platform script of the given kind, an
            // endPoint at local x 12 and a solid floor at x 6.
            platform.endPoint = Make("endPoint", piece, true, 12);
            Make("floor", piece, true, 6).AddComponent<BoxCollider2D>();
            // Every piece gets an ordinary fish at local (4, 2), and a special one at (9, 4) only
            // when specialFish is true. Because many pieces hold objects named fish, floor and
            // endPoint, Program's touch and part commands take the one nearest the first object.
            Fish(piece, platform, 4, 2, false);
            if (specialFish) Fish(piece, platform, 9, 4, true);
            // The kind decides what follows. SKI stops here, with no spike or edges, and WATER
            // stops after the spike. Every other kind also gets edgeleft at (0, -1) and a trigger
            // named dead at (10, -3).
            if (kind == PlatformScript.PlatformKind.SKI) return piece;
            // The spike is a trigger at local (8, 1). Its spikeScript holds the boom prefab and
            // this piece's platform, and it has a two-frame wobble.
            GameObject spike = Make("spike1", piece, true, 8, 1);
            spike.AddComponent<SpriteRenderer>();
            spike.AddComponent<BoxCollider2D>().isTrigger = true;
            spikeScript danger = spike.AddComponent<spikeScript>();
            danger.boom = boom;
            danger.platform = platform;
            obsticalAnim wobble = spike.AddComponent<obsticalAnim>();
            wobble.pos1 = Blank("spike1");
            wobble.pos2 = Blank("spike2");
            if (kind == PlatformScript.PlatformKind.WATER) return piece;
            Make("edgeleft", piece, true, 0, -1).AddComponent<BoxCollider2D>();
            Make("dead", piece, true, 10, -3).AddComponent<BoxCollider2D>().isTrigger = true;
            return piece;
        }

        static void Fish(GameObject piece, PlatformScript platform, float x, float y, bool special)
        {
            // A fish is a trigger at the given local position with its Animator disabled. Its
            // fishScript holds the piece's platform and the special flag.
            GameObject fish = Make("fish", piece, true, x, y);
            fish.AddComponent<SpriteRenderer>();
            fish.AddComponent<Animator>().enabled = false;
            fish.AddComponent<BoxCollider2D>().isTrigger = true;
            fishScript logic = fish.AddComponent<fishScript>();
            logic.platform = platform;
            logic.special = special;
        }

        static void Demo()
        {
            // The demo scene is a camera and one ShareDemo object carrying DemoScript, given a new
            // GUISkin, and Example.
            MainCamera();
            GameObject demo = Make("ShareDemo");
            demo.AddComponent<DemoScript>().guiSkin = new GUISkin();
            demo.AddComponent<Example>();
        }
    }
}
