namespace SsoLogin.Models
{
    /// <summary>
    /// Code clients exchange the redirect's code for tokens; token clients get the tokens in the
    /// redirect's query.
    /// </summary>
    public enum RespType
    {
        Code,
        Token
    }

    /// <summary>
    /// One sign-in client: endpoints are relative to SsoRootUrl and have no leading slash.
    /// </summary>
    public class SsoClient
    {
        public string SsoRootUrl { get; set; }
        public string AuthorizeEndpoint { get; set; }
        public string TokenEndpoint { get; set; }
        public string LogoutEndpoint { get; set; }
        public string RedirectUrl { get; set; }
        public string ClientId { get; set; }
        public RespType RespType { get; set; }
    }
}
