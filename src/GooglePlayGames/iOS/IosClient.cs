#if (UNITY_IPHONE || UNITY_IOS) && !NO_GPGS
#pragma warning disable 0618
namespace GooglePlayGames.iOS
{
    using System;
    using GooglePlayGames.BasicApi;

    internal class IosClient : IClientImpl
    {
        public Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration()
        {
            throw new NotSupportedException();
        }

        public TokenClient CreateTokenClient(string playerId, bool reset)
        {
            throw new NotSupportedException();
        }

        public void GetPlayerStats(IntPtr apiClientPtr,
            Action<CommonStatusCodes, PlayerStats> callback)
        {
            throw new NotSupportedException();
        }
    }
}
#pragma warning restore 0618
#endif
