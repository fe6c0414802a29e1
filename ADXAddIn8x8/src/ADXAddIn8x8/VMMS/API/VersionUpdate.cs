/*
 * Checks a network-dependent XML feed for a newer add-in version. Init runs checkForUpdates on its
 * own STA thread. That method downloads the feed through downloadString, may replace the shared
 * updateDownloadURL with the feed's value, and compares latestVersion with the installed version.
 * When the feed is newer, admin users get the updater copied to the app data folder and started
 * with the download URL, and everyone else sees a topmost PromptForUpdateDialog.
 */
using Common;
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using UIElements;
using Common.RegistryOperations;
using System.Diagnostics;
using Common.Enums;

namespace ADXAddIn8x8.VMMS.API
{
    public static class VersionUpdate
    {
        /// <summary>
        /// Starts as a fallback page and is overwritten by every feed that contains a downloadURL
        /// node. It is volatile because Init's worker thread writes it.
        /// </summary>
        private static volatile string updateDownloadURL = "https://www.vendor.example/Support/BusinessSupport/PluginsandAPIs.aspx";
        private static readonly object webClientLock = new object();

        public static volatile string url_help = "https://sims.vendor.example/GetDocument.aspx?docid=710083";
        private const string XPATH_BASE = "/outlook/";
        private const string XPATH_UPDATEINFO = XPATH_BASE + "updateInfo/";

        /// <summary>
        /// Pilot, Lab and all other networks each read a separate feed.
        /// </summary>
        private static string url_config
        {
            get
            {
                switch (AddinModule.Client.Network)
                {
                    case NetworkType.Pilot:
                        return "https://sipconf.vendor-pilot.example/download/plugins/outlook/VendorOutlook.xml";
                    case NetworkType.Lab:
                        return "http://dev.vendor.example/download/VendorOutlook.xml";
                    default:
                        return "https://support.vendor.example/@api/deki/files/7549/VendorMSFTIntegration.xml";
                }
            }
        }
        
        /// <summary>
        /// The lock allows one download at a time across threads. The client is disposed in finally
        /// on every path, and any failure is logged as a warning and returned as null.
        /// </summary>
        private static string downloadString(string url)
        {
            WebClient webClient = null;
            try
            {
                lock (webClientLock)
                {
                    webClient = new WebClient();
                    return webClient.DownloadString(url);
                }
            }
            catch (Exception ex)
            {
                Logger.LogWarning("Failed to download " + url + Environment.NewLine + ex.Message);
            }
            finally
            {
                webClient?.Dispose();
            }
            return null;
        }

        /// <summary>
        /// Returns false at once on a 32-bit OS. Returns true when the feed is newer, including
        /// when the updater was started. Exceptions from the XML, the version strings or the file
        /// copy are logged, and the method then returns whatever hasUpdate holds at that point.
        /// </summary>
        public static bool checkForUpdates(bool isUiThread = true)
        {
            if (!Environment.Is64BitOperatingSystem)
            {
                return false;
            }

            var adminMode = Tools.IsLoggedUserAdmin();
            var hasUpdate = false;
            var cfgXmlString = downloadString(url_config);
            if (!string.IsNullOrWhiteSpace(cfgXmlString))
            {
                try
                {
                    var cfgXml = new System.Xml.XmlDocument();
                    cfgXml.LoadXml(cfgXmlString);
                    bool success;
                    var downloadUrl = UtilityClass.SelectSingleNode(cfgXml, XPATH_UPDATEINFO + "downloadURL", out success);
                    if (success)
                    {
                        updateDownloadURL = downloadUrl;
                    }

                    var latestVersion = UtilityClass.SelectSingleNode(cfgXml, XPATH_UPDATEINFO + "latestVersion");
                    if (!string.IsNullOrWhiteSpace(latestVersion))
                    {
                        // Version compares field by field as numbers, so 1.10 counts as newer than
                        // 1.9. A string it cannot parse throws and ends in the catch below.
                        var latest = new Version(latestVersion);
                        var current = new Version(UtilityClass.GetPluginVersion());
                        if (latest > current)
                        {
                            hasUpdate = true;
                            if (adminMode)
                            {
                                File.Copy(RegistryUtils.GetInstallPath() + "\\MSFTUpdater.exe", Logger.AppDataPath + "MSFTUpdater.exe", overwrite: true);
                                Process.Start(Logger.AppDataPath + "MSFTUpdater.exe", updateDownloadURL);
                                return true;
                            }
                            var dialog = new UIElements.PromptForUpdateDialog(adminMode, latestVersion, updateDownloadURL);
                            dialog.TopMost = true;
                            // A worker thread has no message loop, so Application.Run starts one
                            // for the dialog. This needs the STA apartment that Init sets.
                            if (isUiThread)
                            {
                                dialog.ShowDialog();
                            }
                            else
                            {
                                Application.Run(dialog);
                            }
                            dialog.Dispose();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex);
                }
            }
            return hasUpdate;
        }

        public static void Init()
        {
            var t = new Thread(
                delegate ()
                {
                    try
                    {
                        checkForUpdates(isUiThread: false);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError(ex);
                    }
                });
            // STA is needed for the WinForms dialog that checkForUpdates may show. The catch keeps
            // an exception from going unhandled on this thread, which would end the process.
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
        }
    }
}
