/// <summary>
/// The eight mission kinds; MissionController names its saved keys after them.
/// </summary>
public enum MissionType
{
    GetCoins,
    GetHeight,
    AccumulateCoins,
    AccumulateHeight,
    SpendCoins,
    NoCoins,
    NoItems,
    UseItems
}
