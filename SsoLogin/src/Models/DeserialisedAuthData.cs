namespace SsoLogin.Models
{
    /// <summary>
    /// The token endpoint's JSON answer.
    /// </summary>
    public class DeserialisedAuthData
    {
        public string access_token { get; set; }
        public string refresh_token { get; set; }
        public string token_type { get; set; }
        public string expires_in { get; set; }
    }
}
