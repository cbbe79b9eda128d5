/// <summary>
/// The two kinds of ad the game tells apart: Ressurect and DoubleCoin.
/// </summary>
public enum AdType
{
    Ressurect,
    DoubleCoin
}
