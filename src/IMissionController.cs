/// <summary>
/// The messages MissionsController sends to each mission's logic object.
/// </summary>
public interface IMissionController
{
    void SetupMission(int value1, int value2);

    bool CheckFinished();

    void StartedGame();

    void ItemUsed(int itemIndex);

    void FinishedGame(int height, int coins);

    void StoreExpend(int amount);

    string GetDescription();
}
