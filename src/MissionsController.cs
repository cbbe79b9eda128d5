/*
 * Keeps one persistent instance that owns three active missions. It spawns their logic objects
 * from a prefab pool under LogicParent and points each on-screen holder at one. On start it
 * restores indexes saved in PlayerPrefs, or else takes the next history stage or a random draw.
 * Static hooks pass game events to every logic object as messages and do nothing without an
 * instance. Claiming pays the prize, advances the history stage and replaces the missions.
 */
using DG.Tweening;
using Ez.Msg;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MissionsController : MonoBehaviour
{
    /// <summary>
    /// Set by the first Start to run; later copies destroy themselves, so the static hooks reach
    /// that first object.
    /// </summary>
    public static MissionsController Instance;

    public MissionHolder[] MissionHolders;

    public Button ClaimButton;
    public Image ClaimButtonImage;

    public Sprite ClaimButtonOn;
    public Sprite ClaimButtonOff;

    public Transform LogicParent;
    public GameObject[] PossibleMissions;

    public AnimatedItemsUIController UiController;

    public Image BlackFilter;

    /// <summary>
    /// Number of missions already complete when StartGame ran; FinishedGame compares its own count
    /// against this.
    /// </summary>
    public int InitialFinished;

    public RectTransform FinishedTransform;
    public Text FinishedMissionText;

    public int Prize;
    public Text PrizeText;

    /// <summary>
    /// Spawned logic objects in holder order, so entry i pairs with MissionHolders[i] and with
    /// stage.Missions[i].
    /// </summary>
    public List<GameObject> MissionLogic = new List<GameObject>();

    public bool Showing;
    public bool ShowResult;

    public bool NewFinished;

    private MissionHistoryController _missionhistoryController;
    public MissionHistoryController MissionHistoryController
    {
        get
        {
            // Looks the component up on first access and caches it.
            return _missionhistoryController ?? (_missionhistoryController = GetComponent<MissionHistoryController>());
        }
    }

    private void Start()
    {
        // Another copy, such as one in a reloaded scene, destroys itself so the persisted first
        // instance stays the only owner.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;
        DontDestroyOnLoad(gameObject);

        // LoadMissionIndexes also sets Prize. An empty result means nothing was saved, so missions
        // come from history or a random draw, with the UI refresh skipped.
        int[] missions = LoadMissionIndexes();
        if (missions.Length == 0)
        {
            var stage = MissionHistoryController.GetStage();
            if (stage == null)
            {
                ShuffleMissions(true);
            }
            else
            {
                SetMissions(stage, true);
            }
        }
        else
        {
            // Restored missions skip SetupMissions, so no SetupMission message reaches them here.
            SpawnMissionLogic(missions);
        }
    }

    public void Show(bool showResult)
    {
        GameController.Instance.ModalOpen = true;

        BlackFilter.enabled = true;
        UiController.ShowAnimated();

        Showing = true;

        ShowResult = showResult;

        // Update with new info
        foreach (var holder in MissionHolders)
        {
            holder.UpdateUI();
        }

        var isFinished = AllFinished();
        // The claim button works only when every mission logic reports finished.
        ClaimButton.enabled = isFinished;
        ClaimButtonImage.sprite = isFinished ? ClaimButtonOn : ClaimButtonOff;

        PrizeText.text = $"{Prize}";
    }

    public void Hide()
    {
        GameController.Instance.ModalOpen = false;

        Showing = false;

        BlackFilter.enabled = false;
        UiController.HideNormal();

        SoundController.PlaySfx("cancel");

        // When opened with showResult true, closing goes on to the result screen.
        if (ShowResult)
        {
            GameController.Instance.ShowResult();
        }
    }

    /// <summary>
    /// Needs at least three prefabs in PossibleMissions, because each redraw must find an index not
    /// yet chosen.
    /// </summary>
    public void ShuffleMissions(bool preventUpdate = false)
    {
        ClearLogic();

        List<int> selected = new List<int>();

        // Prepare each mission and it's logic
        for (int i = 0; i < 3; i++)
        {
            int toPick = UnityEngine.Random.Range(0, PossibleMissions.Length);
            while (selected.Contains(toPick))
            {
                toPick = UnityEngine.Random.Range(0, PossibleMissions.Length);
            }
            selected.Add(toPick);

            var missionLogic = Instantiate(PossibleMissions[toPick], LogicParent);

            MissionHolders[i].Reference = missionLogic;

            MissionLogic.Add(missionLogic);
        }

        // The integer Range excludes its upper bound, so the prize is 3, 4 or 5.
        Prize = UnityEngine.Random.Range(3, 6);

        // Save the selected, to be able to load it later
        SaveMissionIndexes(selected);

        // With no stage, SetupMissions sends SetupMission(-1, -1) to each logic.
        SetupMissions(preventUpdate);
    }

    /// <summary>
    /// Uses the first three stage entries for indexes and setup values, and the stage's prize
    /// replaces the random one.
    /// </summary>
    public void SetMissions(HistoryStage stage, bool preventUpdate = false)
    {
        ClearLogic();

        List<int> selected = new List<int>();

        // Prepare each mission and it's logic
        for (int i = 0; i < 3; i++)
        {
            int toPick = stage.Missions[i].MissionIndex;
            selected.Add(toPick);

            var missionLogic = Instantiate(PossibleMissions[toPick], LogicParent);

            MissionHolders[i].Reference = missionLogic;

            MissionLogic.Add(missionLogic);
        }

        Prize = stage.Prize;

        // Save the selected, to be able to load it later
        SaveMissionIndexes(selected);

        SetupMissions(preventUpdate, stage);
    }

    public void UpdateUI()
    {
        // Reads the holders through Instance, which is this object once Start has run.
        foreach (var holder in Instance.MissionHolders)
        {
            holder.UpdateUI();
        }

        var isFinished = AllFinished();
        ClaimButton.enabled = isFinished;
        ClaimButtonImage.sprite = isFinished ? ClaimButtonOn : ClaimButtonOff;
    }

    public static void SetupMissions(bool preventUpdate = false, HistoryStage stage = null)
    {
        if(Instance == null)
        {
            return;
        }

        if (stage != null)
        {
            for(int i = 0; i < 3; i++)
            {
                var mission = stage.Missions[i];
                // mission is declared inside the loop, so each lambda captures its own entry's
                // Value1 and Value2.
                Instance.MissionLogic[i].Send<IMissionController>(a => a.SetupMission(mission.Value1, mission.Value2));
            }
        }
        else
        {
            foreach (var missionLogic in Instance.MissionLogic)
            {
                missionLogic.Send<IMissionController>(a => a.SetupMission(-1, -1));
            }
        }

        if (!preventUpdate)
        {
            Instance.UpdateUI();
        }
    }

    public static void StartGame()
    {
        if(Instance == null)
        {
            return;
        }

        Instance.InitialFinished = 0;

        foreach (var missionLogic in Instance.MissionLogic)
        {
            // The answer is compared with true, so a null or false reply does not count as
            // finished.
            if (missionLogic.Request<IMissionController, bool?>(a => a.CheckFinished(), true) == true)
            {
                Instance.InitialFinished++;
            }
        }

        // The snapshot is taken before StartedGame is sent, so InitialFinished reflects the state
        // before the run.
        foreach (var missionLogic in Instance.MissionLogic)
        {
            missionLogic.Send<IMissionController>(a => a.StartedGame());
        }
    }

    public static void ItemUsed(ItemType itemType)
    {
        if(Instance == null)
        {
            return;
        }

        foreach (var missionLogic in Instance.MissionLogic)
        {
            missionLogic.Send<IMissionController>(a => a.ItemUsed((int)itemType));
        }
    }

    public static void FinishedGame(int height, int coins)
    {
        if(Instance == null)
        {
            return;
        }

        // Results are delivered first, then completion is recounted.
        foreach (var missionLogic in Instance.MissionLogic)
        {
            missionLogic.Send<IMissionController>(a => a.FinishedGame(height, coins));
        }

        int allFinished = 0;
        foreach (var missionLogic in Instance.MissionLogic)
        {
            if (missionLogic.Request<IMissionController, bool?>(a => a.CheckFinished(), true) == true)
            {
                allFinished++;
            }
        }

        // Only the counts are compared: with 1 finished at start and 2 now, NewFinished is true;
        // the same count gives false.
        Instance.NewFinished = Instance.InitialFinished != allFinished;
    }

    public static void StorePurchase(int amount)
    {
        if (Instance == null)
        {
            return;
        }

        foreach (var missionLogic in Instance.MissionLogic)
        {
            missionLogic.Send<IMissionController>(a => a.StoreExpend(amount));
        }
    }

    [ContextMenu("Test Finish")]
    public void TestFinish()
    {
        FinishMission("Test Message");
    }

    /// <summary>
    /// Replaces any banner in progress: its tween is killed and all coroutines stop, which also
    /// cuts short a running NewMissionsRoutine.
    /// </summary>
    public static void FinishMission(string text)
    {
        if(Instance == null)
        {
            return;
        }

        Instance.FinishedMissionText.text = text;

        // Kills tweens whose target is this RectTransform, which is the target DOAnchorPosX sets.
        DOTween.Kill(Instance.FinishedTransform);

        Instance.StopAllCoroutines();

        Instance.StartCoroutine(Instance.FinishMissionRoutine());
    }

    public IEnumerator FinishMissionRoutine()
    {
        var rectTrans = Instance.FinishedTransform;
        // The banner jumps to x 350, slides to -200 over 1 second with an elastic ease, holds 3
        // seconds, then returns to 350 in 0.5 seconds.
        rectTrans.anchoredPosition = new Vector2(350, rectTrans.anchoredPosition.y);

        rectTrans.DOAnchorPosX(-200, 1).SetEase(Ease.OutElastic, 0.2f);

        yield return new WaitForSeconds(3);

        rectTrans.DOAnchorPosX(350, 0.5f);
    }

    private void ClearLogic()
    {
        // Every child of LogicParent is destroyed, not only the objects in MissionLogic.
        MissionLogic.Clear();

        // childCount is read once and counts down; Destroy takes effect at frame end, so the
        // indexes stay valid.
        for (int i = LogicParent.childCount - 1; i >= 0; i--)
        {
            Destroy(LogicParent.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// With an empty MissionLogic this returns true.
    /// </summary>
    private bool AllFinished()
    {
        foreach (var missionLogic in MissionLogic)
        {
            if(missionLogic.Request<IMissionController, bool?>(a => a.CheckFinished(), true) != true)
            {
                return false;
            }
        }

        return true;
    }

    private void SaveMissionIndexes(List<int> selected)
    {
        for (int i = 0; i < selected.Count; i++)
        {
            var mId = selected[i];
            // Keys run selected_mission_0, _1, _2, matching the loop in LoadMissionIndexes.
            var id = string.Format("selected_mission_{0}", i);

            PlayerPrefs.SetInt(id, mId);
        }

        PlayerPrefs.SetInt("missions_prize", Prize);

        // Writes the preferences to storage now instead of waiting for a normal quit.
        PlayerPrefs.Save();
    }

    private int[] LoadMissionIndexes()
    {
        List<int> selected = new List<int>();

        for (int i = 0; i < 3; i++)
        {
            var id = string.Format("selected_mission_{0}", i);
            // Only slots that were saved are added, so the array may be shorter than three.
            if (PlayerPrefs.HasKey(id))
            {
                selected.Add(PlayerPrefs.GetInt(id));
            }
        }

        // GetInt returns 0 when the prize key was never saved.
        Prize = PlayerPrefs.GetInt("missions_prize");

        return selected.ToArray();
    }

    private void SpawnMissionLogic(int[] indexes)
    {
        for (int i = 0; i < 3; i++)
        {
            // Reads three entries, so the array must hold at least three indexes.
            var missionIndex = indexes[i];

            var missionLogic = Instantiate(PossibleMissions[missionIndex], LogicParent);

            MissionHolders[i].Reference = missionLogic;

            MissionLogic.Add(missionLogic);
        }

        UpdateUI();
    }

    public void GetNewMissions()
    {
        // Give the prize
        InventoryManager.Instance.Pearl = InventoryManager.Instance.Pearl + Prize;
        // The prize is paid before the new missions overwrite Prize.
        InventoryManager.Instance.SaveInfo();

        // Finish mission
        MissionHistoryController.FinishStage();

        // Get new missions
        var stage = MissionHistoryController.GetStage();
        if (stage == null)
        {
            ShuffleMissions(true);
        }
        else
        {
            SetMissions(stage, true);
        }

        // Setup above ran with the UI refresh skipped, so this routine refreshes the claim button,
        // prize and holders.
        StartCoroutine(NewMissionsRoutine());
    }

    private IEnumerator NewMissionsRoutine()
    {
        var isFinished = AllFinished();
        ClaimButton.enabled = isFinished;
        ClaimButtonImage.sprite = isFinished ? ClaimButtonOn : ClaimButtonOff;

        PrizeText.text = $"{Prize}";

        foreach (var holder in MissionHolders)
        {
            holder.UpdateUI();
            holder.CompleteAnimation();

            // Holders animate one after another, 0.2 seconds apart.
            yield return new WaitForSeconds(0.2f);
        }
    }
}
