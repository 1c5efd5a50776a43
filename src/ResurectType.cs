/// <summary>
/// How a revive is paid for, either with coins or by watching an ad.
/// </summary>
public enum ResurectType
{
    COINS,
    AD_WATCH
};
