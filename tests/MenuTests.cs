/*
 * Drives the game's menus through Host as a player would, and checks what they show and what they
 * save in PlayerPrefs: the results after a run, missions and their claim, the daily reward streak,
 * settings, language, the menu high score and the cheats. Most tests begin with Play.Start, which
 * resets the engine and can write saved keys first. A second Start in the same test acts as a new
 * session that reads what the first one saved. PlayRun plays a whole run and skips the continue
 * offer. Mission, Setup and Run build a mission's logic directly and feed it runs without going
 * through the UI.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using Facebook;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// FirstOrDefault gives null when no object has the name; Active turns that null into false
    /// through ?. and == true, while TextOf would throw on it.
    /// </summary>
    static GameObject Named(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);

    static string TextOf(string name) => Named(name).GetComponent<Text>().text;

    static bool Active(string name) => Named(name)?.activeInHierarchy == true;

    /// <summary>
    /// This is read anew on every use, so after a scene reload it names whichever instance is
    /// current; ResultsSave compares it against one it kept.
    /// </summary>
    static InventoryManager Inventory => InventoryManager.Instance;

    /// <summary>
    /// The kinds come in the order MissionsController holds its logic objects, so the assertions
    /// check both which kinds there are and which slot each is in.
    /// </summary>
    static MissionType[] Kinds() =>
        MissionsController.Instance.MissionLogic.Select(m => m.GetComponent<MissionController>().Type).ToArray();

    /// <summary>
    /// The last claim day is stored as DateTime.ToBinary text, which the daily test reads back with
    /// long.Parse and FromBinary.
    /// </summary>
    static void SaveStreak(DateTime lastDay, int days)
    {
        PlayerPrefs.SetString("last_day", lastDay.ToBinary().ToString());
        PlayerPrefs.SetInt("days_sequence", days);
    }

    // Swims straight up through the coins until the goal holds, then waits for the kraken and
    // skips the continue offer.
    void PlayRun(Func<bool> goal, Action first = null)
    {
        StartRun();
        first?.Invoke();
        // The goal is tested before each stroke, so a goal already met after StartRun and the
        // first action swims no further strokes.
        while (!goal())
        {
            // Each stroke waits up to 300 frames for stamina, so that no swipe is wasted; a wait
            // that runs out fails the test instead of looping forever.
            Assert.True(Until(() => StaminaController.Instance.CanSwin, 300));
            Host.Swipe(0, 700);
            Host.Frames(40);
        }
        // Once the goal holds, the octopus is left alone, and game over may take up to Until's
        // default of 3000 frames.
        Assert.True(Until(() => Game.GameOvered));
        Assert.True(Host.Click("Skip"));
    }

    [Fact]
    public void ResultsSaveTheRecordDoubleTheCoinsAndCollect()
    {
        // A saved record of 10 is below the height the run must reach (asserted > 10), so the
        // new-record panel is expected rather than the regular score.
        Start(() => PlayerPrefs.SetInt("highscore", 10));
        PlayRun(() => Game.CollectedCoins >= 5);
        Assert.True(Host.Click("CloseMissions")); // the run finished missions, shown first
        // The height is the camera's Y truncated to an int; the saved highscore and the menu's
        // HighScoreValue are expected to be that same number.
        var height = (int)Game.CameraRef.CamY;
        var coins = Game.CollectedCoins;
        Assert.True(height > 10);
        Assert.Equal(height, PlayerPrefs.GetInt("highscore"));
        Assert.True(Active("NewHighScore"));
        Assert.False(Active("RegularScore"));
        Assert.Equal("New record!", TextOf("NewRecordText"));

        // Asking for double coins hides the option at once, but the doubled total only shows after
        // the ad reports it finished; for example, 5 coins must read "10" within 300 frames.
        Assert.True(Host.Click("DoubleCoins"));
        Assert.False(Active("DoubleCoinsOption"));
        Assert.True(Host.Ad(true));
        Assert.True(Until(() => TextOf("CollectedAmount") == "" + 2 * coins, 300));

        // These are kept so that, once Collect loads a new GameController, the test can check the
        // managers carry over as the same single instances while the game itself is new and not
        // started.
        var (inventory, sound, missions, game) = (Inventory, SoundController.Instance, MissionsController.Instance, Game);
        Assert.True(Host.Click("Collect"));
        Assert.Equal(2 * coins, inventory.Gold);
        Assert.Equal(2 * coins, PlayerPrefs.GetInt("gold"));
        Assert.True(Until(() => Game != game, 300));
        Host.Frames(1);
        Assert.Same(inventory, Inventory);
        Assert.Same(sound, SoundController.Instance);
        Assert.Same(missions, MissionsController.Instance);
        Assert.False(Game.Started);
        Assert.Single(Engine.Objects, o => o.name == "InventoryManager");
        Assert.Single(Engine.Objects, o => o.name == "MissionsController");
        Assert.Equal("" + height, TextOf("HighScoreValue"));
    }

    [Fact]
    public void MissionsFollowTheHistoryAndPayTheClaim()
    {
        Start();
        // A fresh save starts at the first history stage with these three kinds; MissionText2 and
        // the prize of 3 belong to that stage.
        Assert.Equal(new[] { MissionType.GetCoins, MissionType.GetHeight, MissionType.UseItems }, Kinds());
        Host.Click("CloseDaily");
        Assert.True(Host.Click("Missions"));
        Assert.Equal("Use Shield 1 times", TextOf("MissionText2"));
        Assert.Equal("3", TextOf("MissionPrize"));
        // Claim must not respond while the missions are unfinished.
        Assert.False(Host.Click("ClaimMissions"));
        Host.Click("CloseMissions");

        // The shield is used right after the run starts, which is the UseItems mission; the run's
        // coins and height are expected to finish the other two.
        PlayRun(() => Game.CollectedCoins >= 5, () => Host.Click("Shield"));
        Assert.True(MissionsController.Instance.Showing);
        Assert.False(Active("Collect")); // the results wait behind the missions
        Assert.True(Active("Completed0") && Active("Completed1") && Active("Completed2"));

        Start(); // a new session goes on with the same, finished missions
        Assert.Equal(new[] { MissionType.GetCoins, MissionType.GetHeight, MissionType.UseItems }, Kinds());
        Host.Click("CloseDaily");
        Host.Click("Missions");
        // The claim pays the 3-pearl prize, saves history stage 1 and replaces the kinds with the
        // next stage's, whose prize is 4 and whose marks are cleared.
        Assert.True(Host.Click("ClaimMissions"));
        Assert.Equal(3, Inventory.Pearl);
        Assert.Equal(3, PlayerPrefs.GetInt("pearl"));
        Assert.Equal(1, PlayerPrefs.GetInt("history_stage"));
        Assert.Equal(new[] { MissionType.AccumulateCoins, MissionType.NoCoins, MissionType.NoItems }, Kinds());
        Assert.Equal("4", TextOf("MissionPrize"));
        Assert.Equal("Get 30 coins in total", TextOf("MissionText0"));
        Assert.False(Active("Completed0"));
    }

    [Fact]
    public void DailyRewardOpensPaysAndCountsDown()
    {
        Start();
        // A fresh save has no last_day, so the reward panel opens by itself at Start.
        Assert.True(Game.DailyReward.Showing);
        Assert.Equal("Claim", TextOf("DailyText"));
        Assert.True(Host.Click("ClaimDaily"));
        // Day one pays 30 gold. The Claim label then becomes an hh:mm:ss countdown, and a second
        // claim on the same day is refused.
        Assert.Equal(30, Inventory.Gold);
        Assert.Equal(1, PlayerPrefs.GetInt("days_sequence"));
        Assert.Equal(DateTime.Today, DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("last_day"))));
        Assert.Matches(@"^\d\d:\d\d:\d\d$", TextOf("DailyText"));
        Assert.False(Host.Click("ClaimDaily"));
        Assert.True(Named("Check1").GetComponent<Image>().enabled);
        Assert.False(Active("Notification"));

        Start(); // claimed today: it stays shut
        Assert.False(Game.DailyReward.Showing);

        // A gap of two days breaks the streak, so the claim counts as day one again: 30 gold kept
        // from the first claim plus 30 more gives 60.
        Start(() => SaveStreak(DateTime.Today.AddDays(-2), 3));
        Assert.True(Game.DailyReward.Showing);
        Assert.True(Host.Click("ClaimDaily"));
        Assert.Equal(60, Inventory.Gold); // the first day's gold again, not the fourth day's shields
        Assert.Equal(1, Inventory.Shield);
        Assert.Equal(1, Game.DailyReward.DaysSequence);
    }

    [Fact]
    public void SettingsSaveSoundPerformanceAndLogin()
    {
        Start();
        Host.Click("CloseDaily");
        Assert.True(Host.Click("Config"));
        var sound = SoundController.Instance;
        var config = Named("ConfigPanel").GetComponent<MenuConfigController>();
        // Volumes are set before muting. Muting drops the music source to 0, but 0.3 and 0.6 stay
        // as the saved volumes that the next session restores.
        Assert.True(Host.Slide("SfxVolume", 0.3f) && Host.Slide("MusicVolume", 0.6f));
        Assert.True(Host.Toggle("SfxMute") && Host.Toggle("MusicMute"));
        Assert.Equal(0f, sound.MusicSource.volume);
        Assert.False(Host.Slide("SfxVolume", 1f)); // a muted slider rests at zero
        Assert.Equal((0.3f, 0.6f), (sound.SfxVolume, sound.BmgVolume));

        // Turning performance mode on first raises an alert; only AlertConfirm applies it, which
        // disables the water effect and hides the god rays and both particle objects.
        Assert.True(Host.Click("Performance"));
        Assert.Equal("Performance mode", TextOf("AlertTitle"));
        Assert.True(config.WaterEffect.enabled); // only asked so far
        Assert.True(Host.Click("AlertConfirm"));
        Assert.True(config.PerformanceMode);
        Assert.False(config.WaterEffect.enabled || config.GodRays.activeSelf || config.BackgroundParticle.activeSelf || config.TrailParticle.activeSelf);

        // Each press of Facebook flips the login and swaps the button's sprite between the logout
        // and login images.
        Assert.True(Host.Click("Facebook"));
        Assert.True(FacebookLogin.IsLoggedIn);
        Assert.Same(config.LogoutFacebook, config.FacebookImage.sprite);
        Assert.True(Host.Click("Facebook"));
        Assert.False(FacebookLogin.IsLoggedIn);
        Assert.Same(config.LoginFacebook, config.FacebookImage.sprite);
        Assert.True(Host.Click("CloseConfig"));

        Start(); // everything comes back
        sound = SoundController.Instance;
        config = Named("ConfigPanel").GetComponent<MenuConfigController>();
        Assert.Equal((0.3f, 0.6f, true, true), (sound.SfxVolume, sound.BmgVolume, sound.MutedSfx, sound.MutedBmg));
        Assert.True(config.SfxMute.isOn && config.BmgMute.isOn);
        Assert.True(config.PerformanceMode);
        Assert.False(config.WaterEffect.enabled);
        Host.Click("CloseDaily");
        Host.Click("Config");
        Assert.True(Host.Click("Performance")); // turning it off needs no alert
        Assert.True(config.WaterEffect.enabled);
        // The off state is saved as 0 under performance_mode.
        Assert.Equal(0, PlayerPrefs.GetInt("performance_mode"));
    }

    [Fact]
    public void SystemLanguagePicksTheTexts()
    {
        // LANG must be set before Start reads it; Play's constructor has set en_US, and this
        // overrides it for this test only.
        Environment.SetEnvironmentVariable("LANG", "pt_BR.UTF-8");
        Start();
        Assert.Equal("Pegar", TextOf("DailyText"));
        Host.Click("CloseDaily");
        Host.Click("Missions");
        Assert.Equal("Pegue 5 moedas em um nado", TextOf("MissionText0"));
        Assert.Equal("Use Escudo 1 vezes", TextOf("MissionText2"));
    }

    [Fact]
    public void MenuHighScoreShowsTheSavedOneOrGoes()
    {
        Start();
        // With no saved highscore the HighScore object is absent from the scene, so Named gives
        // null.
        Assert.Null(Named("HighScore"));
        Start(() => PlayerPrefs.SetInt("highscore", 42));
        Assert.Equal("42", TextOf("HighScoreValue"));
    }

    [Fact]
    public void CheatsPayOrClearAfterEnoughTaps()
    {
        Start(() => PlayerPrefs.SetInt("highscore", 42));
        Host.Click("CloseDaily");
        // Four taps pay nothing; the fifth pays and sets the tap counter back to 0.
        for (var i = 0; i < 4; i++)
        {
            Host.Click("CheatMoney");
        }
        Assert.Equal(0, Inventory.Gold);
        Host.Click("CheatMoney");
        Assert.Equal((999999, 9999), (Inventory.Gold, Inventory.Pearl));
        Assert.Equal(999999, PlayerPrefs.GetInt("gold"));
        Assert.Equal("Trapaça ativada: MONEY!", TextOf("FinishedMissionText"));
        Assert.Equal(0, Named("CheatMoney").GetComponent<CheatController>().CurrentTouch);

        // Five taps on CheatClear empty the gold and pearls and delete highscore and first_time;
        // the test expects one shield to be left.
        for (var i = 0; i < 5; i++)
        {
            Host.Click("CheatClear");
        }
        Assert.Equal((0, 0, 1), (Inventory.Gold, Inventory.Pearl, Inventory.Shield));
        Assert.Equal(0, PlayerPrefs.GetInt("gold"));
        Assert.False(PlayerPrefs.HasKey("highscore") || PlayerPrefs.HasKey("first_time"));
    }

    [Fact]
    public void LanguageTextsSurviveJson()
    {
        // IncludeFields is needed because System.Text.Json skips public fields by default, and
        // these option types carry their texts in fields.
        var options = new JsonSerializerOptions { IncludeFields = true };
        // Each public field of LanguageOptionJson is paired with the LanguageOption field of the
        // same name; those pairs are what the round trip is checked on.
        var fields = typeof(LanguageOptionJson).GetFields().Select(f => typeof(LanguageOption).GetField(f.Name)).ToArray();
        var file = Path.Combine(AppContext.BaseDirectory, "Languages", "Portuguese.json");
        var source = JsonSerializer.Deserialize<LanguageOption>(File.ReadAllText(file), options);
        // The asset leaves some texts out; those get one too, so that every field is seen to travel.
        foreach (var f in fields.Where(f => f.GetValue(source) == null))
        {
            // A missing string gets its own field name. Any other type gets an object read from
            // JSON with only Title set to the field name, so every value is distinct and its
            // origin can be seen.
            f.SetValue(source, f.FieldType == typeof(string) ? f.Name : JsonSerializer.Deserialize($"{{\"Title\":\"{f.Name}\"}}", f.FieldType, options));
        }
        // The round trip goes LanguageOption to LanguageOptionJson, then to JSON text, back to
        // LanguageOption, into a new LanguageOptionJson, and LoadInfoTo copies that into an empty
        // target.
        var json = JsonSerializer.Serialize(new LanguageOptionJson(source), options);
        var target = new LanguageOption();
        new LanguageOptionJson(JsonSerializer.Deserialize<LanguageOption>(json, options)).LoadInfoTo(target);
        // This is not one of the filled-in names, so it can only have come from the asset file
        // itself.
        Assert.Equal("Desligar", target.PerformanceModal.Confirm);
        Assert.All(fields, f => Assert.Equal(JsonSerializer.Serialize(f.GetValue(source), options), JsonSerializer.Serialize(f.GetValue(target), options)));
    }

    [Fact]
    public void DailyStreakEdges()
    {
        // A saved claim day in the future resets the streak to 0 and sets LastDay to yesterday.
        Start(() => SaveStreak(DateTime.Today.AddDays(3), 4)); // a last claim in the future
        Assert.Equal(0, Game.DailyReward.DaysSequence);
        Assert.Equal(DateTime.Today.AddDays(-1), Game.DailyReward.LastDay);

        // A full week claimed through yesterday starts again; claimed today, it waits for tomorrow.
        Start(() => SaveStreak(DateTime.Today.AddDays(-1), 7));
        // Start itself writes the saved streak back to 0 when a full week ended yesterday, before
        // any claim.
        Assert.Equal(0, PlayerPrefs.GetInt("days_sequence"));
        Start(() => SaveStreak(DateTime.Today, 7));
        Assert.Equal(7, Game.DailyReward.DaysSequence);
        Assert.False(Game.DailyReward.Showing);

        // Six days through yesterday make today the seventh day, whose prize mixes gold, pearls
        // and four of each item, and its Check7 mark is lit.
        Start(() => SaveStreak(DateTime.Today.AddDays(-1), 6));
        Assert.True(Host.Click("ClaimDaily"));
        Assert.Equal(new[] { 500, 20, 4, 4, 4 }, new[] { Inventory.Gold, Inventory.Pearl, Inventory.GreenPotion, Inventory.YellowPotion, Inventory.Shield });
        Assert.True(Named("Check7").GetComponent<Image>().enabled);
    }

    // A mission's logic as MissionsController spawns it: Awake loads what its kind saved.
    static MissionController Mission(MissionType type)
    {
        // The object starts inactive so that Awake, which needs Type, waits until Type is set;
        // SetActive(true) then runs it.
        var go = new GameObject("Mission" + type);
        go.SetActive(false);
        var mission = go.AddComponent<MissionController>();
        mission.Type = type;
        go.SetActive(true);
        return mission;
    }

    /// <summary>
    /// item is an ItemType cast to int, and only the UseItems case passes one.
    /// </summary>
    static IMissionController Setup(MissionType type, int target, int item = 0)
    {
        IMissionController mission = Mission(type);
        mission.SetupMission(target, item);
        return mission;
    }

    static void Run(IMissionController mission, int height, int coins, params ItemType[] used)
    {
        // One run always goes StartedGame, then each item used, then FinishedGame with the height
        // and coins reached.
        mission.StartedGame();
        foreach (var item in used)
        {
            mission.ItemUsed((int)item);
        }
        mission.FinishedGame(height, coins);
    }

    [Fact]
    public void MissionKindsCountTheirOwnRuns()
    {
        Start();
        var bestCoins = Setup(MissionType.GetCoins, 5);
        var allCoins = Setup(MissionType.AccumulateCoins, 5);
        var bestHeight = Setup(MissionType.GetHeight, 20);
        var allHeight = Setup(MissionType.AccumulateHeight, 20);
        var noCoins = Setup(MissionType.NoCoins, 10);
        var noItems = Setup(MissionType.NoItems, 10);
        var shields = Setup(MissionType.UseItems, 2, (int)ItemType.Shield);
        var spend = Setup(MissionType.SpendCoins, 15);
        var all = new[] { bestCoins, allCoins, bestHeight, allHeight, noCoins, noItems, shields, spend };

        // Each of these falls short once: 1 coin spoils NoCoins, a green potion spoils NoItems,
        // one shield is 1 of 2, and 10 spent is short of 15.
        Run(noCoins, 50, 1);
        Run(noItems, 50, 0, ItemType.GreenPotion);
        Run(shields, 100, 100, ItemType.GreenPotion, ItemType.Shield);
        spend.StoreExpend(10);
        foreach (var m in new[] { bestCoins, allCoins, bestHeight, allHeight })
        {
            Run(m, 15, 3);
            Run(m, 15, 3);
        }
        // Worked through: two runs of height 15 with 3 coins give totals of 6 ≥ 5 and 30 ≥ 20,
        // which finish the accumulating kinds. The best of 3 < 5 and 15 < 20 leave the best-run
        // kinds open.
        Assert.Equal(new[] { false, true, false, true, false, false, false, false }, all.Select(m => m.CheckFinished()));

        // In the second round, 12 ≥ 10 with no coins finishes NoCoins, and NoItems finishes with
        // no items despite 9 coins. The second shield makes 2 of 2 across runs, and 10 + 5 reaches
        // the 15 to spend.
        Run(noCoins, 12, 0);
        Run(noItems, 12, 9); // a new run forgets the last one's items
        spend.StoreExpend(5);
        Run(shields, 0, 0, ItemType.Shield);
        Assert.All(new[] { noCoins, noItems, shields, spend }, m => Assert.True(m.CheckFinished()));
        // The banner shows the last mission finished in this round, the shield one.
        Assert.Equal("Use Shield 2 times", TextOf("FinishedMissionText"));

        // Completed stays completed: no second banner, and a new copy loads it finished.
        Named("FinishedMissionText").GetComponent<Text>().text = "";
        Run(shields, 0, 0, ItemType.Shield);
        Assert.Equal("", TextOf("FinishedMissionText"));
        Assert.True(((IMissionController)Mission(MissionType.UseItems)).CheckFinished());
    }
}
