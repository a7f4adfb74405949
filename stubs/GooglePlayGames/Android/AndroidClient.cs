// Stand-in for the Play Games plugin's Android device bridge (not rebuilt): no device here.
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.Native.PInvoke;

namespace GooglePlayGames.Android
{
    internal class AndroidClient : IClientImpl
    {
        public PlatformConfiguration CreatePlatformConfiguration() { return null; }
        public TokenClient CreateTokenClient(string playerId, bool reset) { return null; }
        public void GetPlayerStats(IntPtr apiClientPtr, Action<CommonStatusCodes, PlayerStats> callback) { }
    }
}
