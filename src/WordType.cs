/// <summary>
/// Word kinds, also used as spinner item and reward types.
/// </summary>
public enum WordType
{
    Normal = 0,
    Time = 1,
    Clue = 2,
    Shuffle = 3,
    Skip = 4,
}
