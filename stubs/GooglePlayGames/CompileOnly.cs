// Stand-in for the Play Games plugin (not rebuilt): types the plugin's interfaces name; compile-only.
namespace GooglePlayGames.BasicApi
{
    public enum CommonStatusCodes { }
    public enum ResponseStatus { }
    public class PlayerStats { }
}

namespace GooglePlayGames.BasicApi.Events { public interface IEvent { } }

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation { }
    public class TurnBasedMatch { }
}

namespace GooglePlayGames.BasicApi.Nearby { public struct EndpointDetails { } }

namespace GooglePlayGames.Native.PInvoke { internal class PlatformConfiguration { } }
