using Common;
using Newtonsoft.Json;
using SsoLogin.API;
using SsoLogin.Enums;
using SsoLogin.Exceptions;
using SsoLogin.Models;
using System;
using System.Web;

namespace SsoLogin
{
    /// <summary>
    /// Sign-in, token refresh and sign-out against the selected sign-in client. Login and Logout
    /// show their window modally and call back before they return.
    /// </summary>
    public static class SsoAuth
    {
        private static volatile LoginWebBrowserForm _loginForm;
        private static SelectedSsoClient _lastClient = SelectedSsoClient.OUTLOOK;

        public static bool IsLoginInProgress => _loginForm != null;

        public static void Login(LoginInfo loginInfo)
        {
            if (IsLoginInProgress)
            {
                loginInfo.OnLoginError(new LoginInProgressException("A login is already in progress"));
                return;
            }

            _lastClient = loginInfo.SsoClient;
            SsoClient client = SsoClients.Get(loginInfo.SsoClient);
            string codeVerifier = ApiUtils.CreateCodeVerifier();
            string url = "{0}/{1}?response_type={2}&client_id={3}&redirect_uri={4}&code_challenge={5}&code_challenge_method=S256".FormatWith(
                client.SsoRootUrl, client.AuthorizeEndpoint, client.RespType == RespType.Token ? "token" : "code",
                HttpUtility.UrlEncode(client.ClientId), HttpUtility.UrlEncode(client.RedirectUrl), ApiUtils.GetCodeChallenge(codeVerifier));

            SsoAuthData authData = new SsoAuthData();
            string error = string.Empty;
            try
            {
                _loginForm = new LoginWebBrowserForm(url, client, codeVerifier);
                _loginForm.ShowDialog();
                authData = _loginForm.AuthData;
                error = _loginForm.Error;
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
                error = ex.Message;
            }
            finally
            {
                var form = _loginForm;
                _loginForm = null;
                if (form != null && !form.IsDisposed)
                {
                    form.Dispose();
                }
            }

            if (authData.isLoggedIn)
            {
                loginInfo.OnLoginSuccess(authData);
            }
            else
            {
                loginInfo.OnLoginError(new Exception(string.IsNullOrEmpty(error) ? "Login did not complete" : error));
            }
        }

        /// <summary>
        /// Closes an open sign-in window, from any thread; its Login then reports an error.
        /// </summary>
        public static void AbortLogin()
        {
            var form = _loginForm;
            if (form != null && !form.IsDisposed)
            {
                form.ThreadSafeDispose();
            }
        }

        /// <summary>
        /// Any failure gives signed-out data.
        /// </summary>
        public static SsoAuthData RefreshTokens(string refreshToken, SelectedSsoClient selectedClient)
        {
            try
            {
                _lastClient = selectedClient;
                SsoClient client = SsoClients.Get(selectedClient);
                string parameters = "grant_type=refresh_token&refresh_token={0}&client_id={1}".FormatWith(
                    HttpUtility.UrlEncode(refreshToken), HttpUtility.UrlEncode(client.ClientId));
                string body = SsoRequest.TokenRequest("{0}/{1}".FormatWith(client.SsoRootUrl, client.TokenEndpoint), parameters);
                return ApiUtils.ComposeSsoAuthData(JsonConvert.DeserializeObject<DeserialisedAuthData>(body));
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
                return new SsoAuthData();
            }
        }

        /// <summary>
        /// Opens the sign-out page of the client last used; a failure goes to OnLogoutError.
        /// </summary>
        public static void Logout(LogoutInfo logoutInfo)
        {
            try
            {
                SsoClient client = SsoClients.Get(_lastClient);
                using (var logoutWebBrowser = new LogoutWebBrowser("{0}/{1}".FormatWith(client.SsoRootUrl, client.LogoutEndpoint), logoutInfo))
                {
                    logoutWebBrowser.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                logoutInfo.OnLogoutError(ex);
            }
        }
    }
}
