/*
 * Result of loading player stats, giving access to the statistics.
 */
namespace Com.Google.Android.Gms.Games.Stats {
  public interface Stats_LoadPlayerStatsResult : global::Com.Google.Android.Gms.Common.Api.Result {
    global::Com.Google.Android.Gms.Games.Stats.PlayerStats getPlayerStats();
  }
}
