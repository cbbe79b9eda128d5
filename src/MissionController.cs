using UnityEngine;

/// <summary>
/// One mission's logic, of the kind Type. Its target, item, progress and finished state are kept
/// in PlayerPrefs under keys named after the kind, so logic spawned again after a restart goes on
/// where it was; SetupMission starts the kind anew.
/// </summary>
public class MissionController : MonoBehaviour, IMissionController
{
    public MissionType Type;

    public int MinValue;

    public int MaxValue;

    private int _target;
    private int _item;
    private int _progress;
    private bool _finished;
    private bool _usedItem;

    private string Key => "mission_" + Type;

    private void Awake()
    {
        _target = PlayerPrefs.GetInt(Key + "_target");
        _item = PlayerPrefs.GetInt(Key + "_item");
        _progress = PlayerPrefs.GetInt(Key + "_progress");
        _finished = PlayerPrefs.GetInt(Key + "_finished") == 1;
    }

    /// <summary>
    /// value1 is the target amount and value2 the item; -1 picks either at random.
    /// </summary>
    public void SetupMission(int value1, int value2)
    {
        _target = value1 < 0 ? Random.Range(MinValue, MaxValue + 1) : value1;
        _item = value2 < 0 ? Random.Range(0, (int)ItemType.Shield + 1) : value2;
        _progress = 0;
        _finished = false;
        Save();
    }

    public bool CheckFinished()
    {
        return _finished;
    }

    public void StartedGame()
    {
        _usedItem = false;
    }

    public void ItemUsed(int itemIndex)
    {
        _usedItem = true;
        if (Type == MissionType.UseItems && itemIndex == _item)
        {
            Advance(_progress + 1);
        }
    }

    /// <summary>
    /// Single-run kinds keep the best run as progress; the accumulating kinds add the run to it.
    /// </summary>
    public void FinishedGame(int height, int coins)
    {
        switch (Type)
        {
            case MissionType.GetCoins:
                Advance(Mathf.Max(_progress, coins));
                break;
            case MissionType.GetHeight:
                Advance(Mathf.Max(_progress, height));
                break;
            case MissionType.AccumulateCoins:
                Advance(_progress + coins);
                break;
            case MissionType.AccumulateHeight:
                Advance(_progress + height);
                break;
            case MissionType.NoCoins:
                if (coins == 0)
                {
                    Advance(Mathf.Max(_progress, height));
                }
                break;
            case MissionType.NoItems:
                if (!_usedItem)
                {
                    Advance(Mathf.Max(_progress, height));
                }
                break;
        }
    }

    public void StoreExpend(int amount)
    {
        if (Type == MissionType.SpendCoins)
        {
            Advance(_progress + amount);
        }
    }

    public string GetDescription()
    {
        var language = LanguageController.Instance.ActualLanguage;
        string text = null;
        switch (Type)
        {
            case MissionType.GetCoins:
                text = language.MissionGetCoins;
                break;
            case MissionType.GetHeight:
                text = language.MissionGetHeight;
                break;
            case MissionType.AccumulateCoins:
                text = language.MissionAccumulateCoins;
                break;
            case MissionType.AccumulateHeight:
                text = language.MissionAccumulateHeight;
                break;
            case MissionType.SpendCoins:
                text = language.MissionSpendCoins;
                break;
            case MissionType.NoCoins:
                text = language.MissionNoCoins;
                break;
            case MissionType.NoItems:
                text = language.MissionNoItems;
                break;
            case MissionType.UseItems:
                text = language.MissionUseItems;
                break;
        }

        return language.FormatItemText(language.FormatAmountText(text, _target), _item);
    }

    /// <summary>
    /// A finished mission keeps its state; the banner shows once, when the target is reached.
    /// </summary>
    private void Advance(int progress)
    {
        if (_finished)
        {
            return;
        }

        _progress = progress;
        if (_progress >= _target)
        {
            _finished = true;
            MissionsController.FinishMission(GetDescription());
        }

        Save();
    }

    private void Save()
    {
        PlayerPrefs.SetInt(Key + "_target", _target);
        PlayerPrefs.SetInt(Key + "_item", _item);
        PlayerPrefs.SetInt(Key + "_progress", _progress);
        PlayerPrefs.SetInt(Key + "_finished", _finished ? 1 : 0);
        PlayerPrefs.Save();
    }
}
