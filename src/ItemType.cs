/// <summary>
/// Kinds of item: character, hat, board, special, or none.
/// </summary>
public enum ItemType
{
    CHARACTER,
    HAT,
    BOARD,
    SPECIAL,
    NONE
};
