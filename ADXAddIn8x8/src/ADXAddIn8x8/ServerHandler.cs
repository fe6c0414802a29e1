/*
 * Keeps the add-in's session state: the host module, network choice, sign-on client type, user
 * profile and sign-on data. The constructor reads network, sign-on client and log level from a
 * per-user registry key named by UtilityClass.FenvevioRegistryPath, and Shutdown writes back only
 * the log level. Registry errors are logged and swallowed, so any setting not yet read keeps its
 * field default.
 */
namespace ADXAddIn8x8
{
    using Common;
    using Common.Enums;
    using Common.Models;

    using ADXAddIn8x8.SSO;
    using ADXAddIn8x8.VMMS;

    using Newtonsoft.Json;

    using SsoLogin.Models;

    using System;
    using Microsoft.Win32;
    using System.Security.Principal;
    using TextResources;

    public class ServerHandler
    {
        private AddinModule addinModule;
        public static bool FetchingContacts = false;
        /// <summary>
        /// Stays Production unless LoadInfoFromRegistry reads a stored value; volatile makes each
        /// read see the latest write.
        /// </summary>
        private volatile NetworkType _myNetwork = NetworkType.Production;

        private volatile ProfileInfo myUserInfo;

        private SsoClient _mySsoClient;

        internal event Void_Void SendCloseFormRequest;

        public AddinModule Host
        {
            get
            {
                return this.addinModule;
            }
        }

        internal NetworkType Network { get { return _myNetwork; } }

        public ProfileInfo UserInfo
        {
            get
            {
                return this.myUserInfo;
            }

            set
            {
                this.myUserInfo = value;
            }
        }

        internal SsoClient SsoClient
        {
            get
            {
                return _mySsoClient;
            }
        }

        public SsoAuthData AuthData
        {
            get
            {
                return _myAuthData;
            }
            set
            {
                _myAuthData = value;
            }
        }

        /// <summary>
        /// Starts as an empty SsoAuthData, so AuthData is not null until a caller assigns null.
        /// </summary>
        private SsoAuthData _myAuthData = new SsoAuthData();

        public ServerHandler(AddinModule addinModule)
        {
            this.addinModule = addinModule;
            LoadInfoFromRegistry();
        }

        private void LoadInfoFromRegistry()
        {
            try
            {
                // CreateSubKey opens the key or creates an empty one, so on a first run each
                // GetValue falls back to its default: no "network" value gives
                // (int)NetworkType.Production.
                using (var settingsKey = Registry.CurrentUser.CreateSubKey(UtilityClass.FenvevioRegistryPath))
                {
                    // Settings are read in order; a non-numeric value makes Convert.ToInt32 throw,
                    // and every later setting keeps its field default. Stored integers are cast
                    // unchecked, even ones matching no named enum member.
                    _myNetwork = (NetworkType)Convert.ToInt32(settingsKey.GetValue("network", (int)NetworkType.Production));
                    _mySsoClient = (SsoClient)Convert.ToInt32(settingsKey.GetValue("ssoclient", (int)SsoClient.Outlook));
                    Logger.LoggerLevel = Convert.ToInt32(settingsKey.GetValue("LogLevel", Logger.LEVEL_HIGH));
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }
        }

        public void SaveInfoToRegistry()
        {
            try
            {
                // Only LogLevel is written; network and ssoclient are never saved here.
                using (var settingsKey = Registry.CurrentUser.CreateSubKey(UtilityClass.FenvevioRegistryPath, RegistryKeyPermissionCheck.ReadWriteSubTree))
                {
                    settingsKey.SetValue("LogLevel", Logger.LoggerLevel);
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }
        }

        public void Shutdown()
        {
            Logger.LogInfo("zaltatro plugin shutdown");
            SaveInfoToRegistry();
        }
    }
}
