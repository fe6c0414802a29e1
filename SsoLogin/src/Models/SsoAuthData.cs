using System.Collections.Generic;

namespace SsoLogin.Models
{
    /// <summary>
    /// Tokens by name, e.g. "access_token" or "refresh_token"; a missing name reads as null.
    /// </summary>
    public class SsoAuthData
    {
        private readonly Dictionary<string, string> _tokens = new Dictionary<string, string>();

        public string this[string name]
        {
            get { return _tokens.TryGetValue(name, out string value) ? value : null; }
            set { _tokens[name] = value; }
        }

        /// <summary>
        /// Signed in means an access token was received.
        /// </summary>
        public bool isLoggedIn => !string.IsNullOrEmpty(this["access_token"]);
    }
}
