/*
 * Hosts the add-in inside Outlook through Add-in Express: the designer section builds three
 * explorer tab menus (mail, calendar and calendar table view) and one appointment-inspector
 * button, and the handlers here drive them. Start-up runs in two stages. AddinInitialize sets up
 * logging, the UI culture, localized captions and HTTP defaults; AddinStartupComplete then creates
 * the static ServerHandler client, the dialogs and analytics, and tries to sign in. Most handlers
 * read the shared Client and its AuthData, so they assume the second stage has run.
 * SwitchToLoggedIn and SwitchToLoggedOut update the name, extension and login buttons in all three
 * menus at once, and logging out also resets the inspector button. COM items taken from inspectors
 * go to Release in finally blocks, and Quit shuts the client down before forcing collection and
 * closing the log.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using AddinExpress.MSO;
using ADXAddIn8x8.VMMS.API;
using ADXAddIn8x8.VMMS.MeetingActions;
using System.Net;
using System.Security.Principal;
using System.Linq;
using System.Reflection;
using UIElements;
using System.Globalization;
using Microsoft.Office.Core;
using System.Runtime.InteropServices;
using TextResources;
using ADXAddIn8x8.SSO;
using Common;
using SsoLogin.Models;
using Exception = System.Exception;

namespace ADXAddIn8x8 {
    /// <summary>
    /// The fixed Guid and ProgId are the COM identity under which the add-in is registered and
    /// loaded, so changing either makes it a different add-in at the next registration.
    /// </summary>
    [Guid("AC6B588C-A178-429E-B5E3-C10086560F08"), ProgId("ADXAddIn8x8")]
    public class AddinModule : AddinExpress.MSO.ADXAddinModule {
        #region ConstructorInitialization
        /// <summary>
        /// Null when the current module is not an AddinModule.
        /// </summary>
        public static AddinModule CurrentInstance {
            get {
                return AddinExpress.MSO.ADXAddinModule.CurrentInstance as AddinModule;
            }
        }

        /// <summary>
        /// Null if the host is not Outlook, because of the as cast. SupportedApps limits the host
        /// to Outlook, so AddinInitialize dereferences it without a check.
        /// </summary>
        public Microsoft.Office.Interop.Outlook._Application OutlookApp {
            get {
                return HostApplication as Microsoft.Office.Interop.Outlook._Application;
            }
        }

        /// <summary>
        /// Example: a major version of 16 gives "Outlook 2016 (" plus HostVersion plus ")". A major
        /// version not in the switch, such as 17, gives "Outlook " plus HostVersion.
        /// </summary>
        public string OutlookNameAndVersion
        {
            get
            {
                string name = null;
                // Only majors 11, 12, 14, 15 and 16 get a marketing name. 13 and any other value,
                // including 0, fall through with name still null.
                switch (HostMajorVersion)
                {
                    case 11:
                        name = "Outlook 2003";
                        break;
                    case 12:
                        name = "Outlook 2007";
                        break;
                    case 14:
                        name = "Outlook 2010";
                        break;
                    case 15:
                        name = "Outlook 2013";
                        break;
                    case 16:
                        name = "Outlook 2016";
                        break;
                }
                if (name != null)
                {
                    name = name + " (" + HostVersion + ")";
                }
                else
                {
                    name = "Outlook " + HostVersion;
                }
                return name;
            }
        }
        /// <summary>
        /// Runs before any of the module's event handlers, since they are attached to this instance
        /// inside InitializeComponent.
        /// </summary>
        public AddinModule() {   
            // Visual styles must be enabled before any form or control is created, or they do not
            // apply.
            System.Windows.Forms.Application.EnableVisualStyles();
            // Builds every ribbon control, image list and event hookup. Until it returns, the
            // fields declared in the designer region are null.
            InitializeComponent();
           
            // Called after InitializeComponent, so the process is marked DPI aware before any
            // dialog is shown.
            WinAPI.SetProcessDPIAware();
        }

        /// <summary>
        /// First lifecycle stage, before startup completes. The client does not exist yet, so
        /// nothing here may read Client.
        /// </summary>
        private void AddinModule_AddinInitialize(object sender, EventArgs e) {
            // PLEASE NOTE: you can't use the AddinExpress.MSO.ADXAddinModule.OnAddinUpdate event inside this event handler

            Logger.InitLog(AddinModule._logFileName);
            // Logging is set up first so that the following steps and all later handlers write to
            // the file named by _logFileName.
            Logger.LogInfo($"{Environment.NewLine}Addin initialize startup.");

            // The UI culture must be set before SetLocalisedCaptions so GlobalTexts resolves in
            // Outlook's interface language rather than the thread's default.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(OutlookApp.LanguageSettings[MsoAppLanguageID.msoLanguageIDUI]);

            // Captions are applied once, here, to the three explorer menus and the inspector
            // group. A later change of Outlook's language is not picked up until the next start.
            SetLocalisedCaptions();
			
			// Requests send their body at once instead of first waiting for a 100-Continue reply.
			ServicePointManager.Expect100Continue = false;			
			// The callback returns true only when the platform's own checks found no policy error,
			// so a certificate with any name, chain or availability error fails the request.
			ServicePointManager.ServerCertificateValidationCallback = (o, certificate, chain, errors) => errors == System.Net.Security.SslPolicyErrors.None;

            // A failure here is ignored, so initialization always continues to the closing log
            // line.
            try {
                // The WindowsPrincipal policy makes Thread.CurrentPrincipal resolve to the
                // process's Windows account for threads in this AppDomain.
                AppDomain.CurrentDomain.SetPrincipalPolicy(PrincipalPolicy.WindowsPrincipal); 
            } catch { }

            Logger.LogInfo($"{Environment.NewLine}Addin initialize  complete.");
        }

        /// <summary>
        /// There are three copies of each menu, one per explorer tab. Suffix numbers do not match
        /// group numbers: group 1 and menu 1 hold the buttons ending in 2, and group 2 and menu 2
        /// hold those ending in 1.
        /// </summary>
        private void SetLocalisedCaptions() {
            // The inspector group shares the product caption with the explorer groups. The
            // add/join button's own caption is set later by ToggleMeetingRibbons.
            adxInspectorRibbonGroupMeeting.Caption = GlobalTexts.EightByEight;

            adxRibbonGroup1.Caption = GlobalTexts.EightByEight;
            adxRibbonMenu1.Caption = GlobalTexts.EightByEight;
            // The name, extension and login buttons get no localized caption here. Their captions
            // come from the designer, SwitchToLoggedIn or SwitchToLoggedOut.
            adxRibbonButtonSettings2.Caption = GlobalTexts.Settings;
            adxRibbonButtonHelp2.Caption = GlobalTexts.Help;
            adxRibbonButtonSendFeedback2.Caption = GlobalTexts.SendFeedback;
            adxRibbonButtonCheckForUpdates2.Caption = GlobalTexts.CheckForUpdates;
            adxRibbonButtonAbout2.Caption = GlobalTexts.About;

            adxRibbonGroup2.Caption = GlobalTexts.EightByEight;
            adxRibbonMenu2.Caption = GlobalTexts.EightByEight;
            adxRibbonButtonSettings1.Caption = GlobalTexts.Settings;
            adxRibbonButtonHelp1.Caption = GlobalTexts.Help;
            adxRibbonButtonSendFeedback1.Caption = GlobalTexts.SendFeedback;
            adxRibbonButtonCheckForUpdates1.Caption = GlobalTexts.CheckForUpdates;
            adxRibbonButtonAbout1.Caption = GlobalTexts.About;

            adxRibbonGroup3.Caption = GlobalTexts.EightByEight;
            adxRibbonMenu3.Caption = GlobalTexts.EightByEight;
            adxRibbonButtonSettings3.Caption = GlobalTexts.Settings;
            adxRibbonButtonHelp3.Caption = GlobalTexts.Help;
            adxRibbonButtonSendFeedback3.Caption = GlobalTexts.SendFeedback;
            adxRibbonButtonCheckForUpdates3.Caption = GlobalTexts.CheckForUpdates;
            adxRibbonButtonAbout3.Caption = GlobalTexts.About;
        }

        #endregion ConstructorInitialization

        // This method is required! For design-time support (if the host is, e.g., installed) and for Setup projects
        public override System.ComponentModel.IContainer GetContainer() {
            // Created lazily so design-time and setup callers always get a container.
            if (components == null)
                components = new System.ComponentModel.Container();
            return components;
        }

        /// <summary>
        /// Called by COM registration tools, such as regasm, when the assembly is registered.
        /// Unregistration calls the matching function below.
        /// </summary>
        [System.Runtime.InteropServices.ComRegisterFunction()]
        public static void AddinRegister(Type t) {
            AddinExpress.MSO.ADXAddinModule.ADXRegister(t);
            // no user code is allowed!
        }
        [System.Runtime.InteropServices.ComUnregisterFunction()]
        public static void AddinUnregister(Type t) {
            AddinExpress.MSO.ADXAddinModule.ADXUnregister(t);
            // no user code is allowed
        }

        /// <summary>
        /// Only defers to the base class, so the add-in removes no controls of its own.
        /// </summary>
        public override void UninstallControls() {
            base.UninstallControls();
        }

        private void adxOutlookEvents_Quit(object sender, EventArgs e)
        {
            // Client is only created in AddinStartupComplete, so this assumes startup finished.
            client.Shutdown();

            Amplitude.Dispose();

            // Two collect-and-wait passes let proxies freed by the first pass's finalizers be
            // collected too, so no COM references remain. This runs after the client and analytics
            // shut down and before Logger.Close, so anything they log still reaches the file.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            GC.WaitForPendingFinalizers();

            Logger.Close();
        }

        #region Client

        /// <summary>
        /// Created in AddinStartupComplete and reused for every Settings click. It is null before
        /// then, and settings_Click catches the resulting exception and only logs it.
        /// </summary>
        private Configure5Dialogs configuration;
        /// <summary>
        /// Null until AddinStartupComplete, so a click before that throws inside about_Click's try
        /// and is only logged.
        /// </summary>
        private AboutBox aboutBox;

        /// <summary>
        /// Exposes the same Configure5Dialogs instance to other code. It is null before startup
        /// completes.
        /// </summary>
        public Configure5Dialogs Configuration {
            get {
                return configuration;
            }
        }

        /// <summary>
        /// Static, so other classes reach it through AddinModule.Client without an instance. One
        /// ServerHandler serves every inspector and explorer.
        /// </summary>
        private static ServerHandler client;

        public static ServerHandler Client {
            get { return client; }
        }
        #endregion Client

        /// <summary>
        /// Passed to Logger.InitLog in AddinInitialize. Only a bare name is given, so Logger
        /// decides where the file is placed.
        /// </summary>
        private static string _logFileName = "8x8Outlook.log";

        #region Utility
        /// <summary>
        /// Releases one COM proxy reference. A null argument does nothing. A count still above zero
        /// after the release is logged as a warning with the type name, because another holder
        /// still keeps the object alive. Errors are logged and never rethrown, so this can sit in
        /// finally blocks.
        /// </summary>
        public static void Release(object comObject) {
            // Stays 0 for a null argument, so no warning is logged for it.
            int refCount = 0;
            try {
                String loggingText = string.Empty;
                if (comObject != null) {
                    // The type name is read before the release, because once the count reaches
                    // zero the proxy can no longer be queried.
                    loggingText += "type: " + AddinModule.GetTypeName(comObject);
                    // ReleaseComObject returns the wrapper's remaining count. For example, an
                    // object obtained twice and released once returns 1, which triggers the
                    // warning.
                    refCount = Marshal.ReleaseComObject(comObject);
                }
                if (refCount > 0) {
                    Logger.LogWarning(loggingText + ", refCount: " + refCount.ToString());
                }
            } catch (Exception ex) {
                Logger.LogError(ex);
            }
        }

        public static string GetTypeName(object o) {
            // For COM objects, Information.TypeName reports the interface type, such as
            // AppointmentItem, instead of a generic proxy name. That is what makes the release
            // warning readable.
            return Microsoft.VisualBasic.Information.TypeName(o);
        }
        #endregion Utility

        #region VMMS

        /// <summary>
        /// Needs Client.UserInfo to be set. After logout it is null, so call this only while logged
        /// in; callers catch what it throws. Both classic and newer meeting URL lists are searched
        /// together.
        /// </summary>
        private string GetMeetingJoinUrl(string text) {
            // Example: two classic URLs and one newer URL give a list of three entries, with the
            // classic ones first.
            var allConferenceUrls = Client.UserInfo.vosConfig.multipleConfigurations.ccmsMeetingUrls.Concat(Client.UserInfo.vosConfig.multipleConfigurations.jitsiMeetingUrls).ToList();
            // The matching rule lives in UtilityClass; this method only supplies the combined
            // list.
            return UtilityClass.GetJoinUrlFromText(text, allConferenceUrls);
        }

        /// <summary>
        /// When the body has no meeting URL and the user is not the organizer, the caption is left
        /// as it was. Whether the group shows at all is decided in
        /// adxInspectorRibbonGroupMeeting_PropertyChanging.
        /// </summary>
        private void SetAddJoinButtonVisuals(AppointmentItem appt)
        {
            // Both callers check isLoggedIn before getting here, since GetMeetingJoinUrl throws
            // while UserInfo is null.
            string joinUrl = GetMeetingJoinUrl(appt.Body);

            // it's an email that does not contain any meet URL, leave the button hidden
            if (string.IsNullOrEmpty(joinUrl) && !IsEditedByCreator(appt))
            {
                return;
            }
            else
            {
                // An empty or null URL means no meeting yet, so the button offers to add one;
                // otherwise it offers to join.
                ToggleMeetingRibbons(string.IsNullOrEmpty(joinUrl) ? AppointmentVMButtonText.AddVM : AppointmentVMButtonText.JoinVM);
            }
        }
        #endregion VMMS

        #region zaltatro Office ribbon handling
        /// <summary>
        /// The shared appointment button acts in one of three ways: sign in, open the URL found in
        /// the body, or add a meeting.
        /// </summary>
        private void adxInspectorRibbonButtonMeetingAddJoin_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            Logger.LogInfo("Entering adxInspectorRibbonButtonMeetingAddJoin_OnClick");

            Microsoft.Office.Interop.Outlook.Inspector inspector = null;
            AppointmentItem appt = null;
            try
            {
                // Context is the inspector that owns the clicked ribbon. Any other context makes
                // the cast null, and the next line then throws into the catch below.
                inspector = control.Context as Microsoft.Office.Interop.Outlook.Inspector;
                // When inspector is null this throws NullReferenceException. It is caught and
                // logged, and Release(null) in the finally does nothing.
                appt = inspector.CurrentItem as AppointmentItem;

                if (appt != null)
                {
                    // When logged out, a click only signs in and updates the caption. Adding or
                    // joining needs a second click.
                    if (!Client.AuthData.isLoggedIn)
                    {
                        // isLoggedIn is read again after PerformLogin returns. If sign-in has not
                        // finished by then, the caption is left unchanged.
                        SsoManager.PerformLogin();

                        if (Client.AuthData.isLoggedIn)
                        {
                            SetAddJoinButtonVisuals(appt);
                        }
                        return;
                    }

                    // The URL is read again on every click because the body may have changed since
                    // the caption was set.
                    string joinUrl = GetMeetingJoinUrl(appt.Body);
                    // Process.Start with a URL hands it to the shell, which opens the default
                    // browser or the registered handler.
                    if (!String.IsNullOrEmpty(joinUrl))
                    {
                        // join immediately
                        System.Diagnostics.Process.Start(joinUrl);
                    }
                    else
                    {
                        // add a virtual meeting
                        MeetingActions.Instance.AddVmWithLoginCheck();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }
            finally
            {
                // The item is released before its inspector, and both are released even when the
                // click fails, so the appointment's COM proxy is never kept alive by this handler.
                Release(appt);
                Release(inspector);
            }
        }

        /// <summary>
        /// Only the Login case changes the image. Switching to Add or Join later keeps image 8 from
        /// largeImages, the login image, on the shared button.
        /// </summary>
        public void ToggleMeetingRibbons(AppointmentVMButtonText appointmentButtonText)
        {
            // An enum value outside these three cases changes nothing.
            switch (appointmentButtonText)
            {
                case AppointmentVMButtonText.AddVM:
                    adxInspectorRibbonButtonMeetingAddJoin.Caption = AddinModuleTexts.CaptionAddVMLabel;
                    break;

                case AppointmentVMButtonText.JoinVM:
                    adxInspectorRibbonButtonMeetingAddJoin.Caption = AddinModuleTexts.CaptionJoinVM;
                    break;

                case AppointmentVMButtonText.Login:
                    adxInspectorRibbonButtonMeetingAddJoin.Image = 8;
                    // The Login caption is a literal, not a localized text, unlike the add and
                    // join captions.
                    adxInspectorRibbonButtonMeetingAddJoin.Caption = "Login";
                    break;
            }
        }

        /// <summary>
        /// Only the Visible property is answered here; other properties keep the value Add-in
        /// Express supplies.
        /// </summary>
        private void adxInspectorRibbonGroupMeeting_PropertyChanging(object sender, ADXRibbonPropertyChangingEventArgs e)
        {
            if (e.PropertyType != ADXRibbonControlPropertyType.Visible)
            {
                return;
            }

            // Stays true when the item cannot be read, since the catch leaves it unchanged, so
            // errors show the group rather than hide it.
            bool visible = true;
            AppointmentItem appt = null;
            try
            {
                // A CurrentItem that is not an appointment gives appt null, so IsEditedByCreator
                // throws and the group stays visible. A null context throws one step earlier, with
                // the same result.
                appt = (e.Context as Inspector).CurrentItem as AppointmentItem;

                // Hidden for meetings the user was invited to; only the organizer or an item with
                // no responses gets the button.
                if (!IsEditedByCreator(appt))
                {
                    // Example: an invitation the user accepted has ResponseStatus
                    // olResponseAccepted, so IsEditedByCreator is false and the group hides.
                    visible = false;
                }
                else if (appt.IsRecurring)
                {
                    // In a series, only the master shows the button. Single occurrences and
                    // exceptions hide it, so a meeting is not added to just one instance.
                    visible = (appt.RecurrenceState == OlRecurrenceState.olApptMaster);
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }
            finally
            {
                Release(appt);
            }

            // The value is assigned after the finally, so an answer is given even when reading the
            // item failed.
            e.Value = visible;
        }

        private void settings_Click(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed) {
            try {
                // ShowDialog is modal, so the ribbon callback blocks until the settings dialog
                // closes.
                configuration.ShowDialog();
            } catch (Exception ex) {
                Common.Logger.LogError(ex);
            }
        }

        private void help_Click(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed) {
            // Tracked before the try, so the event is recorded even when opening the help page
            // fails.
            Amplitude.TrackEvent(Amplitude.EVENTS.OPEN_HELP, null, "");
            try {
                // url_help is opened through the shell, in the same way as join links.
                System.Diagnostics.Process.Start(ADXAddIn8x8.VMMS.API.VersionUpdate.url_help);
            } catch (Exception ex) {
                Common.Logger.LogError(ex);
            }
        }

        private void sendFeedback_Click(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed) {
            // UserInfo is passed as it stands, so after a logout, which sets it to null, the
            // dialog receives null user data. AuthData is read by its access_token key.
            Amplitude.TrackEvent(Amplitude.EVENTS.OPEN_FEEDBACK, null, "");
            // The access token is read when the click happens, so it reflects the current sign-in
            // state. The dialog is disposed after its modal loop ends.
            FeedbackDialog fd = new FeedbackDialog(Client.UserInfo, Client.Network, Client.AuthData["access_token"]);
            fd.ShowDialog();
            fd.Dispose();
        }

        private void checkForUpdates_Click(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed) {
            Amplitude.TrackEvent(Amplitude.EVENTS.CHECK_FOR_UPDATES, null, "");
            try {
                // The confirmation box only appears when the check returns false. Other outcomes
                // are left to VersionUpdate.
                if (!ADXAddIn8x8.VMMS.API.VersionUpdate.checkForUpdates(true)) {
                    // The using block disposes the confirmation form when ShowDialog returns.
                    // CenterParent places it over its owner.
                    using (Form confirmBox = new ConfirmLatestVersion()) {
                        confirmBox.StartPosition = FormStartPosition.CenterParent;
                        confirmBox.ShowDialog();
                    }
                }
            } catch (Exception ex) {
                Common.Logger.LogError(ex);
            }
        }

        private void about_Click(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed) {
            try {
                // A form closed after ShowDialog is hidden, not disposed, so the same AboutBox can
                // be shown again on the next click.
                aboutBox.ShowDialog();
            } catch (Exception ex) {
                Common.Logger.LogError(ex);
            }
        }

        /// <summary>
        /// Second lifecycle stage. Every step that needs the client or the network settings runs
        /// here rather than in AddinInitialize.
        /// </summary>
        private void AddinModule_AddinStartupComplete(object sender, EventArgs e)
        {
            // PLEASE NOTE: you can use the AddinExpress.MSO.ADXAddinModule.OnAddinUpdate event inside this event handler	    

            SetAllowUnsafeHeaderParsing();
            // Both network settings are applied before the client is created, so any request it
            // makes already uses them.
            SetTLSEnabled();

            Common.Logger.LogInfo($"{Environment.NewLine}zaltatro plugin startup");

            Amplitude.Initialize();

            // The client must exist before Configure5Dialogs, which takes it, and before any
            // handler reads Client. Ribbon clicks before this point would dereference null.
            client = new ServerHandler(this);

            Amplitude.Initialize();
            // Identify runs after the client exists so it can attach the current user, if any.
            Amplitude.Identify();

            configuration = new Configure5Dialogs(client);
            // One instance each of the settings dialog and the about box is kept and reused on
            // every click.
            aboutBox = new AboutBox();
            ADXAddIn8x8.VMMS.API.VersionUpdate.Init();

            string pluginVersion = UtilityClass.GetPluginVersion();

            Logger.LogInfo($"{Environment.NewLine}zaltatro plugin version {pluginVersion} on {OutlookNameAndVersion} startup complete{Environment.NewLine}");

            // on startup, try to login
            SsoManager.PerformLogin();
        }

        /// <summary>
        /// Only aborts sign-in. Client and log cleanup are left to adxOutlookEvents_Quit.
        /// </summary>
        private void AddinModule_AddinBeginShutdown(object sender, EventArgs e)
        {
            // Cancels any sign-in in progress so shutdown is not held up by it.
            SsoLogin.SsoAuth.AbortLogin();
        }

        /// <summary>
        /// Empty or whitespace messages are ignored, so callers may pass an unset message without
        /// showing a blank box.
        /// </summary>
        public static void ShowWarningVm(string message) {
            if (string.IsNullOrWhiteSpace(message))
                return;

            // The title comes from GlobalTexts, so it follows the UI culture set in
            // AddinInitialize.
            MessageBox.Show(message, GlobalTexts.VirtualOfficeMeetingTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Uses reflection to reach the framework's internal HTTP settings object and sets its
        /// useUnsafeHeaderParsing field to true, so responses whose headers do not strictly follow
        /// the protocol are parsed instead of rejected. It returns true only when every lookup
        /// succeeded and the field was set. The caller ignores the result, so a missing type or
        /// field has no visible effect.
        /// </summary>
        private static bool SetAllowUnsafeHeaderParsing() {
            //Get the assembly that contains the internal class
            Assembly aNetAssembly = Assembly.GetAssembly(typeof(System.Net.Configuration.SettingsSection));
            if (aNetAssembly != null) {
                //Use the assembly in order to get the internal type for the internal class
                Type aSettingsType = aNetAssembly.GetType("System.Net.Configuration.SettingsSectionInternal");
                if (aSettingsType != null) {
                    //Use the internal static property to get an instance of the internal settings class.
                    //If the static instance isn't created allready the property will create it for us.
                    object anInstance = aSettingsType.InvokeMember("Section",
                      BindingFlags.Static | BindingFlags.GetProperty | BindingFlags.NonPublic, null, null, new object[] { });
                    if (anInstance != null) {
                        //Locate the private bool field that tells the framework is unsafe header parsing should be allowed or not
                        FieldInfo aUseUnsafeHeaderParsing = aSettingsType.GetField("useUnsafeHeaderParsing", BindingFlags.NonPublic | BindingFlags.Instance);
                        if (aUseUnsafeHeaderParsing != null) {
                            aUseUnsafeHeaderParsing.SetValue(anInstance, true);
                            return true;
                        }
                    }
                }
            }
            // Reached when any lookup returns null, for example on a framework whose internal type
            // or field has another name.
            return false;
        }

        /// <summary>
        /// Delegates to the library's GetOutlookWindowHandle to give other code the native handle
        /// of an inspector window.
        /// </summary>
        public IntPtr GetInspectorWindowHandle(Inspector insp) {
            return GetOutlookWindowHandle(insp);
        }

        /// <summary>
        /// Changes the process-wide default used by every later ServicePointManager connection, not
        /// only this add-in's requests.
        /// </summary>
        private static void SetTLSEnabled() {
            // The OR keeps protocols already enabled and adds TLS 1.2 to them.
            System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls12;
        }

        #endregion zaltatro Office ribbon handling

        /// <summary>
        /// Fires for every new inspector, including mail. When logged out, the shared appointment
        /// button's caption is switched to Login without checking the item type.
        /// </summary>
        private void adxOutlookEvents_NewInspector(object sender, object inspector, string folderName) {
            Logger.LogInfo("new inspector");
            // Client is read without a null check, so this relies on startup having completed
            // before any inspector opens.
            if (!Client.AuthData.isLoggedIn)
            {
                ToggleMeetingRibbons(AppointmentVMButtonText.Login);
            }
            else
            {
                AppointmentItem appt = null;

                try
                {
                    // The cast to Inspector throws if the event passes some other object. That
                    // exception is caught and logged below.
                    appt = ((Microsoft.Office.Interop.Outlook.Inspector)inspector).CurrentItem as AppointmentItem;

                    // A mail inspector's CurrentItem is not an AppointmentItem, so appt is null
                    // and the button is left as it was.
                    if (appt != null)
                    {
                        SetAddJoinButtonVisuals(appt);
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex);
                }
                finally
                {
                    Release(appt);
                }
            }
        }

        /// <summary>
        /// No response or organized status means the current user created or owns the item. Throws
        /// if appt is null.
        /// </summary>
        public static bool IsEditedByCreator(AppointmentItem appt)
        {
            // Example: an item the user created has olResponseOrganized and returns true, while an
            // accepted invitation has olResponseAccepted and returns false.
            return appt.ResponseStatus == OlResponseStatus.olResponseNone || appt.ResponseStatus ==
                        OlResponseStatus.olResponseOrganized;
        }

        /// <summary>
        /// True for a single instance of a series, whether unchanged or modified; false for masters
        /// and non-recurring items.
        /// </summary>
        public static bool IsOccurrenceOrException(AppointmentItem appt)
        {
            // RecurrenceState is read into a local, so only one COM property call is made for the
            // two comparisons.
            OlRecurrenceState recurrenceState = appt.RecurrenceState;
            return recurrenceState == OlRecurrenceState.olApptOccurrence || recurrenceState == OlRecurrenceState.olApptException;
        }


        #region Login Logic
        /// <summary>
        /// Each explorer menu has its own login button; all three share one toggle.
        /// </summary>
        private void adxRibbonButtonLogin_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            ToggleLogin();
        }
        private void adxRibbonButtonLogin2_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            ToggleLogin();
        }
        private void adxRibbonButtonLogin3_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            ToggleLogin();
        }

        /// <summary>
        /// The decision is made on the current state, so a click while signed in always logs out.
        /// </summary>
        private void ToggleLogin()
        {
            if (Client.AuthData.isLoggedIn)
            {
                SsoManager.PerformLogout();
            }
            else
            {
                SsoManager.PerformLogin();
            }
        }

        /// <summary>
        /// Updates all three menus together so they never disagree. A UI failure is logged and does
        /// not stop the sign-in that already succeeded.
        /// </summary>
        public void SwitchToLoggedIn()
        {
            // UserInfo must be set before this runs. A null UserInfo throws here, outside the try,
            // and the menus keep their logged-out look.
            Logger.LogInfo(UtilityClass.FormatWith("User logged in. Customer id: {0}, userId: {1}", Client.UserInfo.CustomerId, Client.UserInfo.UserId));

            // Identify runs before the UI update, so analytics learns of the user even if setting
            // the captions fails.
            Amplitude.Identify();

            try
            {
                string fullName = Client.UserInfo.FullName;
                // Example: a PbxExtension of 1234 gives the caption Ext.1234.
                string extension = UtilityClass.FormatWith("Ext.{0}", Client.UserInfo.PbxExtension);

                // Captions are set before Visible, so the buttons never appear showing the
                // designer placeholders Name and Extension.
                adxRibbonButtonName1.Caption = fullName;
                adxRibbonButtonName2.Caption = fullName;
                adxRibbonButtonName3.Caption = fullName;

                adxRibbonButtonExt1.Caption = extension;
                adxRibbonButtonExt2.Caption = extension;
                adxRibbonButtonExt3.Caption = extension;

                adxRibbonButtonName1.Visible = true;
                adxRibbonButtonName2.Visible = true;
                adxRibbonButtonName3.Visible = true;

                adxRibbonButtonExt1.Visible = true;
                adxRibbonButtonExt2.Visible = true;
                adxRibbonButtonExt3.Visible = true;

                // Log Out and Log In are literals, not GlobalTexts entries.
                adxRibbonButtonLogin.Caption = "Log Out";
                // Index 7 in smallImagesPNG is the logout icon; logging out restores index 6.
                adxRibbonButtonLogin.Image = 7;
                adxRibbonButtonLogin2.Caption = "Log Out";
                adxRibbonButtonLogin2.Image = 7;
                adxRibbonButtonLogin3.Caption = "Log Out";
                adxRibbonButtonLogin3.Image = 7;
            }
            catch (System.Exception ex)
            {
                Logger.LogError(ex);
            }
        }

        public void SwitchToLoggedOut()
        {
            // User data is cleared before Identify, so analytics no longer carries the former
            // user.
            Client.UserInfo = null;
            // A new SsoAuthData object replaces the old one instead of clearing it, so code still
            // holding the previous object keeps what it contained.
            Client.AuthData = new SsoAuthData();

            Amplitude.Identify();

            // Hiding the buttons is enough, because the next sign-in overwrites the stale name and
            // extension captions before showing them again.
            adxRibbonButtonName1.Visible = false;
            adxRibbonButtonName2.Visible = false;
            adxRibbonButtonName3.Visible = false;

            adxRibbonButtonExt1.Visible = false;
            adxRibbonButtonExt2.Visible = false;
            adxRibbonButtonExt3.Visible = false;

            adxRibbonButtonLogin.Caption = "Log In";
            // Index 6 of smallImagesPNG is the image the designer gives the login buttons at
            // startup, so this restores the first-run look.
            adxRibbonButtonLogin.Image = 6;
            adxRibbonButtonLogin2.Caption = "Log In";
            adxRibbonButtonLogin2.Image = 6;
            adxRibbonButtonLogin3.Caption = "Log In";
            adxRibbonButtonLogin3.Image = 6;

            // The appointment button goes back to Login so a later click signs in before anything
            // else.
            ToggleMeetingRibbons(AppointmentVMButtonText.Login);
        }

        #endregion Login Logic

        /// <summary>
        /// components owns every designer-created control and image list, so disposing it releases
        /// them all. base.Dispose runs whether or not disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Large images used by the menus (index 8) and the inspector button (index 3 at start, and
        /// 8 after a switch to Login).
        /// </summary>
        private System.Windows.Forms.ImageList largeImages;
        /// <summary>
        /// Small images used by the menu items: 1 settings, 2 help, 3 about, 4 check for updates, 5
        /// feedback, 6 log in, 7 log out and 8 name.
        /// </summary>
        private System.Windows.Forms.ImageList smallImagesPNG;
        /// <summary>
        /// Delivers Outlook's Quit and NewInspector events to the handlers in this class.
        /// </summary>
        private AddinExpress.MSO.ADXOutlookAppEvents adxOutlookEvents;
        /// <summary>
        /// Adds group 1 to the built-in Mail tab, after GroupMailNew.
        /// </summary>
        private AddinExpress.MSO.ADXRibbonTab adxExplorerRibbonTabMail;
        private AddinExpress.MSO.ADXRibbonGroup adxRibbonGroup1;
        private AddinExpress.MSO.ADXRibbonMenu adxRibbonMenu1;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonSettings2;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonHelp2;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonSendFeedback2;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonCheckForUpdates2;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonAbout2;
        /// <summary>
        /// Adds group 2 to the built-in Calendar tab, after GroupCalendarNew.
        /// </summary>
        private AddinExpress.MSO.ADXRibbonTab adxExplorerRibbonTabCalendar;
        private AddinExpress.MSO.ADXRibbonGroup adxRibbonGroup2;
        private AddinExpress.MSO.ADXRibbonMenu adxRibbonMenu2;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonSettings1;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonHelp1;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonSendFeedback1;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonCheckForUpdates1;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonAbout1;
        /// <summary>
        /// Adds group 3 to the calendar table view tab, also after GroupCalendarNew.
        /// </summary>
        private AddinExpress.MSO.ADXRibbonTab adxExplorerRibbonTabCalendarTableView;
        private AddinExpress.MSO.ADXRibbonGroup adxRibbonGroup3;
        private AddinExpress.MSO.ADXRibbonMenu adxRibbonMenu3;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonSettings3;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonHelp3;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonSendFeedback3;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonCheckForUpdates3;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonAbout3;
        /// <summary>
        /// Extends the built-in Appointment tab of inspectors, placing the meeting group after
        /// GroupActions.
        /// </summary>
        private AddinExpress.MSO.ADXRibbonTab adxInspectorRibbonTabAppointment;
        private AddinExpress.MSO.ADXRibbonGroup adxInspectorRibbonGroupMeeting;
        /// <summary>
        /// A single object serves every appointment inspector, so a caption set for one item is
        /// also shown in the others.
        /// </summary>
        private AddinExpress.MSO.ADXRibbonButton adxInspectorRibbonButtonMeetingAddJoin;
        /// <summary>
        /// Owns every designer component. GetContainer creates it lazily if needed, and Dispose
        /// frees it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Login sits in menu 2, Login2 in menu 1 and Login3 in menu 3. All three call ToggleLogin.
        /// </summary>
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonLogin;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonLogin2;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonLogin3;
        /// <summary>
        /// Name1 sits in menu 2, Name2 in menu 1 and Name3 in menu 3. They stay hidden until
        /// SwitchToLoggedIn.
        /// </summary>
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonName3;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonName2;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonName1;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButton1;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButton2;
        /// <summary>
        /// Ext1 sits in menu 2, Ext2 in menu 1 and Ext3 in menu 3. They have no image and no click
        /// handler.
        /// </summary>
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonExt2;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonExt3;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonExt1;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinModule));
            this.largeImages = new System.Windows.Forms.ImageList(this.components);
            this.adxOutlookEvents = new AddinExpress.MSO.ADXOutlookAppEvents(this.components);
            this.adxInspectorRibbonTabAppointment = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.adxInspectorRibbonGroupMeeting = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.adxInspectorRibbonButtonMeetingAddJoin = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxExplorerRibbonTabMail = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.adxRibbonGroup1 = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.adxRibbonMenu1 = new AddinExpress.MSO.ADXRibbonMenu(this.components);
            this.adxRibbonButtonName2 = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.smallImagesPNG = new System.Windows.Forms.ImageList(this.components);
            this.adxRibbonButtonExt2 = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonButtonLogin2 = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonButtonSettings2 = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonButtonHelp2 = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonButtonSendFeedback2 = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonButtonCheckForUpdates2 = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonButtonAbout2 = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxExplorerRibbonTabCalendar = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.adxRibbonGroup2 = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.adxRibbonMenu2 = new AddinExpress.MSO.ADXRibbonMenu(this.components);
            this.adxRibbonButtonName1 = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonButtonExt1 = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonButtonLogin = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonButtonSettings1 = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonButtonHelp1 = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonButtonSendFeedback1 = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonButtonCheckForUpdates1 = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonButtonAbout1 = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxExplorerRibbonTabCalendarTableView = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.adxRibbonGroup3 = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.adxRibbonMenu3 = new AddinExpress.MSO.ADXRibbonMenu(this.components);
            this.adxRibbonButtonName3 = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonButtonExt3 = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonButtonLogin3 = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonButtonSettings3 = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonButtonHelp3 = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonButtonSendFeedback3 = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonButtonCheckForUpdates3 = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonButtonAbout3 = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonButton1 = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonButton2 = new AddinExpress.MSO.ADXRibbonButton(this.components);
            // 
            // largeImages
            // 
            this.largeImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("largeImages.ImageStream")));
            this.largeImages.TransparentColor = System.Drawing.Color.Transparent;
            this.largeImages.Images.SetKeyName(0, "call_32x32.png");
            this.largeImages.Images.SetKeyName(1, "add_meeting.png");
            this.largeImages.Images.SetKeyName(2, "meet now_32x32.png");
            this.largeImages.Images.SetKeyName(3, "work_32.png");
            this.largeImages.Images.SetKeyName(4, "settings - big_32x32.png");
            this.largeImages.Images.SetKeyName(5, "delete_32x32.png");
            this.largeImages.Images.SetKeyName(6, "reset-code-32.png");
            this.largeImages.Images.SetKeyName(7, "join.png");
            this.largeImages.Images.SetKeyName(8, "login.png");
            // 
            // adxOutlookEvents
            // 
            this.adxOutlookEvents.Quit += new System.EventHandler(this.adxOutlookEvents_Quit);
            this.adxOutlookEvents.NewInspector += new AddinExpress.MSO.ADXOlInspector_EventHandler(this.adxOutlookEvents_NewInspector);
            // 
            // adxInspectorRibbonTabAppointment
            // 
            this.adxInspectorRibbonTabAppointment.Controls.Add(this.adxInspectorRibbonGroupMeeting);
            this.adxInspectorRibbonTabAppointment.Id = "adxRibbonTab_54b7d8ac0b834f27b78117e22028f6e0";
            this.adxInspectorRibbonTabAppointment.IdMso = "TabAppointment";
            this.adxInspectorRibbonTabAppointment.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookAppointment;
            // 
            // adxInspectorRibbonGroupMeeting
            // 
            this.adxInspectorRibbonGroupMeeting.Controls.Add(this.adxInspectorRibbonButtonMeetingAddJoin);
            this.adxInspectorRibbonGroupMeeting.Id = "adxRibbonGroup_d2a2b403beb5404b8fcf23a8aaa0e3cf";
            this.adxInspectorRibbonGroupMeeting.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxInspectorRibbonGroupMeeting.InsertAfterIdMso = "GroupActions";
            this.adxInspectorRibbonGroupMeeting.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookAppointment;
            this.adxInspectorRibbonGroupMeeting.PropertyChanging += new AddinExpress.MSO.ADXRibbonPropertyChanging_EventHandler(this.adxInspectorRibbonGroupMeeting_PropertyChanging);
            // 
            // adxInspectorRibbonButtonMeetingAddJoin
            // 
            this.adxInspectorRibbonButtonMeetingAddJoin.Id = "adxRibbonButton_b3a84a1d566a47f18e9e13f349523f54";
            this.adxInspectorRibbonButtonMeetingAddJoin.Image = 3;
            this.adxInspectorRibbonButtonMeetingAddJoin.ImageList = this.largeImages;
            this.adxInspectorRibbonButtonMeetingAddJoin.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxInspectorRibbonButtonMeetingAddJoin.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookAppointment;
            this.adxInspectorRibbonButtonMeetingAddJoin.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.adxInspectorRibbonButtonMeetingAddJoin.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxInspectorRibbonButtonMeetingAddJoin_OnClick);
            // 
            // adxExplorerRibbonTabMail
            // 
            this.adxExplorerRibbonTabMail.Controls.Add(this.adxRibbonGroup1);
            this.adxExplorerRibbonTabMail.Id = "adxRibbonTab_5570344c859c484ea132c44169abdb9f";
            this.adxExplorerRibbonTabMail.IdMso = "TabMail";
            this.adxExplorerRibbonTabMail.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            // 
            // adxRibbonGroup1
            // 
            this.adxRibbonGroup1.Controls.Add(this.adxRibbonMenu1);
            this.adxRibbonGroup1.Id = "adxRibbonGroup_d5c170be16fd42d380f84515a72e5c7e";
            this.adxRibbonGroup1.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonGroup1.InsertAfterIdMso = "GroupMailNew";
            this.adxRibbonGroup1.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            // 
            // adxRibbonMenu1
            // 
            this.adxRibbonMenu1.Controls.Add(this.adxRibbonButtonName2);
            this.adxRibbonMenu1.Controls.Add(this.adxRibbonButtonExt2);
            this.adxRibbonMenu1.Controls.Add(this.adxRibbonButtonLogin2);
            this.adxRibbonMenu1.Controls.Add(this.adxRibbonButtonSettings2);
            this.adxRibbonMenu1.Controls.Add(this.adxRibbonButtonHelp2);
            this.adxRibbonMenu1.Controls.Add(this.adxRibbonButtonSendFeedback2);
            this.adxRibbonMenu1.Controls.Add(this.adxRibbonButtonCheckForUpdates2);
            this.adxRibbonMenu1.Controls.Add(this.adxRibbonButtonAbout2);
            this.adxRibbonMenu1.Id = "adxRibbonMenu_f7202c89adeb47168e3e63365c43738c";
            this.adxRibbonMenu1.Image = 8;
            this.adxRibbonMenu1.ImageList = this.largeImages;
            this.adxRibbonMenu1.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonMenu1.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxRibbonMenu1.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            // 
            // adxRibbonButtonName2
            // 
            this.adxRibbonButtonName2.Caption = "Name";
            this.adxRibbonButtonName2.Id = "adxRibbonButton_022048e67abb48ddac2b9a8e4974f425";
            this.adxRibbonButtonName2.Image = 8;
            this.adxRibbonButtonName2.ImageList = this.smallImagesPNG;
            this.adxRibbonButtonName2.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButtonName2.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxRibbonButtonName2.Visible = false;
            // 
            // smallImagesPNG
            // 
            this.smallImagesPNG.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("smallImagesPNG.ImageStream")));
            this.smallImagesPNG.TransparentColor = System.Drawing.Color.Transparent;
            this.smallImagesPNG.Images.SetKeyName(0, "share.png");
            this.smallImagesPNG.Images.SetKeyName(1, "settings.png");
            this.smallImagesPNG.Images.SetKeyName(2, "help.png");
            this.smallImagesPNG.Images.SetKeyName(3, "info.png");
            this.smallImagesPNG.Images.SetKeyName(4, "reset.png");
            this.smallImagesPNG.Images.SetKeyName(5, "share.png");
            this.smallImagesPNG.Images.SetKeyName(6, "join.png");
            this.smallImagesPNG.Images.SetKeyName(7, "logout.png");
            this.smallImagesPNG.Images.SetKeyName(8, "user.png");
            // 
            // adxRibbonButtonExt2
            // 
            this.adxRibbonButtonExt2.Caption = "Extension";
            this.adxRibbonButtonExt2.Id = "adxRibbonButton_5c8587a7935a4a988ae0e2b5dbdb8c4a";
            this.adxRibbonButtonExt2.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButtonExt2.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxRibbonButtonExt2.Visible = false;
            // 
            // adxRibbonButtonLogin2
            // 
            this.adxRibbonButtonLogin2.Caption = "Login";
            this.adxRibbonButtonLogin2.Id = "adxRibbonButton_b18a026959464b4abea1aef85c73dc4d";
            this.adxRibbonButtonLogin2.Image = 6;
            this.adxRibbonButtonLogin2.ImageList = this.smallImagesPNG;
            this.adxRibbonButtonLogin2.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButtonLogin2.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxRibbonButtonLogin2.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonButtonLogin2_OnClick);
            // 
            // adxRibbonButtonSettings2
            // 
            this.adxRibbonButtonSettings2.Id = "adxRibbonButton_23665b70d0f247a48696ef2ec953aac7";
            this.adxRibbonButtonSettings2.Image = 1;
            this.adxRibbonButtonSettings2.ImageList = this.smallImagesPNG;
            this.adxRibbonButtonSettings2.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButtonSettings2.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxRibbonButtonSettings2.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.settings_Click);
            // 
            // adxRibbonButtonHelp2
            // 
            this.adxRibbonButtonHelp2.Id = "adxRibbonButton_2a719bc85e624bb084e1f54f422daaff";
            this.adxRibbonButtonHelp2.Image = 2;
            this.adxRibbonButtonHelp2.ImageList = this.smallImagesPNG;
            this.adxRibbonButtonHelp2.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButtonHelp2.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxRibbonButtonHelp2.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.help_Click);
            // 
            // adxRibbonButtonSendFeedback2
            // 
            this.adxRibbonButtonSendFeedback2.Id = "adxRibbonButton_09b3984ab7344ac78516cf482324351b";
            this.adxRibbonButtonSendFeedback2.Image = 5;
            this.adxRibbonButtonSendFeedback2.ImageList = this.smallImagesPNG;
            this.adxRibbonButtonSendFeedback2.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButtonSendFeedback2.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxRibbonButtonSendFeedback2.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.sendFeedback_Click);
            // 
            // adxRibbonButtonCheckForUpdates2
            // 
            this.adxRibbonButtonCheckForUpdates2.Id = "adxRibbonButton_9956d7bcb3754875b35a4190b6d297b3";
            this.adxRibbonButtonCheckForUpdates2.Image = 4;
            this.adxRibbonButtonCheckForUpdates2.ImageList = this.smallImagesPNG;
            this.adxRibbonButtonCheckForUpdates2.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButtonCheckForUpdates2.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxRibbonButtonCheckForUpdates2.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.checkForUpdates_Click);
            // 
            // adxRibbonButtonAbout2
            // 
            this.adxRibbonButtonAbout2.Id = "adxRibbonButton_861414ac33ee414c9cb375c341ab8f8e";
            this.adxRibbonButtonAbout2.Image = 3;
            this.adxRibbonButtonAbout2.ImageList = this.smallImagesPNG;
            this.adxRibbonButtonAbout2.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButtonAbout2.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxRibbonButtonAbout2.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.about_Click);
            // 
            // adxExplorerRibbonTabCalendar
            // 
            this.adxExplorerRibbonTabCalendar.Controls.Add(this.adxRibbonGroup2);
            this.adxExplorerRibbonTabCalendar.Id = "adxRibbonTab_9f1733c9bb7c482aaf7c7e58b32281fe";
            this.adxExplorerRibbonTabCalendar.IdMso = "TabCalendar";
            this.adxExplorerRibbonTabCalendar.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            // 
            // adxRibbonGroup2
            // 
            this.adxRibbonGroup2.Controls.Add(this.adxRibbonMenu2);
            this.adxRibbonGroup2.Id = "adxRibbonGroup_572a8fc37c984359b7e1c7f2cbfa2224";
            this.adxRibbonGroup2.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonGroup2.InsertAfterIdMso = "GroupCalendarNew";
            this.adxRibbonGroup2.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            // 
            // adxRibbonMenu2
            // 
            this.adxRibbonMenu2.Controls.Add(this.adxRibbonButtonName1);
            this.adxRibbonMenu2.Controls.Add(this.adxRibbonButtonExt1);
            this.adxRibbonMenu2.Controls.Add(this.adxRibbonButtonLogin);
            this.adxRibbonMenu2.Controls.Add(this.adxRibbonButtonSettings1);
            this.adxRibbonMenu2.Controls.Add(this.adxRibbonButtonHelp1);
            this.adxRibbonMenu2.Controls.Add(this.adxRibbonButtonSendFeedback1);
            this.adxRibbonMenu2.Controls.Add(this.adxRibbonButtonCheckForUpdates1);
            this.adxRibbonMenu2.Controls.Add(this.adxRibbonButtonAbout1);
            this.adxRibbonMenu2.Id = "adxRibbonMenu_c6e749779f6e41c7b04fb037e317b741";
            this.adxRibbonMenu2.Image = 8;
            this.adxRibbonMenu2.ImageList = this.largeImages;
            this.adxRibbonMenu2.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonMenu2.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxRibbonMenu2.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            // 
            // adxRibbonButtonName1
            // 
            this.adxRibbonButtonName1.Caption = "Name";
            this.adxRibbonButtonName1.Id = "adxRibbonButton_b2a11ba14db34a59b49f15f34f53c32f";
            this.adxRibbonButtonName1.Image = 8;
            this.adxRibbonButtonName1.ImageList = this.smallImagesPNG;
            this.adxRibbonButtonName1.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButtonName1.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxRibbonButtonName1.Visible = false;
            // 
            // adxRibbonButtonExt1
            // 
            this.adxRibbonButtonExt1.Caption = "Extension";
            this.adxRibbonButtonExt1.Id = "adxRibbonButton_aacdf5ed06814aa58fbeb1c129643398";
            this.adxRibbonButtonExt1.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButtonExt1.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxRibbonButtonExt1.Visible = false;
            // 
            // adxRibbonButtonLogin
            // 
            this.adxRibbonButtonLogin.Caption = "Login";
            this.adxRibbonButtonLogin.Id = "adxRibbonButton_64c5c516c68b446f976cafc9c3a90f5c";
            this.adxRibbonButtonLogin.Image = 6;
            this.adxRibbonButtonLogin.ImageList = this.smallImagesPNG;
            this.adxRibbonButtonLogin.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButtonLogin.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxRibbonButtonLogin.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonButtonLogin_OnClick);
            // 
            // adxRibbonButtonSettings1
            // 
            this.adxRibbonButtonSettings1.Id = "adxRibbonButton_46493911cd184dc3af66875decf87a49";
            this.adxRibbonButtonSettings1.Image = 1;
            this.adxRibbonButtonSettings1.ImageList = this.smallImagesPNG;
            this.adxRibbonButtonSettings1.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButtonSettings1.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxRibbonButtonSettings1.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.settings_Click);
            // 
            // adxRibbonButtonHelp1
            // 
            this.adxRibbonButtonHelp1.Id = "adxRibbonButton_953ce989cc5e4c0fb3712b073efd91e7";
            this.adxRibbonButtonHelp1.Image = 2;
            this.adxRibbonButtonHelp1.ImageList = this.smallImagesPNG;
            this.adxRibbonButtonHelp1.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButtonHelp1.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxRibbonButtonHelp1.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.help_Click);
            // 
            // adxRibbonButtonSendFeedback1
            // 
            this.adxRibbonButtonSendFeedback1.Id = "adxRibbonButton_39e5161343ce44d7be6c1dfdfd780cc8";
            this.adxRibbonButtonSendFeedback1.Image = 5;
            this.adxRibbonButtonSendFeedback1.ImageList = this.smallImagesPNG;
            this.adxRibbonButtonSendFeedback1.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButtonSendFeedback1.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxRibbonButtonSendFeedback1.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.sendFeedback_Click);
            // 
            // adxRibbonButtonCheckForUpdates1
            // 
            this.adxRibbonButtonCheckForUpdates1.Id = "adxRibbonButton_436aa80e681b473bad19a633ed77092d";
            this.adxRibbonButtonCheckForUpdates1.Image = 4;
            this.adxRibbonButtonCheckForUpdates1.ImageList = this.smallImagesPNG;
            this.adxRibbonButtonCheckForUpdates1.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButtonCheckForUpdates1.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxRibbonButtonCheckForUpdates1.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.checkForUpdates_Click);
            // 
            // adxRibbonButtonAbout1
            // 
            this.adxRibbonButtonAbout1.Id = "adxRibbonButton_783e357b13434c81b958ed7b183272ff";
            this.adxRibbonButtonAbout1.Image = 3;
            this.adxRibbonButtonAbout1.ImageList = this.smallImagesPNG;
            this.adxRibbonButtonAbout1.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButtonAbout1.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxRibbonButtonAbout1.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.about_Click);
            // 
            // adxExplorerRibbonTabCalendarTableView
            // 
            this.adxExplorerRibbonTabCalendarTableView.Controls.Add(this.adxRibbonGroup3);
            this.adxExplorerRibbonTabCalendarTableView.Id = "adxRibbonTab_9f1733c9bb7c482aaf7c7e58b32281ff";
            this.adxExplorerRibbonTabCalendarTableView.IdMso = "TabCalendarTableView";
            this.adxExplorerRibbonTabCalendarTableView.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            // 
            // adxRibbonGroup3
            // 
            this.adxRibbonGroup3.Controls.Add(this.adxRibbonMenu3);
            this.adxRibbonGroup3.Id = "adxRibbonGroup_572a8fc37c984359b7e1c7f2cbfa2225";
            this.adxRibbonGroup3.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonGroup3.InsertAfterIdMso = "GroupCalendarNew";
            this.adxRibbonGroup3.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            // 
            // adxRibbonMenu3
            // 
            this.adxRibbonMenu3.Controls.Add(this.adxRibbonButtonName3);
            this.adxRibbonMenu3.Controls.Add(this.adxRibbonButtonExt3);
            this.adxRibbonMenu3.Controls.Add(this.adxRibbonButtonLogin3);
            this.adxRibbonMenu3.Controls.Add(this.adxRibbonButtonSettings3);
            this.adxRibbonMenu3.Controls.Add(this.adxRibbonButtonHelp3);
            this.adxRibbonMenu3.Controls.Add(this.adxRibbonButtonSendFeedback3);
            this.adxRibbonMenu3.Controls.Add(this.adxRibbonButtonCheckForUpdates3);
            this.adxRibbonMenu3.Controls.Add(this.adxRibbonButtonAbout3);
            this.adxRibbonMenu3.Id = "adxRibbonMenu_c6e749779f6e41c7b04fb037e317b742";
            this.adxRibbonMenu3.Image = 8;
            this.adxRibbonMenu3.ImageList = this.largeImages;
            this.adxRibbonMenu3.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonMenu3.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxRibbonMenu3.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            // 
            // adxRibbonButtonName3
            // 
            this.adxRibbonButtonName3.Caption = "Name";
            this.adxRibbonButtonName3.Id = "adxRibbonButton_a1d760a72f8b4a75862d268ca91221fa";
            this.adxRibbonButtonName3.Image = 8;
            this.adxRibbonButtonName3.ImageList = this.smallImagesPNG;
            this.adxRibbonButtonName3.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButtonName3.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxRibbonButtonName3.Visible = false;
            // 
            // adxRibbonButtonExt3
            // 
            this.adxRibbonButtonExt3.Caption = "Extension";
            this.adxRibbonButtonExt3.Id = "adxRibbonButton_224cc310420d43ee8bfdcbafbaac9a8d";
            this.adxRibbonButtonExt3.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButtonExt3.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxRibbonButtonExt3.Visible = false;
            // 
            // adxRibbonButtonLogin3
            // 
            this.adxRibbonButtonLogin3.Caption = "Login";
            this.adxRibbonButtonLogin3.Id = "adxRibbonButton_9724b3ae347747a88ee7c440ef4d4a54";
            this.adxRibbonButtonLogin3.Image = 6;
            this.adxRibbonButtonLogin3.ImageList = this.smallImagesPNG;
            this.adxRibbonButtonLogin3.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButtonLogin3.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxRibbonButtonLogin3.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonButtonLogin3_OnClick);
            // 
            // adxRibbonButtonSettings3
            // 
            this.adxRibbonButtonSettings3.Id = "adxRibbonButton_46493911cd184dc3af66875decf87a50";
            this.adxRibbonButtonSettings3.Image = 1;
            this.adxRibbonButtonSettings3.ImageList = this.smallImagesPNG;
            this.adxRibbonButtonSettings3.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButtonSettings3.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxRibbonButtonSettings3.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.settings_Click);
            // 
            // adxRibbonButtonHelp3
            // 
            this.adxRibbonButtonHelp3.Id = "adxRibbonButton_953ce989cc5e4c0fb3712b073efd91e8";
            this.adxRibbonButtonHelp3.Image = 2;
            this.adxRibbonButtonHelp3.ImageList = this.smallImagesPNG;
            this.adxRibbonButtonHelp3.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButtonHelp3.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxRibbonButtonHelp3.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.help_Click);
            // 
            // adxRibbonButtonSendFeedback3
            // 
            this.adxRibbonButtonSendFeedback3.Id = "adxRibbonButton_39e5161343ce44d7be6c1dfdfd780cc9";
            this.adxRibbonButtonSendFeedback3.Image = 5;
            this.adxRibbonButtonSendFeedback3.ImageList = this.smallImagesPNG;
            this.adxRibbonButtonSendFeedback3.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButtonSendFeedback3.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxRibbonButtonSendFeedback3.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.sendFeedback_Click);
            // 
            // adxRibbonButtonCheckForUpdates3
            // 
            this.adxRibbonButtonCheckForUpdates3.Id = "adxRibbonButton_436aa80e681b473bad19a633ed77092e";
            this.adxRibbonButtonCheckForUpdates3.Image = 4;
            this.adxRibbonButtonCheckForUpdates3.ImageList = this.smallImagesPNG;
            this.adxRibbonButtonCheckForUpdates3.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButtonCheckForUpdates3.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxRibbonButtonCheckForUpdates3.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.checkForUpdates_Click);
            // 
            // adxRibbonButtonAbout3
            // 
            this.adxRibbonButtonAbout3.Id = "adxRibbonButton_783e357b13434c81b958ed7b18327300";
            this.adxRibbonButtonAbout3.Image = 3;
            this.adxRibbonButtonAbout3.ImageList = this.smallImagesPNG;
            this.adxRibbonButtonAbout3.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButtonAbout3.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxRibbonButtonAbout3.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.about_Click);
            // 
            // adxRibbonButton1
            // 
            this.adxRibbonButton1.Caption = "adxRibbonButton1";
            this.adxRibbonButton1.Id = "adxRibbonButton_9eb0de4012664be7811a8ce674f74a8a";
            this.adxRibbonButton1.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButton1.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookAppointment;
            // 
            // adxRibbonButton2
            // 
            this.adxRibbonButton2.Caption = "Name & Ext";
            this.adxRibbonButton2.Id = "adxRibbonButton_a1d760a72f8b4a75862d268ca91221fa";
            this.adxRibbonButton2.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButton2.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            // 
            // AddinModule
            // 
            this.AddinName = "zaltatro Work for Outlook";
            this.Description = "zaltatro Work integration for Microsoft Outlook";
            this.RegisterForAllUsers = true;
            this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaOutlook;
            this.AddinInitialize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinInitialize);
            this.AddinStartupComplete += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinStartupComplete);
            this.AddinBeginShutdown += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinBeginShutdown);

        }

        #endregion Component Designer generated code
    }
}
