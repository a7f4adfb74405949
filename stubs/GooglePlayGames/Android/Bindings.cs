// Stand-in for the Android bindings: compile-only.
namespace Com.Google.Android.Gms.Common.Api
{
    /// <summary>
    /// Empty, unlike the plugin's real binding classes.
    /// </summary>
    public class Status { }
    public class PendingResult<R> { }
    public class GoogleApiClient { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject { }
    public class PlayerStats { }
}
