/*
 * Exercises the SsoLogin library against the running services: a full login, a refresh with an
 * unknown token, a second login started while one is in progress, and the ApiUtils token helpers.
 * Joining the "Services" collection gives these tests the same services process and keeps them
 * from running alongside HostTests.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using SsoLogin;
using SsoLogin.API;
using SsoLogin.Enums;
using SsoLogin.Exceptions;
using SsoLogin.Models;
using Xunit;

namespace Tests
{
    [Collection("Services")]
    public class SsoLoginTests
    {
        private readonly ServicesFixture _services;

        public SsoLoginTests(ServicesFixture services)
        {
            _services = services;
        }

        /// <summary>
        /// SsoAuth.Login reports only through callbacks. The helper copies what they set into
        /// locals after Login returns, so it expects Login to have finished by then.
        /// </summary>
        private static SsoAuthData Login(SelectedSsoClient client, out Exception error)
        {
            SsoAuthData result = null;
            Exception failure = null;
            SsoAuth.Login(new LoginInfo { SsoClient = client, OnLoginSuccess = data => result = data, OnLoginError = ex => failure = ex });
            error = failure;
            return result;
        }

        private static string Claim(string jwt, string name)
        {
            // Decodes the JWT payload from base64url. A length of 22 gives 22 % 4 = 2 and (4 - 2)
            // % 4 = 2, so it is padded to 24, while a length of 24 gets no padding.
            string payload = jwt.Split('.')[1].Replace('-', '+').Replace('_', '/');
            payload = payload.PadRight(payload.Length + (4 - payload.Length % 4) % 4, '=');
            return (string)JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(payload)))[name];
        }

        [Fact]
        public void Login_TokenClientEndsWithTheServicesTokens()
        {
            SsoAuthData data = Login(SelectedSsoClient.TEST_VOD, out Exception error);
            Assert.Null(error);
            Assert.NotNull(data["refresh_token"]);
            Assert.Equal("u7f3a91c2", Claim(data["access_token"], "sub"));
            Assert.False(SsoAuth.IsLoginInProgress);
        }

        [Fact]
        public void RefreshTokens_UnknownTokenGivesSignedOutData()
        {
            Assert.False(SsoAuth.RefreshTokens("unknown-token", SelectedSsoClient.OUTLOOK).isLoggedIn);
        }

        [Fact]
        public void Login_WhileOneIsInProgress_ReportsLoginInProgressAndAbortEndsTheFirst()
        {
            Exception second = null;
            // A 1 ms WinForms timer fires while the first Login is still running. Its handler
            // starts a second login, which must fail with LoginInProgressException, and then
            // aborts the first.
            var timer = new Timer { Interval = 1 };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                Assert.True(SsoAuth.IsLoginInProgress);
                SsoAuth.Login(new LoginInfo { OnLoginSuccess = d => { }, OnLoginError = ex => second = ex });
                SsoAuth.AbortLogin();
            };
            timer.Start();
            SsoAuthData first = Login(SelectedSsoClient.OUTLOOK, out Exception error);
            timer.Dispose();

            Assert.IsType<LoginInProgressException>(second);
            Assert.Null(first);
            Assert.NotNull(error);
            Assert.False(SsoAuth.IsLoginInProgress);
        }

        [Fact]
        public void ApiUtils_TokenQueryAndComposeRules()
        {
            var client = new SsoClient { ClientId = "outlook-addin", RedirectUrl = "https://sso.vendor.example/oauth2/redirect" };
            // The code is decoded and encoded again in lower-case percent form, so a%2Bb becomes
            // a%2bb. The other parameters are encoded the same way.
            Assert.Equal("grant_type=authorization_code&code=a%2bb&redirect_uri=https%3a%2f%2fsso.vendor.example%2foauth2%2fredirect&client_id=outlook-addin&code_verifier=v1",
                ApiUtils.GetTokenQuery("?code=a%2Bb", client, "v1"));

            Assert.True(ApiUtils.ComposeSsoAuthData("?access_token=at&refresh_token=rt").isLoggedIn);
            // A null deserialised result and an error query both give data that is not logged in.
            Assert.False(ApiUtils.ComposeSsoAuthData((DeserialisedAuthData)null).isLoggedIn);
            Assert.False(ApiUtils.ComposeSsoAuthData("?error=access_denied").isLoggedIn);
        }
    }
}
