/// <summary>
/// Members map to integers by position, so append new kinds last.
/// </summary>
public enum RewardType
{
    COINS,
    RESURECT,
    COMBI
};
