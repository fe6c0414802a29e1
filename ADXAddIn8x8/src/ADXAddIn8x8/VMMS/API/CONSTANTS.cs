/*
 * Supplies the base addresses and request paths that the VMMS request classes use, choosing each
 * host from AddinModule.Client.Network every time a property is read. Nothing is cached, so a
 * change of network applies to the next URL built. Pilot and Lab share one set of non-production
 * hosts, and every other network value falls through to the production host.
 */
using Common.Enums;
using Common.RegistryOperations;

namespace ADXAddIn8x8.VMMS.API
{
    public static class CONSTANTS
    {
        public static string vmms_url_root
        {
            get
            {
                switch (AddinModule.Client.Network)
                {
                    case NetworkType.Pilot:
                    case NetworkType.Lab:
                        return "https://platform.vendor-pilot.example";
                    default:
                        return "https://platform.vendor.example";
                }
            }
        }

        public static string sso_url_root
        {
            get
            {
                switch (AddinModule.Client.Network)
                {
                    case NetworkType.Pilot:
                    case NetworkType.Lab:
                        return "https://sso.vendor-pilot.example";
                    default:
                        return "https://sso.vendor.example";
                }
            }
        }

        /// <summary>
        /// Header name under which the request classes send the stripped request GUID alongside the
        /// bearer token.
        /// </summary>
        public const string requestIdHeaderName = "Request-ID";

        public static string contactsApp_url_root
        {
            get
            {
                switch (AddinModule.Client.Network)
                {
                    case NetworkType.Pilot:
                    case NetworkType.Lab:
                        return "https://contacts-usw-int.staging.cloud.vendor.example";
                    default:
                        return "https://contacts-usw.vendor.example";
                }
            }
        }

        public static string vos_url_root
        {
            get
            {
                switch (AddinModule.Client.Network)
                {
                    case NetworkType.Pilot:
                    case NetworkType.Lab:
                        return "https://cloud-acceptance.vendor.example";
                    default:
                        return "https://cloud.vendor.example";
                }
            }
        }

        public static string GetProfileUrl(string userId)
        {
            // FormatWith applies to the path literal alone, because the method call binds before
            // the + operator. The root is prepended afterwards, and the query asks for the email
            // and extension details.
            return contactsApp_url_root + "/contactapp/api/v3/contacts/assigned/{0}?details=EMAIL,EXTENSION".FormatWith(userId);
        }

        public static string GetPictureUrl(string userId)
        {
            return contactsApp_url_root + "/contactapp/api/v3/contacts/assigned/{0}/picture/small/content".FormatWith(userId);
        }

        public static string GetVosConfigUrl()
        {
            return vos_url_root + "/vos-login/api/configurations";
        }
    }
}
