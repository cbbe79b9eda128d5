// The engine's part that stands for the player and the screen: it runs frames, turns swipes into
// mouse input or touches, presses named buttons, moves sliders and toggles, ends ads and reads the screen.
using System.Globalization;
using System.Text;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    public const float FrameTime = 1f / 60f;

    /// <summary>
    /// Loads scene_game on a fresh engine and runs its first frame.
    /// </summary>
    public static void Start()
    {
        Engine.Reset();
        Scene.Register();
        Engine.LoadScene(Scene.Name);
        Frames(1);
    }

    public static void Frames(int count)
    {
        for (var i = 0; i < count; i++)
        {
            Engine.Frame(FrameTime);
        }
    }

    /// <summary>
    /// Presses on the octopus, drags by dx, dy screen pixels and releases, one frame each.
    /// </summary>
    public static void Swipe(float dx, float dy)
    {
        Drag(ToScreen(GameController.Instance.OctopusController.transform.position), dx, dy);
    }

    public static void Drag(Vector3 from, float dx, float dy)
    {
        var to = from + new Vector3(dx, dy, 0);
        Input.SetMouse(from, true);
        Frames(1);
        Input.SetMouse(to, true);
        Frames(1);
        Input.SetMouse(to, false);
        Frames(1);
    }

    /// <summary>
    /// The swipe made with one finger: it begins on the octopus, moves by dx, dy screen pixels and
    /// ends, one frame each.
    /// </summary>
    public static void Touch(float dx, float dy)
    {
        var from = ToScreen(GameController.Instance.OctopusController.transform.position);
        Input.SetTouches(new Touch { fingerId = 0, position = from, phase = TouchPhase.Began });
        Frames(1);
        var to = new Vector2(from.x + dx, from.y + dy);
        Input.SetTouches(new Touch { fingerId = 0, position = to, phase = TouchPhase.Moved });
        Frames(1);
        Input.SetTouches(new Touch { fingerId = 0, position = to, phase = TouchPhase.Ended });
        Frames(1);
    }

    public static Vector3 ToScreen(Vector3 world)
    {
        var camera = Camera.main;
        var pixelsPerUnit = Screen.height / (2f * camera.orthographicSize);
        var offset = world - camera.transform.position;
        return new Vector3(Screen.width / 2f + offset.x * pixelsPerUnit, Screen.height / 2f + offset.y * pixelsPerUnit, 0);
    }

    /// <summary>
    /// Presses the named button when it is active, enabled and interactable.
    /// </summary>
    public static bool Click(string name)
    {
        var button = Find<Button>(name);
        if (button == null || !button.enabled || !button.interactable)
        {
            return false;
        }
        button.onClick.Invoke();
        Frames(1);
        return true;
    }

    public static bool Slide(string name, float value)
    {
        var slider = Find<Slider>(name);
        if (slider == null || !slider.interactable)
        {
            return false;
        }
        slider.value = value;
        Frames(1);
        return true;
    }

    public static bool Toggle(string name)
    {
        var toggle = Find<Toggle>(name);
        if (toggle == null)
        {
            return false;
        }
        toggle.isOn = !toggle.isOn;
        Frames(1);
        return true;
    }

    /// <summary>
    /// Ends the open video ad, watched to the end or closed early.
    /// </summary>
    public static bool Ad(bool watched)
    {
        if (!RewardBasedVideoAd.Instance.IsShowing)
        {
            return false;
        }
        RewardBasedVideoAd.Instance.Finish(watched);
        Frames(1);
        return true;
    }

    public static T Find<T>(string name) where T : Component
    {
        foreach (var go in Engine.Objects)
        {
            if (go.name == name && go.activeInHierarchy)
            {
                return go.GetComponent<T>();
            }
        }
        return null;
    }

    /// <summary>
    /// Height, coins, stamina, gold and pearls, then every visible Text as `name: text`.
    /// </summary>
    public static string Show()
    {
        var game = GameController.Instance;
        var stamina = StaminaController.Instance;
        var text = new StringBuilder();
        text.AppendLine($"height: {(int)game.CameraRef.CamY}  coins: {game.CollectedCoins}  stamina: {stamina.CurrentStamina}/{stamina.MaxStamina}  gold: {InventoryManager.Instance.Gold}  pearls: {InventoryManager.Instance.Pearl}");
        foreach (var go in Engine.Objects)
        {
            var label = go.GetComponent<Text>();
            if (go.activeInHierarchy && label != null && label.enabled && !string.IsNullOrEmpty(label.text))
            {
                text.AppendLine($"{go.name}: {label.text}");
            }
        }
        return text.ToString().TrimEnd();
    }

    /// <summary>
    /// Runs one typed line; answers what it shows, or null for `quit`.
    /// </summary>
    public static string Run(string line)
    {
        var words = line.Trim().Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return "";
        }
        var done = true;
        switch (words[0])
        {
            case "frames":
                Frames(int.Parse(words[1]));
                break;
            case "swipe":
                Swipe(Number(words[1]), Number(words[2]));
                break;
            case "touch":
                Touch(Number(words[1]), Number(words[2]));
                break;
            case "click":
                done = Click(words[1]);
                break;
            case "slide":
                done = Slide(words[1], Number(words[2]));
                break;
            case "toggle":
                done = Toggle(words[1]);
                break;
            case "ad":
                done = Ad(words[1] == "watch");
                break;
            case "show":
                return Show();
            case "quit":
                return null;
            default:
                return "unknown: " + line;
        }
        return done ? "" : "not available: " + line;
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }
}
