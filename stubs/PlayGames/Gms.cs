// Stand-in for the Android Play services types (Com.Google.Android.Gms.*) that the project's own Com/ files name in
// signatures only; nothing is called on them.
namespace Com.Google.Android.Gms.Common.Api
{
	public class GoogleApiClient { }
	public interface PendingResult<R> { }
	public class Status { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
	public class PlayerStats { }
	public class Stats_LoadPlayerStatsResultObject { }
}
