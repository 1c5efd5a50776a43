/// <summary>
/// Whether a selection concerns a character or an item.
/// </summary>
public enum SelectType
{
    CHARACTER,
    ITEM
};
