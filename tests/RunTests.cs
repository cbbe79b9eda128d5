using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// A run as the player plays it through Host: the start, swimming, stamina, the climb, hazards,
/// coins, items, pause and the continue offered on death, then the continue's prices and limits.
/// </summary>
public class RunTests : Play
{
    static StaminaController Stamina => StaminaController.Instance;

    static InventoryManager Inventory => InventoryManager.Instance;

    static float CamY => Game.CameraRef.CamY;

    static GameObject Named(string name) => Engine.Objects.First(go => go.name == name);

    static bool Shown(string button) => Host.Find<Button>(button) != null;

    static string Label(string name) => Host.Find<Text>(name).text;

    // The octopus is put on the object at rest, and one frame lets the physics see the contact.
    static void MoveOnto(GameObject target)
    {
        Octopus.Rigidbody2D.velocity = Vector2.zero;
        Octopus.transform.position = target.transform.position;
        Host.Frames(1);
    }

    static void DieOnKraken()
    {
        MoveOnto(Named("Kraken"));
        Assert.True(Octopus.Dead && Game.GameOvered);
    }

    // Waits for the octopus to come back, and a frame more for the physics to see it away.
    static void Revived()
    {
        Assert.True(Until(() => !Octopus.Dead, 200));
        Host.Frames(1);
    }

    static void BuyContinue(string button)
    {
        Assert.True(Host.Click(button));
        Assert.True(Host.Click("AlertConfirm"));
        Revived();
    }

    [Fact]
    public void SwipeOnTheOctopusStartsTheRun()
    {
        // Saved missions, the first already finished before this run.
        Start(() =>
        {
            PlayerPrefs.SetInt("selected_mission_0", 0);
            PlayerPrefs.SetInt("selected_mission_1", 1);
            PlayerPrefs.SetInt("selected_mission_2", 6);
            PlayerPrefs.SetInt("mission_GetCoins_finished", 1);
        });
        Host.Click("CloseDaily");
        Host.Drag(new Vector3(540, 1200), 0, 400);
        Assert.False(Game.Started);
        Assert.Null(Game.LastTerrainTransform);

        Host.Swipe(0, 400);
        Host.Frames(30);
        Assert.True(Game.Started);
        Assert.False(Shown("Missions"));
        Assert.True(Shown("Pause") && Shown("GreenPotion"));
        Assert.Equal(1, Game.TerrainParent.childCount);
        Assert.Equal(20f, Game.LastTerrainTransform.position.y);
        Assert.Equal(1, MissionsController.Instance.InitialFinished);
    }

    [Fact]
    public void SwipeLaunchesTheOctopusAndSpendsOneStamina()
    {
        Start();
        StartRun();
        Assert.Equal(2, Stamina.CurrentStamina);
        Host.Swipe(300, 300);
        var velocity = Octopus.Rigidbody2D.velocity;
        // The camera rises while the finger drags, so the world drag is a bit steeper.
        Assert.True(velocity.magnitude > 5f);
        Assert.InRange(velocity.y / velocity.x, 1f, 1.02f);
        Assert.Equal(1, Stamina.CurrentStamina);

        // 80 pixels are 0.83 units: a tap.
        Host.Swipe(80, 0);
        Assert.Equal(Vector2.zero, Octopus.Rigidbody2D.velocity);
        Host.Drag(new Vector3(540, 1700), 0, -400);
        Assert.Equal(Vector2.zero, Octopus.Rigidbody2D.velocity);
        Assert.Equal(1, Stamina.CurrentStamina);

        // Once the run is on, a press away from the octopus swims too.
        Host.Drag(new Vector3(540, 600), 0, 400);
        Assert.True(Octopus.Rigidbody2D.velocity.y > 5f);
        Assert.Equal(0, Stamina.CurrentStamina);
    }

    static Touch Finger(int id, Vector2 position, TouchPhase phase) => new Touch { fingerId = id, position = position, phase = phase };

    [Fact]
    public void TouchOnTheOctopusStartsTheRunAndOtherFingersAreSkipped()
    {
        Start();
        Host.Click("CloseDaily");
        Host.Touch(0, 400);
        Host.Frames(30);
        Assert.True(Game.Started);
        Assert.Equal(2, Stamina.CurrentStamina);

        // Finger 0 swipes up; finger 1, which begins low on the left meanwhile, is not followed.
        Vector2 at = Host.ToScreen(Octopus.transform.position);
        var up = at + new Vector2(0, 400);
        Input.SetTouches(Finger(0, at, TouchPhase.Began));
        Host.Frames(1);
        Input.SetTouches(Finger(0, up, TouchPhase.Moved), Finger(1, new Vector2(100, 300), TouchPhase.Began));
        Host.Frames(1);
        Assert.True(Game.Swiping);
        Assert.Equal(0, Game.FingerId);
        // Finger 1 moving does not move the swipe's end.
        Input.SetTouches(Finger(0, up, TouchPhase.Stationary), Finger(1, new Vector2(900, 300), TouchPhase.Moved));
        Host.Frames(1);
        Input.SetTouches(Finger(0, up, TouchPhase.Ended), Finger(1, new Vector2(900, 300), TouchPhase.Stationary));
        Host.Frames(1);
        Assert.False(Game.Swiping);
        Assert.Equal(0f, Octopus.Rigidbody2D.velocity.x);
        Assert.True(Octopus.Rigidbody2D.velocity.y > 5f);
        Assert.Equal(1, Stamina.CurrentStamina);

        // With finger 1 still held, finger 0 swipes again, to the right; finger 1 lifting ends nothing.
        at = Host.ToScreen(Octopus.transform.position);
        Input.SetTouches(Finger(0, at, TouchPhase.Began), Finger(1, new Vector2(900, 300), TouchPhase.Stationary));
        Host.Frames(1);
        Assert.True(Game.Swiping);
        Input.SetTouches(Finger(0, at + new Vector2(400, 0), TouchPhase.Moved), Finger(1, new Vector2(900, 300), TouchPhase.Ended));
        Host.Frames(1);
        Assert.True(Game.Swiping);
        Input.SetTouches(Finger(0, at + new Vector2(400, 0), TouchPhase.Ended));
        Host.Frames(1);
        Assert.True(Octopus.Rigidbody2D.velocity.x > 5f);
        Assert.Equal(0, Stamina.CurrentStamina);
    }

    [Fact]
    public void StaminaComesBackOnePointPerRegenTime()
    {
        Start();
        StartRun();
        Host.Swipe(0, 200);
        Host.Swipe(0, 200);
        Assert.Equal(0, Stamina.CurrentStamina);
        Host.Swipe(0, 200);
        Assert.Equal(Vector2.zero, Octopus.Rigidbody2D.velocity);
        Assert.False(Game.Swiping);

        // StaminaRegenTime is 3 s, 180 frames, counted from the last stroke.
        Host.Frames(165);
        Assert.Equal(0, Stamina.CurrentStamina);
        Host.Frames(20);
        Assert.Equal(1, Stamina.CurrentStamina);
        Host.Frames(180);
        Assert.Equal(2, Stamina.CurrentStamina);
    }

    [Fact]
    public void CameraClimbsAndTerrainComesAboveIt()
    {
        Start();
        StartRun();
        var start = CamY;
        Host.Frames(60);
        Assert.True(CamY > start);
        Assert.Equal(CamY, Camera.main.transform.position.y);

        // Swimming up, the camera keeps the octopus within FollowOffset of its centre.
        Host.Swipe(0, 600);
        Host.Frames(40);
        Host.Swipe(0, 600);
        Host.Frames(40);
        Assert.True(CamY >= Octopus.transform.position.y - Game.CameraRef.FollowOffset - 0.01f);

        // The octopus rests and falls behind: the camera goes on up without it.
        Assert.True(Until(() => Game.TerrainParent.childCount == 3, 1000));
        Assert.True(Octopus.transform.position.y < CamY - 5f);

        // Each terrain comes 20 above the last, once the camera is within SpawnDistance (15) of it.
        var heights = Enumerable.Range(0, 3).Select(i => Game.TerrainParent.GetChild(i).position.y);
        Assert.Equal(new[] { 20f, 40f, 60f }, heights);
        Assert.InRange(40f - CamY, 14.5f, 15f);
    }

    [Fact]
    public void HazardKillsAndShieldTakesOneHitButNotTheKrakens()
    {
        Start();
        StartRun();
        var enemy = Engine.Objects.First(go => go.CompareTag("Enemy"));
        Host.Click("Shield");
        MoveOnto(enemy);
        Assert.False(Octopus.Dead);
        Assert.True(Octopus.CanUseShield);

        // Once the 2 s of grace are over, the next touch kills.
        Host.Frames(130);
        Octopus.transform.position += new Vector3(5, 0, 0);
        Host.Frames(1);
        MoveOnto(enemy);
        Assert.True(Octopus.Dead && Game.GameOvered);

        Start(() => PlayerPrefs.SetInt("shield", 1));
        StartRun();
        Host.Click("Shield");
        DieOnKraken();
        Assert.False(Octopus.CanUseShield);
    }

    [Fact]
    public void CoinPickedUpCountsOnce()
    {
        Start();
        StartRun();
        var coin = Named("Coin");
        // Both of the octopus's colliders meet the coin in the same frame.
        MoveOnto(coin);
        Assert.Equal(1, Game.CollectedCoins);
        Assert.True(coin == null);
        Host.Frames(10);
        Assert.Equal(1, Game.CollectedCoins);
    }

    [Fact]
    public void ItemsSpendTheSavedStockAndAreRefusedWithNone()
    {
        Start();
        StartRun();
        Host.Click("Shield");
        Assert.False(Octopus.CanUseShield);
        Host.Click("GreenPotion");
        Assert.True(PotionsController.Instance.CurrentGreenPotionTime > 0f);
        Assert.Equal((0, 0), (Inventory.Shield, PlayerPrefs.GetInt("shield")));
        Assert.Equal((0, 0), (Inventory.GreenPotion, PlayerPrefs.GetInt("green_potion")));
        Assert.Equal("0", Label("GreenAmount"));

        // The green potion fills the stamina on each stroke while it runs.
        Host.Swipe(0, 200);
        Assert.Equal(3, Stamina.CurrentStamina);
        Host.Swipe(0, 200);
        Assert.Equal(3, Stamina.CurrentStamina);

        // The next session reads the stock left: no green potion, no shield, one yellow potion.
        Start();
        StartRun();
        Host.Click("GreenPotion");
        Host.Click("Shield");
        Assert.Equal(0f, PotionsController.Instance.CurrentGreenPotionTime);
        Assert.True(Octopus.CanUseShield);
        Host.Click("YellowPotion");
        Assert.True(PotionsController.Instance.CurrentYellowPotionTime > 0f);
        Assert.True(Octopus.TintSystem.isPlaying);
        Assert.Equal((0, 0), (Inventory.YellowPotion, PlayerPrefs.GetInt("yellow_potion")));
    }

    [Fact]
    public void PauseFreezesAndResumeRestoresTheVelocity()
    {
        Start();
        StartRun();
        var velocity = Octopus.Rigidbody2D.velocity;
        Host.Click("Pause");
        Assert.True(Game.Paused && Shown("Resume"));
        Assert.Equal(Vector2.zero, Octopus.Rigidbody2D.velocity);

        var at = Octopus.transform.position;
        var camY = CamY;
        Host.Swipe(0, 400);
        Host.Frames(200);
        Assert.Equal(at, Octopus.transform.position);
        Assert.Equal(camY, CamY);
        Assert.Equal(2, Stamina.CurrentStamina);

        // The resume frame's drag takes a little off.
        Host.Click("Resume");
        Assert.False(Game.Paused || Shown("Resume"));
        Assert.InRange(Octopus.Rigidbody2D.velocity.y, velocity.y * 0.95f, velocity.y);
    }

    [Fact]
    public void DeathOffersTheContinue()
    {
        Start(() => PlayerPrefs.SetInt("pearl", 14));
        StartRun();
        DieOnKraken();
        Assert.True(Game.Paused);
        Assert.True(Host.Click("WatchVideo"));
        Assert.True(Host.Ad(true));
        Revived();
        Assert.False(Game.GameOvered || Game.Paused);

        // The video is spent for this run; pearls at a doubling price follow.
        foreach (var (price, left) in new[] { (2, 12), (4, 8), (8, 0) })
        {
            DieOnKraken();
            Assert.False(Shown("WatchVideo"));
            Assert.Equal(price.ToString(), Label("PotionAmount"));
            BuyContinue("UsePotion");
            Assert.Equal((left, left), (Inventory.Pearl, PlayerPrefs.GetInt("pearl")));
        }

        DieOnKraken();
        Assert.False(Shown("WatchVideo") || Shown("UsePotion"));
        // The coins met on each respawn finished a mission, which shows before the results.
        Assert.True(Host.Click("CloseMissions"));
        Assert.True(Shown("Collect"));
    }

    [Fact]
    public void PearlContinueStopsAfterThreeUsesWhileTheVideoIsOffered()
    {
        Start(() => PlayerPrefs.SetInt("pearl", 30));
        StartRun();
        foreach (var price in new[] { 2, 4, 8 })
        {
            DieOnKraken();
            Assert.True(Shown("WatchVideo"));
            Assert.Equal(price.ToString(), Label("SmallPotionAmount"));
            BuyContinue("SmallPotion");
        }

        // 16 pearls would pay the next price; the cap refuses it.
        DieOnKraken();
        Assert.False(Named("SmallPotionAmountHolder").activeSelf);
        Host.Click("SmallPotion");
        Assert.False(Shown("AlertConfirm"));
        Assert.Equal(16, Inventory.Pearl);
    }

    [Fact]
    public void CancelChargesNothingShortPearlsRefuseAndAClosedVideoEndsTheRun()
    {
        Start(() => PlayerPrefs.SetInt("pearl", 13));
        StartRun();
        DieOnKraken();
        Host.Click("SmallPotion");
        Assert.True(Host.Click("AlertCancel"));
        Assert.Equal(13, Inventory.Pearl);
        Assert.True(Octopus.Dead && Shown("WatchVideo"));
        BuyContinue("SmallPotion");
        DieOnKraken();
        BuyContinue("SmallPotion");
        Assert.Equal(7, Inventory.Pearl);

        // 7 pearls do not pay 8 (they would pay a price that grew by 2 a time).
        DieOnKraken();
        Assert.False(Named("SmallPotionAmountHolder").activeSelf);
        Host.Click("SmallPotion");
        Assert.False(Shown("AlertConfirm"));

        Host.Click("WatchVideo");
        Assert.True(Host.Ad(false));
        Assert.True(Octopus.Dead && Shown("Collect"));
        Assert.Equal(7, Inventory.Pearl);
    }
}
