using SsoLogin.Enums;
using System;

namespace SsoLogin.Models
{
    public class LoginInfo
    {
        public SelectedSsoClient SsoClient { get; set; }
        public Action<SsoAuthData> OnLoginSuccess { get; set; }
        public Action<Exception> OnLoginError { get; set; }
    }
}
