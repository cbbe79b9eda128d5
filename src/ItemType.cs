/// <summary>
/// The three item kinds; their indices 0 to 2 serve as mission items.
/// </summary>
public enum ItemType
{
    GreenPotion,
    YellowPotion,
    Shield
}
