/// <summary>
/// Values are positional: ItemSelectButton's random pick depends on Shuffle and None staying last.
/// </summary>
public enum ItemType
{
    Clue = 0,
    Time = 1,
    Heal = 2,
    Shuffle = 3,
    None = 4,
}
