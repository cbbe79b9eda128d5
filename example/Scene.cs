// Builds scene_game in code, as Unity loads it from the scene file: every object, component and
// Inspector field. Art and sound are blank placeholders named after what they stand for.
using System;
using System.IO;
using System.Text.Json;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the whole scene in code for the engine to load by name. It also holds the layer index
/// that the octopus and the layer masks share.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Host.Start passes this name to Engine.LoadScene right after Register has tied it to Build,
    /// so the two must match.
    /// </summary>
    public const string Name = "scene_game";
    /// <summary>
    /// This is a layer index, not a mask. The octopus object gets the raw value 8, while the
    /// controllers that test against it get 1 &lt;&lt; 8 = 256.
    /// </summary>
    public const int OctopusLayer = 8;

    /// <summary>
    /// Array.ConvertAll keeps this order, so SoundController.Effects[i] is the clip named
    /// Effects[i]; reordering or inserting names shifts every later index.
    /// </summary>
    static readonly string[] Effects = {
        "swim", "coins", "cancel", "confirm", "coin_catch", "botao_watch_video", "botao_daily", "green_potion",
        "blue_potion", "yellow_potion", "green_potion_use", "shield_use", "yellow_potion_use", "skin_vampire", "shop"
    };

    /// <summary>
    /// Host.Start calls this after Engine.Reset and before Engine.LoadScene(Name). A reset engine
    /// therefore needs the builder registered again before the scene can load.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene(Name, Build);
    }

    /// <summary>
    /// Objects are created in dependency order. Later sections read earlier locals, and the
    /// GameController's fields are all assigned at the very end, once every panel and canvas it
    /// points to exists.
    /// </summary>
    public static void Build()
    {
        // The kept singletons come first, so their Awake runs before anything that reads them.
        var inventory = Add<InventoryManager>("InventoryManager", null);
        // These are the starting stock values: one green potion, one yellow potion, one shield,
        // three stamina and the default skin.
        inventory.GreenPotion = 1;
        inventory.YellowPotion = 1;
        inventory.Shield = 1;
        inventory.Stamina = 3;
        inventory.Skin = "default";

        var sound = Add<SoundController>("SoundController", null);
        // Music and effects each get their own AudioSource on the same object, so their volume and
        // mute can be set apart.
        sound.MusicSource = sound.gameObject.AddComponent<AudioSource>();
        sound.SfxSource = sound.gameObject.AddComponent<AudioSource>();
        sound.Effects = Array.ConvertAll(Effects, name => new AudioClip(name));

        // File.ReadAllText throws if Languages/English.json is missing beside the program, so the
        // scene cannot build without both language files.
        var english = Language("English");
        var language = Add<LanguageController>("LanguageController", null);
        language.ActualLanguage = english;
        // This maps each system language to its loaded option. English is the same instance as
        // ActualLanguage, not a second copy read from disk.
        language.OptionWrapper = new[] {
            new LanguageOptionWrapper { Language = SystemLanguage.English, Option = english },
            new LanguageOptionWrapper { Language = SystemLanguage.Portuguese, Option = Language("Portuguese") }
        };
        Add<AdsController>("AdsController", null);
        Add<SceneTransitionController>("SceneTransitionController", null);
        // The missions panel is built here among the singletons, before the GameController and the
        // menu buttons that open it.
        BuildMissions();

        // The camera rig rises with the run; the camera is its child.
        var rig = Add<CameraSpeedController>("CameraRig", null);
        rig.Speed = 1f;
        rig.FollowOffset = 2f;
        // The camera is a child of the rig, so it rises with the rig. Its local offset keeps it 10
        // units behind the sprites on z.
        var camera = Obj("Main Camera", rig.transform, typeof(Camera), typeof(SuperBlur.SuperBlur),
            typeof(AnimatedDisplacementEffect), typeof(CameraShakeController));
        camera.tag = "MainCamera";
        camera.transform.localPosition = new Vector3(0, 0, -10);
        // Host.ToScreen depends on this size. The view is 20 units tall, so pixels per unit equal
        // Screen.height / 20; for example, a 1920-pixel-high screen gives 96.
        camera.GetComponent<Camera>().orthographicSize = 10;
        var backgroundParticle = Obj("BackgroundParticle", camera.transform, typeof(ParticleSystem));
        var godRays = Obj("GodRays", camera.transform, typeof(SpriteRenderer));

        var octopus = BuildOctopus();
        // For a camera at y 0, the box is 20 by 4 and centred at y -13. It spans y -15 to -11,
        // just under the lower view edge at -10.
        var kraken = Obj("Kraken", null, typeof(BoxCollider2D), typeof(DeathController), typeof(KrakenController));
        kraken.GetComponent<BoxCollider2D>().size = new Vector2(20, 4);
        kraken.transform.position = new Vector3(0, -13, 0);
        var background = Add<BackgroundMoveController>("Background", null);
        background.MoveSpeed = 0.5f;
        // The background reads its movement from the same rig the camera rides on.
        background.Ref = rig;

        var terrains = Add<TerrainManager>("TerrainManager", null);
        // The start terrain holds only coins. Coins(-6, 6) places five of them, at y -6, -3, 0, 3
        // and 6.
        terrains.DefaultTerrain = Terrain("TerrainStart", t => Coins(t, -6, 6));
        // There are three random terrains, each with coins and two hazards placed in the terrain's
        // local space.
        terrains.Terrains = new[] {
            Terrain("TerrainPuffer", t => { Coins(t, -6, 6); Baiacu(t, -4, 0); Turtle(t, 4, 4); }),
            Terrain("TerrainSword", t => { Coins(t, -6, -3); Espada(t, -5, 3); Moreia(t, 5, -4); }),
            Terrain("TerrainAnchor", t => { Coins(t, 0, 6); Anchor(t, 3, 6); Eye(t, -4, -4); })
        };
        terrains.SpawnDistance = 15f;
        // This is an empty holder. It goes to GameController as TerrainParent, so spawned terrains
        // have a common parent.
        var terrainParent = Obj("Terrains", null).transform;

        // Canvases and panels, hidden until their controllers show them.
        var menu = Canvas("MenuCanvas", out var menuItems);
        var game = Canvas("GameCanvas", out var gameItems);
        var pause = Canvas("PauseCanvas", out var pauseItems);
        // These panels are created empty here so buttons and wiring can refer to them; their
        // contents are filled in by the Build* calls further down.
        var daily = Panel<DailyRewardController>("DailyPanel");
        var config = Panel<MenuConfigController>("ConfigPanel");
        var alert = Panel<AlertController>("AlertPanel");
        var cont = Panel<ContinueController>("ContinuePanel");
        var result = Panel<ResultController>("ResultPanel");
        // The GameController is declared before any button lambda that captures it. Its fields
        // stay unset until the end of Build.
        var controller = Add<GameController>("GameController", null);

        // Menu: high score, daily reward, missions, settings and the two cheats.
        var highScore = Add<HighScoreController>("HighScore", menuItems);
        // The value label sits under the high score object, so showing that item also shows the
        // label.
        highScore.HighScoreValue = Label("HighScoreValue", highScore.transform);
        var dailyButton = Btn("Daily", menuItems, () => daily.Show());
        // The reward notification lives on the Daily button itself. Its glare and notification
        // images are children of the button.
        var notification = dailyButton.gameObject.AddComponent<RewardButtonController>();
        notification.Glare = Obj("Glare", dailyButton.transform, typeof(Image));
        notification.Notification = Obj("Notification", dailyButton.transform, typeof(Image));
        notification.Tremidinha = dailyButton.gameObject.AddComponent<FacebookTremidinha>();
        notification.Daily = daily;
        Btn("Missions", menuItems, () => controller.ShowMissions());
        Btn("Config", menuItems, () => config.Show());
        // Both cheats are built the same way by Cheat; only the clear flag differs.
        Cheat("CheatMoney", menuItems, false);
        Cheat("CheatClear", menuItems, true);
        // Children deactivates every item under the menu holder. Host.Find needs
        // activeInHierarchy, so Host.Click("Daily") returns false until something shows these
        // items again.
        menu.Items = Children(menuItems);

        // Game HUD: pause, potions and stamina; the controllers sit on the always active canvas.
        var itemsOnGame = Obj("MenuItemsOnGameCanvas", game.transform);
        // Per the comment above, the potion and stamina controllers sit on the canvas object,
        // which Children never deactivates.
        var potions = game.gameObject.AddComponent<PotionsController>();
        potions.GreenPotionTime = 10f;
        potions.YellowPotiontime = 10f;
        Btn("Pause", gameItems, () => controller.Pause());
        potions.GreenPotionButton = Btn("GreenPotion", gameItems, () => potions.UseGreenPotion());
        potions.YellowPotionButton = Btn("YellowPotion", gameItems, () => potions.UseYellowPotion());
        var shieldButton = Btn("Shield", gameItems, () => potions.UseShield());
        potions.GreenCircle = Add<Image>("GreenCircle", potions.GreenPotionButton.transform);
        potions.YellowCircle = Add<Image>("YellowCircle", potions.YellowPotionButton.transform);
        potions.GreenFrame = Obj("GreenFrame", potions.GreenPotionButton.transform, typeof(Image));
        potions.YellowFrame = Obj("YellowFrame", potions.YellowPotionButton.transform, typeof(Image));
        // The selection frames start hidden, separately from the items list.
        potions.GreenFrame.SetActive(false);
        potions.YellowFrame.SetActive(false);
        potions.GreenAmount = Label("GreenAmount", potions.GreenPotionButton.transform);
        potions.YellowAmount = Label("YellowAmount", potions.YellowPotionButton.transform);
        potions.ShieldAmount = Label("ShieldAmount", shieldButton.transform);
        var stamina = game.gameObject.AddComponent<StaminaController>();
        var staminaHolder = Obj("Stamina", gameItems).transform;
        // There are five stamina slots. Each bar is a child of its back image, so hiding a back
        // hides its bar too. The names run StaminaBack0 to StaminaBack4 and StaminaBar0 to
        // StaminaBar4.
        stamina.StaminaBars = new Image[5];
        stamina.BackStamina = new Image[5];
        for (var i = 0; i < 5; i++)
        {
            stamina.BackStamina[i] = Add<Image>("StaminaBack" + i, staminaHolder);
            stamina.StaminaBars[i] = Add<Image>("StaminaBar" + i, stamina.BackStamina[i].transform);
        }
        stamina.NormalStamina = new Sprite("stamina");
        stamina.GreenStamina = new Sprite("stamina_green");
        // The two colours and two sprites are the looks the stamina bars are set up with;
        // StaminaRegenTime is given in seconds.
        stamina.StaminaRegenTime = 3f;
        stamina.ActiveColor = Color.white;
        stamina.LoadingColor = Color.gray;
        var banner = Add<BannerController>("InGameBanner", gameItems);
        banner.Banner = banner.gameObject.AddComponent<Image>();
        // The call comes after every game item is added, including the stamina holder and banner;
        // an item added later would be missing from Items and would stay active.
        game.Items = Children(gameItems);

        // Resume and Pause both call the same GameController.Pause method.
        Btn("Resume", pauseItems, () => controller.Pause());
        pause.Items = Children(pauseItems);
        // Unlike the menu and game canvases, the whole pause canvas starts inactive, not just its
        // items.
        pause.gameObject.SetActive(false);

        // These run after all canvases exist because BuildConfig needs the camera, particles and
        // octopus, and BuildDaily needs the notification from the Daily button.
        BuildDaily(daily, notification);
        BuildConfig(config, camera, backgroundParticle, godRays, octopus);
        BuildAlert(alert);
        BuildContinue(cont, controller);
        BuildResult(result, controller, rig);

        controller.OctopusController = octopus;
        controller.CameraRef = rig;
        controller.MenuCanvas = menu.gameObject;
        controller.GameCanvas = game.gameObject;
        // This holds the mask value 256 for layer 8, not the index itself.
        controller.OctopusLayer = 1 << OctopusLayer;
        controller.TerrainParent = terrainParent;
        controller.PauseCanvas = pause.gameObject;
        controller.ContinueController = cont;
        controller.ResultController = result;
        controller.DailyReward = daily;
        controller.MenuItemsOnGameCanvas = itemsOnGame;
        controller.MenuSound = new AudioClip("menu");
        controller.GameplaySound = new AudioClip("game");
        controller.AguaComeco = Add<ParticleSystem>("AguaComeco", octopus.transform);
        controller.SpawnParticle = Engine.MakePrefab(Obj("SpawnParticle", null, typeof(ParticleSystem)));
    }

    static void BuildMissions()
    {
        // Panel gives this object a disabled Image and an AnimatedItemsUIController; the next
        // lines read both back for the mission fields.
        var missions = Panel<MissionsController>("MissionsController");
        missions.gameObject.AddComponent<MissionHistoryController>();
        var panel = missions.transform;
        missions.BlackFilter = missions.GetComponent<Image>();
        missions.UiController = missions.GetComponent<AnimatedItemsUIController>();
        missions.LogicParent = Obj("MissionLogic", panel).transform;
        var items = Obj("MissionItems", panel).transform;
        // There are three mission slots. Each one has a description label and a Completed child
        // holding a translated text.
        missions.MissionHolders = new MissionHolder[3];
        for (var i = 0; i < 3; i++)
        {
            var holder = Add<MissionHolder>("Mission" + i, items);
            holder.Description = Label("MissionText" + i, holder.transform);
            holder.Completed = Obj("Completed" + i, holder.transform);
            Translated("CompletedText" + i, holder.Completed.transform, TranslatableTextOption.Complete);
            missions.MissionHolders[i] = holder;
        }
        missions.ClaimButton = Btn("ClaimMissions", items, () => missions.GetNewMissions());
        missions.ClaimButtonImage = missions.ClaimButton.GetComponent<Image>();
        missions.ClaimButtonOn = new Sprite("claim_on");
        missions.ClaimButtonOff = new Sprite("claim_off");
        missions.PrizeText = Label("MissionPrize", items);
        Btn("CloseMissions", items, () => missions.Hide());
        // Only children of MissionItems are collected and hidden. FinishedMission sits directly
        // under the panel, so it is neither listed nor deactivated.
        missions.UiController.Items = Children(items);
        var finished = Obj("FinishedMission", panel, typeof(RectTransform));
        missions.FinishedTransform = (RectTransform)finished.transform;
        missions.FinishedMissionText = Label("FinishedMissionText", finished.transform);

        // One mission prefab for each kind but SpendCoins: this program has no store.
        var kinds = new[] {
            (MissionType.GetCoins, 5, 15), (MissionType.GetHeight, 20, 60), (MissionType.AccumulateCoins, 20, 50),
            (MissionType.AccumulateHeight, 100, 300), (MissionType.NoCoins, 10, 30), (MissionType.NoItems, 20, 60),
            (MissionType.UseItems, 1, 3)
        };
        // This creates one prefab per tuple, in tuple order, so PossibleMissions has seven
        // entries. For example, entry 0 is GetCoins with a range of 5 to 15, and entry 6 is
        // UseItems with a range of 1 to 3.
        missions.PossibleMissions = Array.ConvertAll(kinds, k =>
        {
            var mission = Add<MissionController>("Mission" + k.Item1, null);
            mission.Type = k.Item1;
            mission.MinValue = k.Item2;
            mission.MaxValue = k.Item3;
            return Engine.MakePrefab(mission.gameObject);
        });
        // There are two history stages with prizes 3 and 4. The MissionIndex values used, 0 to 6,
        // all fall within the seven PossibleMissions entries.
        missions.GetComponent<MissionHistoryController>().Stages = new[] {
            Stage(3, (0, 5, 0), (1, 20, 0), (6, 1, (int)ItemType.Shield)),
            Stage(4, (2, 30, 0), (4, 15, 0), (5, 30, 0))
        };
    }

    /// <summary>
    /// Each tuple becomes one HistoryMission, with its fields copied in the order index, value1,
    /// value2.
    /// </summary>
    static HistoryStage Stage(int prize, params (int index, int value1, int value2)[] missions)
    {
        return new HistoryStage {
            Prize = prize,
            Missions = Array.ConvertAll(missions, m => new HistoryMission { MissionIndex = m.index, Value1 = m.value1, Value2 = m.value2 })
        };
    }

    static OctopusController BuildOctopus()
    {
        // The object gets two CircleCollider2D components. GetComponents returns them in the order
        // they were added, so index 0 keeps its defaults as the solid body, and index 1 becomes
        // the trigger.
        var go = Obj("Octopus", null, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(CircleCollider2D), typeof(OctopusController));
        go.tag = "Player";
        // The raw index is used here; the masks elsewhere are built from it with 1 <<
        // OctopusLayer.
        go.layer = OctopusLayer;
        var body = go.GetComponent<Rigidbody2D>();
        // With no gravity, the body moves only when pushed. A drag of 2 slows it down after each
        // push.
        body.gravityScale = 0f;
        body.drag = 2f;
        var colliders = go.GetComponents<CircleCollider2D>();
        colliders[1].radius = 1f;
        colliders[1].isTrigger = true;
        var octopus = go.GetComponent<OctopusController>();
        octopus.TriggerCollider = colliders[1];
        octopus.Body = Obj("Body", go.transform, typeof(SpriteRenderer)).transform;
        octopus.SkeletonAnimator = Add<SkeletonAnimation>("Skeleton", octopus.Body);
        octopus.SkeletonAnimator.gameObject.AddComponent<MeshRenderer>();
        octopus.Particles = Add<ParticleSystem>("Particles", go.transform);
        octopus.TintSystem = Add<ParticleSystem>("Ink", go.transform);
        octopus.ShieldPrefab = Engine.MakePrefab(Obj("Shield", null, typeof(SpriteRenderer)));
        octopus.SemiCircle = Add<SpriteRenderer>("SemiCircle", go.transform);
        // The aim line is a root object, not a child of the octopus. It does not follow the
        // octopus's transform on its own and is reached only through LineController.
        var line = Add<inpulseLineController>("AimLine", null);
        line.Line = line.gameObject.AddComponent<LineRenderer>();
        line.LineBase = Obj("LineBase", line.transform).transform;
        line.LinePoint = Obj("LinePoint", line.transform).transform;
        octopus.LineController = line;
        return octopus;
    }

    static void BuildDaily(DailyRewardController daily, RewardButtonController notification)
    {
        var items = Obj("DailyItems", daily.transform).transform;
        daily.Rewards = new RewardItem[7];
        // There are seven daily rewards, named Day1 to Day7. Each has a Sequence from 1 to 7 and a
        // check mark image under it.
        for (var i = 0; i < 7; i++)
        {
            daily.Rewards[i] = Add<RewardItem>("Day" + (i + 1), items);
            daily.Rewards[i].Sequence = i + 1;
            daily.Rewards[i].CheckMark = Add<Image>("Check" + (i + 1), daily.Rewards[i].transform);
        }
        daily.RewardButton = Btn("ClaimDaily", items, () => daily.GetReward());
        daily.RewardText = Label("DailyText", daily.RewardButton.transform);
        daily.RewardNotification = notification;
        Btn("CloseDaily", items, () => daily.Hide());
        // The claim and close buttons are children of DailyItems, so Children hides them together
        // with the seven days.
        daily.UiController.Items = Children(items);
    }

    static void BuildConfig(MenuConfigController config, GameObject camera, GameObject particle, GameObject godRays, OctopusController octopus)
    {
        var items = Obj("ConfigItems", config.transform).transform;
        config.SfxSlider = Add<Slider>("SfxVolume", items);
        // The listeners drop the new value, so each config method has to read the slider or toggle
        // itself. In Unity, setting value or isOn, as Host.Slide and Host.Toggle do, raises
        // onValueChanged only when the value actually changes.
        config.SfxSlider.onValueChanged.AddListener(v => config.ChangeSfxVolume());
        config.BmgSlider = Add<Slider>("MusicVolume", items);
        config.BmgSlider.onValueChanged.AddListener(v => config.ChangeBmgVolume());
        config.SfxMute = Add<Toggle>("SfxMute", items);
        config.SfxMute.onValueChanged.AddListener(v => config.MuteSfx());
        config.BmgMute = Add<Toggle>("MusicMute", items);
        config.BmgMute.onValueChanged.AddListener(v => config.MuteBmg());
        var performance = Btn("Performance", items, () => config.ToggleWaterEffect());
        config.WaterToggleAnimator = performance.gameObject.AddComponent<Animator>();
        config.PerformanceOption = Label("PerformanceText", performance.transform);
        config.FacebookImage = Btn("Facebook", items, () => config.SwitchLogin()).GetComponent<Image>();
        config.LoginFacebook = new Sprite("facebook_login");
        config.LogoutFacebook = new Sprite("facebook_logout");
        // The Facebook button starts with the login sprite.
        config.FacebookImage.sprite = config.LoginFacebook;
        Btn("FacebookPage", items, () => config.OpenFacebook());
        Btn("CloseConfig", items, () => config.Hide());
        config.WaterEffect = camera.GetComponent<AnimatedDisplacementEffect>();
        config.BackgroundParticle = particle;
        config.GodRays = godRays;
        // The trail particle is a child of the octopus, so it follows the octopus's movement; here
        // it is only passed to the config panel.
        config.TrailParticle = Obj("Trail", octopus.transform, typeof(ParticleSystem));
        config.UiController.Items = Children(items);
    }

    static void BuildAlert(AlertController alert)
    {
        var items = Obj("AlertItems", alert.transform).transform;
        alert.TitleText = Label("AlertTitle", items);
        alert.BodyText = Label("AlertBody", items);
        alert.ConfirmText = Label("AlertConfirmText", Btn("AlertConfirm", items, () => alert.Confirm()).transform);
        alert.CancelText = Label("AlertCancelText", Btn("AlertCancel", items, () => alert.Cancel()).transform);
        alert.GetComponent<AnimatedItemsUIController>().Items = Children(items);
    }

    static void BuildContinue(ContinueController cont, GameController controller)
    {
        var items = Obj("ContinueItems", cont.transform).transform;
        cont.VideoOption = Obj("VideoOption", items, typeof(FacebookTremidinha));
        // There are two listeners, added in this order, so one click runs cont.UseVideo before
        // controller.ShowRessurectAd.
        cont.VideoButton = Btn("WatchVideo", cont.VideoOption.transform, () => cont.UseVideo(), () => controller.ShowRessurectAd());
        cont.VideoTimerFill = Add<Image>("VideoTimer", cont.VideoOption.transform);
        cont.VideoTimer = 5f;
        // The small potion button is a child of VideoOption, so it shows and hides with the video
        // choice. It and UsePotion both call cont.UsePotion.
        cont.SmallPotionOption = Btn("SmallPotion", cont.VideoOption.transform, () => cont.UsePotion()).GetComponent<Image>();
        cont.GrayPotion = new Sprite("potion_gray");
        cont.SmallPotionAmountHolder = Obj("SmallPotionAmountHolder", cont.SmallPotionOption.transform);
        cont.SmallPotionAmount = Label("SmallPotionAmount", cont.SmallPotionAmountHolder.transform);
        cont.PotionOption = Obj("PotionOption", items);
        cont.PotionAmount = Label("PotionAmount", Btn("UsePotion", cont.PotionOption.transform, () => cont.UsePotion()).transform);
        // Skip goes straight to the GameController's CheckShowResult, not through the continue
        // panel.
        Btn("Skip", items, () => controller.CheckShowResult());
        cont.UiController.Items = Children(items);
    }

    static void BuildResult(ResultController result, GameController controller, CameraSpeedController rig)
    {
        var items = Obj("ResultItems", result.transform).transform;
        result.CameraRef = rig;
        // MinCoinToDouble is set to 5 here; ResultController reads it when deciding about the
        // double-coins option.
        result.MinCoinToDouble = 5;
        result.CollectEffect = Add<CollectingEffectController>("Gold", items);
        result.CollectEffect.GoldText = Label("GoldAmount", result.CollectEffect.transform);
        result.CollectEffect.Particles = result.CollectEffect.gameObject.AddComponent<ParticleSystem>();
        result.MetersAmount = Label("MetersAmount", items);
        result.CoinsCollected = Obj("CoinsCollected", items, typeof(RectTransform));
        result.CollectedAmount = Label("CollectedAmount", result.CoinsCollected.transform);
        result.DoubleCoins = Obj("DoubleCoinsOption", items);
        // As with WatchVideo, one click runs result.UseDuplicateCoins and then
        // controller.ShowDoubleAd.
        Btn("DoubleCoins", result.DoubleCoins.transform, () => result.UseDuplicateCoins(), () => controller.ShowDoubleAd());
        // One item holds both scores, so showing the items keeps Show's choice between them.
        var scores = Obj("Scores", items).transform;
        // NewHighScore and RegularScore share the Scores parent, which is the only one of them in
        // the items list.
        result.HighScore = Obj("NewHighScore", scores);
        Translated("NewRecordText", result.HighScore.transform, TranslatableTextOption.NewRecord);
        result.RegularScore = Obj("RegularScore", scores);
        result.HighScoreText = Label("HighScoreText", result.RegularScore.transform);
        Btn("Collect", items, () => controller.FinishResult());
        result.UiController.Items = Children(items);
    }

    // Terrain prefabs: a root that GameController.CreateNewTerrain places 20 units apart.
    static GameObject Terrain(string name, Action<Transform> fill)
    {
        // The root starts with no parent, so fill places its children in the root's local space
        // before MakePrefab takes it.
        var terrain = Obj(name, null);
        fill(terrain.transform);
        return Engine.MakePrefab(terrain);
    }

    static void Coins(Transform terrain, int from, int to)
    {
        // The loop is inclusive and steps by 3. For example, (-6, -3) places coins at -6 and -3,
        // and (0, 6) places them at 0, 3 and 6; when from > to, it places none.
        for (var y = from; y <= to; y += 3)
        {
            // Every coin sits at x 0, and its trigger collider detects overlap without blocking.
            var coin = Place("Coin", terrain, 0, y, typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(CoinController));
            coin.GetComponent<CircleCollider2D>().isTrigger = true;
        }
    }

    static GameObject Enemy(string name, Transform terrain, float x, float y, params Type[] types)
    {
        // Enemies get the Enemy tag and a solid collider with radius 0.8, added after the listed
        // components.
        var go = Place(name, terrain, x, y, types);
        go.tag = "Enemy";
        go.AddComponent<CircleCollider2D>().radius = 0.8f;
        return go;
    }

    static void Baiacu(Transform terrain, float x, float y)
    {
        // Baiacu does not go through Enemy, so it has no Enemy tag and uses its own collider with
        // radius 0.6.
        var baiacu = Place("Baiacu", terrain, x, y, typeof(SpriteRenderer), typeof(BaiacuScript)).GetComponent<BaiacuScript>();
        baiacu.gameObject.AddComponent<CircleCollider2D>().radius = 0.6f;
        baiacu.Small = new Sprite("baiacu_small");
        baiacu.Big = new Sprite("baiacu_big");
        baiacu.DelayTime = 1f;
        baiacu.SmallTime = 2f;
        baiacu.BigTime = 2f;
    }

    static void Turtle(Transform terrain, float x, float y)
    {
        Enemy("Turtle", terrain, x, y, typeof(SkeletonAnimation), typeof(TurtleController));
    }

    static void Espada(Transform terrain, float x, float y)
    {
        var espada = Enemy("Espada", terrain, x, y, typeof(MoveTransform), typeof(EspadaController)).GetComponent<EspadaController>();
        // This is the same 256 mask the GameController gets.
        espada.OctopusLayer = 1 << OctopusLayer;
        espada.WaitTime = 1f;
        espada.Right = true;
        // The sword starts facing right and moves 6 units per second along x.
        espada.GetComponent<MoveTransform>().MoveSpeed = new Vector3(6, 0, 0);
        espada.SpineRenderer = Add<SpriteRenderer>("EspadaSprite", espada.transform);
        espada.Spine = new Sprite("espada_awake");
        espada.SleepingEye = Obj("SleepingEye", espada.transform, typeof(SpriteRenderer));
    }

    static void Moreia(Transform terrain, float x, float y)
    {
        var moreia = Enemy("Moreia", terrain, x, y, typeof(SkeletonAnimation), typeof(MoreiaScript)).GetComponent<MoreiaScript>();
        moreia.Animation = moreia.GetComponent<SkeletonAnimation>();
        moreia.MoveTime = 1f;
        moreia.MoveAmount = 2f;
        moreia.CooldownTime = 2f;
    }

    static void Anchor(Transform terrain, float x, float y)
    {
        var anchor = Enemy("Anchor", terrain, x, y, typeof(MoveTransform), typeof(AnchorController)).GetComponent<AnchorController>();
        anchor.Move = anchor.GetComponent<MoveTransform>();
        // The speed is negative, so the anchor falls. WarningDistance 12 is larger than
        // FallDistance 8, so the warning range is wider than the fall range.
        anchor.FallSpeed = -6f;
        anchor.WarningDistance = 12f;
        anchor.FallDistance = 8f;
        anchor.BlinkTime = 0.25f;
        anchor.WarningObject = Obj("Warning", anchor.transform, typeof(SpriteRenderer));
        anchor.WarningRenderer = anchor.WarningObject.GetComponent<SpriteRenderer>();
        var line = Obj("AnchorLine", anchor.transform, typeof(LineRenderer), typeof(AnchorLineController));
        var renderer = line.GetComponent<LineRenderer>();
        // There are five points, at y 0, 2, 4, 6 and 8, so the line reaches 8 units upward.
        renderer.positionCount = 5;
        for (var i = 0; i < 5; i++)
        {
            renderer.SetPosition(i, new Vector3(0, 2 * i, 0));
        }
        line.GetComponent<AnchorLineController>().Line = renderer;
    }

    static void Eye(Transform terrain, float x, float y)
    {
        Enemy("Eye", terrain, x, y, typeof(SpriteRenderer), typeof(EyeController));
    }

    // Small builders for objects, labels and buttons.
    static GameObject Obj(string name, Transform parent, params Type[] types)
    {
        // The GameObject constructor adds the components in the order given, which Obj's callers
        // depend on when they read components by index.
        var go = new GameObject(name, types);
        if (parent != null)
        {
            go.transform.SetParent(parent);
        }
        return go;
    }

    static GameObject Place(string name, Transform parent, float x, float y, params Type[] types)
    {
        var go = Obj(name, parent, types);
        // Setting the position after parenting makes x and y local to the terrain root.
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static T Add<T>(string name, Transform parent) where T : Component
    {
        return Obj(name, parent, typeof(T)).GetComponent<T>();
    }

    static Text Label(string name, Transform parent)
    {
        return Add<Text>(name, parent);
    }

    static void Translated(string name, Transform parent, TranslatableTextOption field)
    {
        Obj(name, parent, typeof(Text), typeof(TranslatableTextController)).GetComponent<TranslatableTextController>().Field = field;
    }

    static Button Btn(string name, Transform parent, params UnityAction[] calls)
    {
        // Each button gets its Image first and then its Button. Calls are added in argument order,
        // and an empty call list leaves onClick with no listeners.
        var button = Obj(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
        foreach (var call in calls)
        {
            button.onClick.AddListener(call);
        }
        return button;
    }

    static void Cheat(string name, Transform parent, bool clear)
    {
        // No call is passed to Btn. AddTouch is attached after the CheatController exists, so each
        // click counts one touch toward TouchNeeded, which is 5.
        var button = Btn(name, parent);
        var cheat = button.gameObject.AddComponent<CheatController>();
        cheat.TouchNeeded = 5;
        cheat.Clear = clear;
        button.onClick.AddListener(cheat.AddTouch);
    }

    // A modal panel: the black filter Image and the items' controller on the panel itself.
    static T Panel<T>(string name) where T : Component
    {
        var go = Obj(name, null, typeof(Image), typeof(AnimatedItemsUIController), typeof(T));
        // The filter image starts disabled, but the panel object stays active, so Host.Find can
        // still reach it.
        go.GetComponent<Image>().enabled = false;
        return go.GetComponent<T>();
    }

    // A canvas whose items sit under one holder.
    static AnimatedItemsUIController Canvas(string name, out Transform items)
    {
        var canvas = Add<AnimatedItemsUIController>(name, null);
        // The holder is named after the canvas plus "Items"; for example, MenuCanvas gets
        // MenuCanvasItems.
        items = Obj(name + "Items", canvas.transform).transform;
        return canvas;
    }

    static GameObject[] Children(Transform parent)
    {
        // The array is sized from childCount at this moment, so only children that already exist
        // are listed.
        var children = new GameObject[parent.childCount];
        for (var i = 0; i < children.Length; i++)
        {
            children[i] = parent.GetChild(i).gameObject;
            // Each listed child is deactivated, which hides it from Host.Find and Host.Show until
            // it is shown again.
            children[i].SetActive(false);
        }
        return children;
    }

    static LanguageOption Language(string file)
    {
        // The path is built from the program's base directory, so the result does not depend on
        // the working directory.
        var json = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Languages", file + ".json"));
        // IncludeFields makes System.Text.Json fill public fields; without it, only properties are
        // bound.
        return JsonSerializer.Deserialize<LanguageOption>(json, new JsonSerializerOptions { IncludeFields = true });
    }
}
