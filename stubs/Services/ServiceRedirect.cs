// Stand-in for the network route to the vendor's web services: sends every service root the code names
// to the Services stand-in (SERVICES_URL) with the same path and query, through WebRequest.RegisterPrefix.
using System;
using System.Net;

namespace Services
{
    public static class ServiceRedirect
    {
        // CONSTANTS (meetings, SSO, contacts, meeting configuration), VersionUpdate.url_config and FeedbackMetadata.base_uri.
        private static readonly string[] Roots =
        {
            "https://platform.vendor.example", "https://platform.vendor-pilot.example",
            "https://sso.vendor.example", "https://sso.vendor-pilot.example",
            "https://contacts-usw.vendor.example", "https://contacts-usw-int.staging.cloud.vendor.example",
            "https://cloud.vendor.example", "https://cloud-acceptance.vendor.example",
            "https://support.vendor.example", "https://sipconf.vendor-pilot.example", "http://dev.vendor.example",
            "https://api.example", "https://api-acceptance.example"
        };

        private static volatile string target;

        /// <summary>
        /// Reads SERVICES_URL; does nothing when it is not set.
        /// </summary>
        public static void Register()
        {
            var servicesUrl = Environment.GetEnvironmentVariable("SERVICES_URL");
            if (!string.IsNullOrEmpty(servicesUrl))
            {
                Register(servicesUrl);
            }
        }

        /// <summary>
        /// A later call only changes the address the roots are sent to.
        /// </summary>
        public static void Register(string servicesUrl)
        {
            var first = target == null;
            target = servicesUrl.TrimEnd('/');
            if (first)
            {
                var creator = new Creator();
                foreach (var root in Roots)
                {
                    WebRequest.RegisterPrefix(root + "/", creator);
                }
            }
        }

        private class Creator : IWebRequestCreate
        {
            public WebRequest Create(Uri uri)
            {
                return WebRequest.Create(target + uri.PathAndQuery);
            }
        }
    }
}
