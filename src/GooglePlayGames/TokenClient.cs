/*
 * Declares internal contracts for a platform client, which creates a platform configuration and a
 * token client and fetches player stats through a callback, and for the token client, which
 * returns an email, an access token or an ID token, some by callback.
 */
using System;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames {
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
    internal interface IClientImpl {
        Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration();
        TokenClient CreateTokenClient(string playerId, bool reset);
        void GetPlayerStats(IntPtr apiClientPtr,
            Action<CommonStatusCodes, PlayerStats> callback);
    }

    internal interface TokenClient {
        string GetEmail();
        void GetEmail(Action<CommonStatusCodes, string> callback);
        string GetAccessToken();
        void GetIdToken(string serverClientId, Action<string> idTokenCallback);
        void SetRationale(string rationale);
    }
}
