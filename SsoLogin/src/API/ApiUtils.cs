using Common;
using SsoLogin.Models;
using System;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace SsoLogin.API
{
    public static class ApiUtils
    {
        /// <summary>
        /// The form body that exchanges the redirect's code for tokens, e.g. for "?code=abc":
        /// "grant_type=authorization_code&amp;code=abc&amp;redirect_uri=...&amp;client_id=...&amp;code_verifier=...".
        /// </summary>
        public static string GetTokenQuery(string query, SsoClient client, string codeVerifier)
        {
            string code = HttpUtility.ParseQueryString(query)["code"];
            return "grant_type=authorization_code&code={0}&redirect_uri={1}&client_id={2}&code_verifier={3}".FormatWith(
                HttpUtility.UrlEncode(code), HttpUtility.UrlEncode(client.RedirectUrl), HttpUtility.UrlEncode(client.ClientId), HttpUtility.UrlEncode(codeVerifier));
        }

        /// <summary>
        /// Takes every name and value of a redirect query such as "?access_token=a&amp;refresh_token=r".
        /// </summary>
        public static SsoAuthData ComposeSsoAuthData(string query)
        {
            var authData = new SsoAuthData();
            var values = HttpUtility.ParseQueryString(query);
            foreach (string name in values.AllKeys)
            {
                authData[name] = values[name];
            }
            return authData;
        }

        /// <summary>
        /// Takes the tokens of the token endpoint's answer; no answer gives signed-out data.
        /// </summary>
        public static SsoAuthData ComposeSsoAuthData(DeserialisedAuthData data)
        {
            var authData = new SsoAuthData();
            if (data != null)
            {
                authData["access_token"] = data.access_token;
                authData["refresh_token"] = data.refresh_token;
                authData["token_type"] = data.token_type;
                authData["expires_in"] = data.expires_in;
            }
            return authData;
        }

        /// <summary>
        /// A PKCE code verifier: 32 random bytes, base64url encoded.
        /// </summary>
        public static string CreateCodeVerifier()
        {
            byte[] bytes = new byte[32];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(bytes);
            }
            return Base64Url(bytes);
        }

        /// <summary>
        /// The S256 challenge of a verifier: base64url of its SHA-256.
        /// </summary>
        public static string GetCodeChallenge(string codeVerifier)
        {
            using (var sha = SHA256.Create())
            {
                return Base64Url(sha.ComputeHash(Encoding.ASCII.GetBytes(codeVerifier)));
            }
        }

        private static string Base64Url(byte[] bytes)
        {
            return Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }
    }
}
