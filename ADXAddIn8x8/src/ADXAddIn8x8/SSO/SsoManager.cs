/*
 * Handles sign-in and sign-out through SsoAuth and keeps the shared AddinModule.Client state in
 * step with the result. PerformLogin first tries the stored encrypted refresh token through
 * RefreshAuthData. A logged-in result goes straight to OnSuccessSsoLogin; otherwise StartLogin
 * gives SsoAuth.Login the success and error callbacks. OnSuccessSsoLogin stores any new refresh
 * token, sets AuthData, loads the profile and VOS config, and switches the add-in to logged in.
 * Logout removes the stored token only through its success callback, and GetSelectedSsoClient
 * picks the SSO environment for both refresh and login.
 */
using ADXAddIn8x8.VMMS;
using Common;
using System;
using Common.RegistryOperations;
using Common.Encryption;
using SsoLogin;
using SsoLogin.Models;
using SsoLogin.Enums;
using SsoLogin.Exceptions;
using ADXAddIn8x8.Forms;
using Common.Enums;

namespace ADXAddIn8x8.SSO
{
    public static class SsoManager
    {
        public static void PerformLogin()
        {
            Logger.LogInfo("Entering PerformLogin for ui action");
            Amplitude.TrackEvent(Amplitude.EVENTS.SIGN_IN, null, Amplitude.EVENT_STATE.INIT);
            // A stored refresh token is tried first so the user can skip interactive sign-in; if
            // the refresh fails, full login starts.
            byte[] refreshToken = RegistryUtils.GetRefreshToken();
            if (refreshToken != null)
            {
                Logger.LogInfo("Refresh token not null");
                // The registry holds the token AES-encrypted, so it is decrypted before being sent
                // to the refresh call.
                string token = Encryption.DecryptAES(refreshToken);
                // The refresh result replaces AuthData before isLoggedIn is checked, so a failed
                // refresh leaves a logged-out AuthData in place until a later success sets it
                // again.
                AddinModule.Client.AuthData = RefreshAuthData(token);
                if (!AddinModule.Client.AuthData.isLoggedIn)
                {
                    Logger.LogInfo("Refresh token auth fail. Starting regular login.");
                    StartLogin();
                }
                else
                {
                    Logger.LogInfo("Auth data already present.");
                    // A successful refresh runs the same success path as interactive login, so a
                    // rotated refresh token is stored and the profile is reloaded.
                    OnSuccessSsoLogin(AddinModule.Client.AuthData);
                }
            }
            else
            {
                Logger.LogInfo("Refresh token not present.");
                StartLogin();
            }
        }

        public static void PerformLogout()
        {
            Amplitude.TrackEvent(Amplitude.EVENTS.SIGN_OUT, null, Amplitude.EVENT_STATE.INIT);
            Logger.LogInfo("Entering PerformLogout");
            // Logout only starts here; the outcome is handled by the callbacks, which decide
            // whether the stored token is removed.
            SsoAuth.Logout(new LogoutInfo()
            {
                OnLogoutError = OnSsoLogoutError,
                OnLogoutSuccess = OnSuccessSsoLogout
            });
            Logger.LogInfo("Finish PerformLogout");
        }

        /// <summary>
        /// Uses the same client selection as StartLogin, so a token refreshes against the
        /// environment that issued it.
        /// </summary>
        public static SsoAuthData RefreshAuthData(string refreshToken)
        {
            return SsoAuth.RefreshTokens(refreshToken, GetSelectedSsoClient());
        }

        private static void StartLogin()
        {
            Logger.LogInfo("Start login. SSO client:" + GetSelectedSsoClient().ToString());
            var loginInfo = new LoginInfo()
            {
                SsoClient = GetSelectedSsoClient(),
                OnLoginSuccess = OnSuccessSsoLogin,
                OnLoginError = OnSsoLoginError
            };
            // Nothing is returned here; success and failure both arrive through the callbacks set
            // in loginInfo.
            SsoAuth.Login(loginInfo);
        }


        private static void OnSuccessSsoLogin(SsoAuthData ssoData)
        {
            Logger.LogInfo("On success login");
            // The refresh token is stored encrypted, and only when the response contains one, so
            // an earlier stored token is kept otherwise.
            if (ssoData["refresh_token"] != null)
            {
                RegistryUtils.StoreRefreshToken(Encryption.EncryptAES(ssoData["refresh_token"]));
            }
            AddinModule.Client.AuthData = ssoData;
            Guid requestId = Guid.NewGuid();
            // Profile and VOS config share one request id. The config is attached to the profile,
            // so the profile has to be loaded first.
            AddinModule.Client.UserInfo = VMMSAccountManager.GetUserProfileInfo(ssoData["access_token"], requestId);
            AddinModule.Client.UserInfo.vosConfig = VMMSAccountManager.GetVosConfig(requestId);
            // The UI is switched only after the profile and VOS config calls return, so a throw in
            // either one leaves the add-in in its earlier state.
            AddinModule.CurrentInstance.SwitchToLoggedIn();
            WelcomeForm welcomeForm = new WelcomeForm(AddinModule.Client.UserInfo);
            // The welcome form gets the profile just loaded and is shown for 5 seconds.
            welcomeForm.ShowForXSeconds(5);
        }

        private static void OnSuccessSsoLogout()
        {
            Logger.LogInfo("On success logout");
            // The token is deleted only on success; after a logout error it stays stored and the
            // UI is not switched, so the next PerformLogin can still sign in silently through it.
            RegistryUtils.DeleteRefreshToken();
            AddinModule.CurrentInstance.SwitchToLoggedOut();
        }

        private static void OnSsoLogoutError(Exception exc)
        {
            // Only a failure is tracked here; a successful logout sends no second event after the
            // INIT one.
            Amplitude.TrackEvent(Amplitude.EVENTS.SIGN_OUT, null, Amplitude.EVENT_STATE.FAIL);
            Logger.LogError(exc);
        }

        private static void OnSsoLoginError(Exception exc)
        {
            Logger.LogWarning("Entering on login error");
            // A login already in progress is only logged; the UI is not switched to logged out and
            // no failure is tracked.
            if (exc is LoginInProgressException)
            {
                Logger.LogWarning("Login in progress");
            }
            else
            {
                Amplitude.TrackEvent(Amplitude.EVENTS.SIGN_IN, null, Amplitude.EVENT_STATE.FAIL);
                Logger.LogError(exc);
                AddinModule.CurrentInstance.SwitchToLoggedOut();
            }
        }

        private static SelectedSsoClient GetSelectedSsoClient()
        {
            // The client and network pair chooses production or test SSO; any unknown client falls
            // back to production Outlook.
            NetworkType network = AddinModule.Client.Network;
            // For example, SsoClient.Vod on any network other than Production gives TEST_VOD,
            // while Outlook on Production gives OUTLOOK.
            switch (AddinModule.Client.SsoClient)
            {
                case SsoClient.Outlook:
                    if (network == NetworkType.Production)
                    {
                        return SelectedSsoClient.OUTLOOK;
                    }
                    else
                    {
                        return SelectedSsoClient.TEST_OUTLOOK;
                    }
                case SsoClient.Vod:
                    if (network == NetworkType.Production)
                    {
                        return SelectedSsoClient.VOD;
                    }
                    else
                    {
                        return SelectedSsoClient.TEST_VOD;
                    }
                default:
                    return SelectedSsoClient.OUTLOOK;
            }
        }
    }
}
