// Stand-in for the Google Play services Java bindings (Com.Google.Android.Gms): the types the game's
// declarations name, declared only; nothing here reaches Java.
namespace Com.Google.Android.Gms.Common.Api
{
    public class PendingResult<R> { }
    public class GoogleApiClient { }
    public class Status { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject { }
    public interface PlayerStats { }
}
