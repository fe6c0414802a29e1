using System;

namespace SsoLogin.Models
{
    public class LogoutInfo
    {
        public Action OnLogoutSuccess { get; set; }
        public Action<Exception> OnLogoutError { get; set; }
    }
}
