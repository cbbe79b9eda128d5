using UnityEngine;

/// <summary>
/// The fixed mission stages played before missions are picked at random; the index of the current
/// stage is kept in PlayerPrefs.
/// </summary>
public class MissionHistoryController : MonoBehaviour
{
    public HistoryStage[] Stages;

    private int StageIndex => PlayerPrefs.HasKey("history_stage") ? PlayerPrefs.GetInt("history_stage") : 0;

    /// <summary>
    /// Null once every stage is done.
    /// </summary>
    public HistoryStage GetStage()
    {
        var index = StageIndex;
        return index < Stages.Length ? Stages[index] : null;
    }

    public void FinishStage()
    {
        PlayerPrefs.SetInt("history_stage", StageIndex + 1);
        PlayerPrefs.Save();
    }
}
