/// <summary>
/// Scene uses NewRecord and Complete for its translated labels.
/// </summary>
public enum TranslatableTextOption
{
    Shop,
    Exit,
    NewRecord,
    Equip,
    Equipped,
    Complete
}
