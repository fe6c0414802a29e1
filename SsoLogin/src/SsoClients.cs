using SsoLogin.Enums;
using SsoLogin.Models;

namespace SsoLogin
{
    /// <summary>
    /// The sign-in clients: Outlook clients exchange a code (PKCE), Virtual Office clients get the
    /// tokens in the redirect. Test clients use the pilot sign-in service.
    /// </summary>
    internal static class SsoClients
    {
        private const string ProductionRoot = "https://sso.vendor.example";
        private const string PilotRoot = "https://sso.vendor-pilot.example";
        private const string OutlookClientId = "outlook-addin";
        private const string VodClientId = "vod-desktop";
        private const string RedirectPath = "/oauth2/redirect";

        public static SsoClient Get(SelectedSsoClient selected)
        {
            switch (selected)
            {
                case SelectedSsoClient.TEST_OUTLOOK:
                    return Create(PilotRoot, OutlookClientId, RespType.Code);
                case SelectedSsoClient.VOD:
                    return Create(ProductionRoot, VodClientId, RespType.Token);
                case SelectedSsoClient.TEST_VOD:
                    return Create(PilotRoot, VodClientId, RespType.Token);
                default:
                    return Create(ProductionRoot, OutlookClientId, RespType.Code);
            }
        }

        private static SsoClient Create(string root, string clientId, RespType respType)
        {
            return new SsoClient()
            {
                SsoRootUrl = root,
                AuthorizeEndpoint = "oauth2/authorize",
                TokenEndpoint = "oauth2/token",
                LogoutEndpoint = "oauth2/logout",
                RedirectUrl = root + RedirectPath,
                ClientId = clientId,
                RespType = respType
            };
        }
    }
}
