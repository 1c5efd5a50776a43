// Stand-in for the Play services Java binding types (Com.Google.Android.Gms) that the bundled bindings name: empty holders, as no Android runtime is here.
namespace Com.Google.Android.Gms.Common.Api
{
	public class PendingResult<R> { }

	public class GoogleApiClient { }

	public class Status { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
	public class Stats_LoadPlayerStatsResultObject { }
}
