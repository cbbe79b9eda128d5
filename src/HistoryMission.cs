using System;

/// <summary>
/// MissionIndex picks from MissionsController.PossibleMissions; Value1 (amount) and Value2 (item)
/// go to SetupMission, -1 meaning random.
/// </summary>
[Serializable]
public class HistoryMission
{
    public int MissionIndex;
    public int Value1;
    public int Value2;
}
