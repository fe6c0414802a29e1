/*
 * Reads and writes values under one key, Software plus the installed-components path. The
 * UseTestGA flag comes from the local-machine hive, while the install path and the refresh token
 * come from the current user's hive. The refresh token is stored as a binary value, as the caller
 * passes it.
 */
using Microsoft.Win32;

namespace Common.RegistryOperations
{

    public static class RegistryUtils
    {
        private static string _root = "Software";
        private static int[] processorVersions = new int[] { 32, 64 };
        private static string installedComponentsRegistryLocator = string.Format("{0}\\{1}", _root, InstalledComponentsRegistryConstants.InstalledComponentsRegistryLocator);

        public static bool UseTestGA()
        {
            using (var hklm = Registry.LocalMachine.OpenSubKey(installedComponentsRegistryLocator))
            {
                var useTestGAValue = hklm?.GetValue(InstalledComponentsRegistryConstants.UseTestGoogleAnalytics);
                // Only the text 1 counts, so a DWORD 1 and a string "1" both pass, while 0, "true"
                // or a missing key give false.
                return useTestGAValue != null && useTestGAValue.ToString() == "1";
            }
        }

        public static string GetInstallPath()
        {
            var result = string.Empty;
            using (var key = Registry.CurrentUser.OpenSubKey(installedComponentsRegistryLocator))
            {
                if (key != null)
                {
                    // Stays empty when the key is missing, and becomes null when the key exists
                    // but has no InstallPath value.
                    result = (string)key.GetValue("InstallPath");
                }
            }

            return result;
        }

        public static void StoreRefreshToken(byte[] refreshToken)
        {
            using (var key = Registry.CurrentUser.OpenSubKey(installedComponentsRegistryLocator, writable: true))
            {
                // Needs the key to exist already; OpenSubKey does not create it.
                key.SetValue("RefreshToken", refreshToken, RegistryValueKind.Binary);
            }
        }

        public static void DeleteRefreshToken()
        {
            using (var key = Registry.CurrentUser.OpenSubKey(installedComponentsRegistryLocator, writable: true))
            {
                key.DeleteValue("RefreshToken");
            }
        }

        public static byte[] GetRefreshToken()
        {
            using (var key = Registry.CurrentUser.OpenSubKey(installedComponentsRegistryLocator))
            {
                // Null when the key exists but has no RefreshToken value.
                return (byte[])key.GetValue("RefreshToken");
            }
        }
    }
}
