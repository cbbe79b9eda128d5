/*
 * One fixed stage: its list of missions and a Prize amount.
 */
using System;

[Serializable]
public class HistoryStage
{
    public HistoryMission[] Missions;
    public int Prize;
}
