/*
 * Registry value names, and the key path below Software that RegistryUtils reads and writes for
 * installed-component settings.
 */
namespace Common.RegistryOperations
{    
    internal static class InstalledComponentsRegistryConstants
    {
        public const string IsNonAdminNotified = "IsNonAdminNotified";
        public const string InstalledComponentsRegistryLocator = @"zaltatro Virtual Office\Outlook";
        public const string VomEnabledKeyName = "VomEnabled";
        public const string CallFromOutlookKeyName = "CallWithOutlook";
        public const string CallFromS4BKeyName = "CallWithS4B";
        public const string UseTestGoogleAnalytics = "UseTestGA";
    }
}
