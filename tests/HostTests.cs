/*
 * Drives the add-in end to end through the Host from ServicesFixture: it clicks ribbon and menu
 * buttons and dialog controls, then checks forms, registry values, the log file and
 * AmplitudeService.Recorded. All tests share one Host, one client in AddinModule.Client and one
 * services process through the "Services" collection, so state left by one test is what the next
 * one sees. ByNameOrderer runs them in name order, hence the JobNN prefixes: start-up is checked
 * first and Job99 closes the explorer. Tests that change the user, tokens or service root restore
 * them in finally blocks, so later jobs still start signed in against the fixture's URL.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using ADXAddIn8x8;
using ADXAddIn8x8.SSO;
using ADXAddIn8x8.VMMS.API;
using ADXAddIn8x8.VMMS.Enums;
using AmplitudeSharp;
using Common;
using Common.Encryption;
using Common.Enums;
using Common.Models;
using Common.RegistryOperations;
using Microsoft.Win32;
using OutlookHost;
using SsoLogin.Models;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The jobs, run from the stand-in Outlook. Ordered by name: shutdown comes last.
    /// </summary>
    [Collection("Services")]
    [TestCaseOrderer("Tests.ByNameOrderer", "Tests")]
    public class HostTests
    {
        /// <summary>
        /// Prefix that every generated meeting link must start with; the appointment tests check
        /// Location against it.
        /// </summary>
        private const string MeetingDomain = "https://meet.vendor.example/";
        private readonly ServicesFixture _services;
        private readonly Host _host;

        public HostTests(ServicesFixture services)
        {
            _services = services;
            _host = services.Host;
        }

        /// <summary>
        /// Reads one value under UtilityClass.FenvevioRegistryPath in HKEY_CURRENT_USER, opening
        /// the key read-only and disposing it after the read. OpenSubKey returns null for a missing
        /// subkey, so this throws unless the add-in has already created it.
        /// </summary>
        private static object RegistryValue(string name)
        {
            using (var key = Registry.CurrentUser.OpenSubKey(UtilityClass.FenvevioRegistryPath))
            {
                return key.GetValue(name);
            }
        }

        [Fact]
        public void Job01_StartUp_LocalisesReadsSettingsIdentifiesAndSignsIn()
        {
            // Checks the state that start-up alone left behind: the first Explorer ribbon group
            // caption, the update menu button, log level 1, an authenticated identify event, a
            // signed-in client and an open WelcomeForm.
            Assert.Equal("zaltatro", _host.Module.GetRibbonTabs(AddinExpress.MSO.ADXRibbons.msrOutlookExplorer).First().Controls.OfType<AddinExpress.MSO.ADXRibbonGroup>().First().Caption);
            Assert.Contains(_host.MenuButtons("TabMail"), b => b.Caption == "Check for Updates");
            Assert.Equal(1, Logger.LoggerLevel);
            Assert.Contains(AmplitudeService.Recorded, line => line.Contains("\"call\":\"identify\"") && line.Contains("\"authenticated\":true"));
            Assert.True(AddinModule.Client.AuthData.isLoggedIn);
            Assert.Contains(Application.OpenForms.Cast<Form>(), f => f.GetType().Name == "WelcomeForm");
            // The completion line is read from the log file through TestUtil.WaitForFile instead
            // of from any in-memory state.
            Assert.Contains("Addin initialize  complete.", TestUtil.WaitForFile(Logger.LogFilePathAndName, "startup complete"));
        }

        [Fact]
        public void Job02_SignIn_FromRibbon_ShowsNameAndStoresTheRefreshToken()
        {
            // Forcing the logged-out ribbon first makes Log In a real sign-in, and every tab must
            // offer it before the click.
            _host.Module.SwitchToLoggedOut();
            Assert.All(new[] { "TabMail", "TabCalendar", "TabCalendarTableView" }, tab => Assert.Contains(_host.MenuButtons(tab), b => b.Caption == "Log In"));

            // The click happens on the calendar tab only, yet the menus of all three tabs must
            // change, as checked below.
            _host.ClickMenu("TabCalendar", "Log In");

            Assert.True(AddinModule.Client.AuthData.isLoggedIn);
            Assert.All(new[] { "TabMail", "TabCalendar", "TabCalendarTableView" }, tab =>
            {
                Assert.Contains(_host.MenuButtons(tab), b => b.Caption == "Maria Jensen" && b.Visible);
                Assert.Contains(_host.MenuButtons(tab), b => b.Caption == "Ext.1001" && b.Visible);
                Assert.Contains(_host.MenuButtons(tab), b => b.Caption == "Log Out");
            });
            // The refresh token is kept encrypted in the registry. Decrypting it must give back
            // the token the client holds.
            Assert.Equal(AddinModule.Client.AuthData["refresh_token"], Encryption.DecryptAES(RegistryUtils.GetRefreshToken()));
        }

        [Fact]
        public void Job03_SignOut_StopsAtMonosMissingActiveXAndStaysSignedIn()
        {
            _host.ClickMenu("TabMail", "Log Out");

            // Log Out does not finish here: the client stays signed in and a failed Logout event
            // is recorded, so later jobs still run signed in.
            Assert.True(AddinModule.Client.AuthData.isLoggedIn);
            Assert.Contains(AmplitudeService.Recorded, line => line.Contains("[FAIL] Logout"));
        }

        [Fact]
        public void Job04_AppointmentButton_AddsMeetingInPlainAndHtmlBodiesThenOffersJoin()
        {
            // A temporary invite that an earlier failed insert left behind is not inserted again.
            File.WriteAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "jitsiInvite.html"), "<p>Stale invite</p>");
            // Runs the same flow once with a plain-text body and once with HTML, each time on a
            // fresh appointment that already has a location and a body.
            foreach (bool plainText in new[] { true, false })
            {
                var appointment = new Appointment(null) { Location = "Room 4", Body = "Agenda" };
                InspectorForm inspector = _host.Open(appointment, plainText);
                Assert.Equal("Add Meeting", inspector.RibbonButtons.First().Text);

                Host.Click(inspector);

                // The link is put before the old location and joined by a comma: "Room 4" becomes
                // "<link>, Room 4", so the text before the first comma is the link.
                Assert.StartsWith(MeetingDomain, appointment.Location);
                Assert.EndsWith(", Room 4", appointment.Location);
                string url = appointment.Location.Split(',')[0];
                // The invitation is added after the existing body, which must still come first.
                Assert.StartsWith("Agenda", appointment.Body);
                Assert.Contains("Maria Jensen is inviting you to a meeting.", appointment.Body);
                Assert.Contains(url, appointment.Body);
                Assert.DoesNotContain("Stale invite", appointment.Body);
                Assert.Equal("Join Meeting", inspector.RibbonButtons.First().Text);
                inspector.Close();

                // Reopening the closed appointment still shows Join Meeting, so the caption comes
                // from the item's content and not from the inspector that added it.
                Assert.Equal("Join Meeting", _host.Open(appointment).RibbonButtons.First().Text);
            }
        }

        [Fact]
        public void Job04_AppointmentButton_RefreshesAnExpiredTokenAndRetries()
        {
            // The refresh token is kept to show that the retry renews only the access token, which
            // is replaced here by a value that is no valid token.
            string refreshToken = AddinModule.Client.AuthData["refresh_token"];
            AddinModule.Client.AuthData["access_token"] = "expired";
            var appointment = new Appointment(null);

            Host.Click(_host.Open(appointment, true));

            Assert.StartsWith(MeetingDomain, appointment.Location);
            Assert.NotEqual("expired", AddinModule.Client.AuthData["access_token"]);
            Assert.Equal(refreshToken, AddinModule.Client.AuthData["refresh_token"]);
        }

        [Fact]
        public void Job04_AppointmentButton_SignsInWhenSignedOutAndShowsASuspendedUsersMessage()
        {
            // Signs out and drops the stored refresh token so the inspector offers Login. It then
            // points the services at another user id, so the sign-in lands on a different account.
            _host.Module.SwitchToLoggedOut();
            Host.ForgetRefreshToken();
            _services.SetData("signedInUserId", "u2b8d40e5");
            try
            {
                var appointment = new Appointment(null);
                InspectorForm inspector = _host.Open(appointment, true);
                Assert.Equal("Login", inspector.RibbonButtons.First().Text);

                Host.Click(inspector);
                Assert.Equal("Tom Berg", AddinModule.Client.UserInfo.FullName);
                Assert.Equal("Add Meeting", inspector.RibbonButtons.First().Text);

                // Host.MessageOf captures the message box raised by the second click. For the
                // suspended account no link is written to the location.
                string message = Host.MessageOf(() => Host.Click(inspector));
                Assert.Equal("Your subscription is suspended. Please contact your administrator.", message);
                Assert.True(string.IsNullOrEmpty(appointment.Location));
            }
            finally
            {
                // Restores the first user id and signs in again from scratch, so every later job
                // runs as the original user. PerformLogin is called directly because no inspector
                // is involved.
                _services.SetData("signedInUserId", "u7f3a91c2");
                _host.Module.SwitchToLoggedOut();
                Host.ForgetRefreshToken();
                SsoManager.PerformLogin();
            }
            Assert.Equal("Maria Jensen", AddinModule.Client.UserInfo.FullName);
        }

        [Fact]
        public void Job05_NewInspector_CaptionFollowsSignInAndBody()
        {
            // The caption depends on the body alone: a body holding the meeting domain without its
            // scheme reads Join Meeting, any other body Add Meeting.
            Assert.Equal("Join Meeting", _host.Open(new Appointment(null) { Body = "Call: meet.vendor.example/abc" }).RibbonButtons.First().Text);
            Assert.Equal("Add Meeting", _host.Open(new Appointment(null) { Body = "No link" }).RibbonButtons.First().Text);
        }

        [Fact]
        public void Job06_AppointmentGroup_HiddenForInviteesAndOccurrences()
        {
            // OlResponseStatus: 1 organized, 3 accepted; OlRecurrenceState: 1 master, 2 occurrence.
            Assert.False(_host.Open(new Appointment(null) { ResponseStatus = 3 }).RibbonButtons.First().Visible);
            // Only an organizer's item that is not a single occurrence shows the group: an invitee
            // (3) and an organizer's occurrence (2) hide it, an organizer's master (1) shows it.
            Assert.False(_host.Open(new Appointment(null) { ResponseStatus = 1, RecurrenceState = 2 }).RibbonButtons.First().Visible);
            Assert.True(_host.Open(new Appointment(null) { ResponseStatus = 1, RecurrenceState = 1 }).RibbonButtons.First().Visible);
        }

        [Fact]
        public void Job07_Settings_OkSavesTheLogLevelAndCancelKeepsIt()
        {
            // WithDialog runs the handler on the dialog that the menu click opens. With Cancel the
            // level must stay 1 even though index 0 was picked.
            Host.WithDialog("Configure5Dialogs", form =>
            {
                ((ComboBox)form.Controls.Find("comboBoxLogLevel", true)[0]).SelectedIndex = 0;
                Host.ClickButton(form, "buttonCancel");
            }, () => _host.ClickMenu("TabMail", "Settings"));
            Assert.Equal(1, Logger.LoggerLevel);

            Host.WithDialog("Configure5Dialogs", form =>
            {
                ((ComboBox)form.Controls.Find("comboBoxLogLevel", true)[0]).SelectedIndex = 2;
                // Index 2 with OK must set Logger.LEVEL_HIGH both in memory and in the LogLevel
                // registry value.
                Host.ClickButton(form, "buttonOK");
            }, () => _host.ClickMenu("TabMail", "Settings"));
            Assert.Equal(Logger.LEVEL_HIGH, Logger.LoggerLevel);
            Assert.Equal(Logger.LEVEL_HIGH, RegistryValue("LogLevel"));
        }

        [Fact]
        public void Job09_Feedback_IsReceivedByTheServicesWithTheZippedLog()
        {
            // The services store each received feedback in a feedback folder beside the copied
            // data file, as a JSON file of fields and a zip.
            string folder = Path.Combine(Path.GetDirectoryName(_services.DataFile), "feedback");
            string message = null;
            Host.WithDialog("FeedbackDialog", form =>
            {
                form.Controls.Find("textBoxDescription", true)[0].Text = "Ribbon test feedback";
                message = Host.MessageOf(() => Host.ClickButton(form, "buttonSubmit"));
            }, () => _host.ClickMenu("TabCalendar", "Send Feedback"));

            Assert.Equal("Thank you! Your feedback has been submitted.", message);
            // Single fails if more than one JSON file exists, so this must be the first feedback
            // sent in the run.
            string fields = File.ReadAllText(Directory.GetFiles(folder, "*.json").Single());
            Assert.Contains("Ribbon test feedback", fields);
            Assert.Contains("customerpbx.1001", fields);
            Assert.Single(Directory.GetFiles(folder, "*.zip"));

            // Logged out, with a log file of its own: that file is the one zipped and sent.
            string[] received = Directory.GetFiles(folder, "*.zip");
            // The log is written into Logger.AppDataPath, where FeedbackMetadata looks for the
            // file named in its last argument.
            File.WriteAllText(Path.Combine(Logger.AppDataPath, "feedback-test.log"), "own log");
            // FeedbackMetadata is built directly here, with null in its first and fourth
            // arguments, and SendFeedback must report success.
            Assert.True(new FeedbackMetadata(null, "Outlook", NetworkType.Production, null, "feedback-test.log").SendFeedback(FeedbackType.bug, "Logged out", ""));
            // The new zip is the one missing from the list taken before this send. It must hold
            // exactly the named log file.
            using (var zip = Ionic.Zip.ZipFile.Read(Directory.GetFiles(folder, "*.zip").Except(received).Single()))
            {
                Assert.Equal(new[] { "feedback-test.log" }, zip.EntryFileNames);
            }
        }

        [Fact]
        public void Job11_AboutBox_ShowsTheVersion()
        {
            string version = null;
            Host.WithDialog("AboutBox", form =>
            {
                version = form.Controls.Find("labelVersion", true)[0].Text;
                Host.ClickButton(form, "buttonOK");
            }, () => _host.ClickMenu("TabCalendarTableView", "About"));
            // The label need only contain UtilityClass.GetPluginVersion(), so any text around the
            // version is allowed.
            Assert.Contains(UtilityClass.GetPluginVersion(), version);
        }

        [Fact]
        public void Job13_MeetingControls_WriteTheWordBody()
        {
            // Invokes GetMeetingDescriptionForWordBody by reflection on a WordDocument wrapped by
            // OfficeProxy as a Word Document, then splits the written text on CRLF so whole lines
            // can be matched.
            string[] WordBody(ADXAddIn8x8.MeetingControl.Models.MeetingControls controls)
            {
                var document = new WordDocument();
                var word = OfficeProxy.Create(document, "Microsoft.Office.Interop.Word.Document");
                typeof(ADXAddIn8x8.MeetingControl.Models.MeetingControls).GetMethod("GetMeetingDescriptionForWordBody")
                    .Invoke(controls, new[] { word, "Ann Lee" });
                return document.Text.Split(new[] { "\r\n" }, StringSplitOptions.None);
            }

            // AddinRulesTests.Controls() supplies meeting controls with phone numbers, a meeting
            // id and room-system details.
            string[] lines = WordBody(AddinRulesTests.Controls());
            Assert.Contains("Ann Lee is inviting you to a meeting.", lines);
            Assert.Contains("Join the meeting", lines);
            Assert.Contains("Meeting ID: 123 456 789 #", lines);
            Assert.Contains("+14155550100,,123456789#", lines);
            Assert.Contains("United States\tToll-Free\t+1 800-555-0100", lines);
            Assert.Contains("Dial 123456789@192.0.2.10", lines);
            Assert.Equal("https://rooms.example/systems", lines.Last());

            // Without dial-in numbers the whole invitation is still written, with no one-tap line.
            var noNumbers = AddinRulesTests.Controls();
            // Emptying the phone list must drop only the one-tap dial line; the room-system link
            // must still be the last line.
            noNumbers.AccountPhones.PhoneNumbers.Clear();
            lines = WordBody(noNumbers);
            Assert.DoesNotContain("+14155550100,,123456789#", lines);
            Assert.Equal("https://rooms.example/systems", lines.Last());
        }

        [Fact]
        public void Job14_ProgressWindow_IsShownAndHidden()
        {
            // progressForm is a non-public static field, read by reflection to see whether a
            // progress window currently exists.
            var field = typeof(OutlookItemsEventsClass).GetField("progressForm", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            OutlookItemsEventsClass.ShowProgress("Saving");
            // The form is shown by its own thread, so Host.Pump keeps running until the field
            // holds a form whose handle has been created.
            Host.Pump(() => field.GetValue(null) is Form form && form.IsHandleCreated);
            var shown = (Form)field.GetValue(null);
            Assert.NotNull(shown);

            // HideProgress must clear the field and dispose the form that was shown.
            OutlookItemsEventsClass.HideProgress();
            Assert.Null(field.GetValue(null));
            Assert.True(shown.IsDisposed);

            // Hidden before its thread has shown it: no window is left open.
            OutlookItemsEventsClass.ShowProgress("Saving");
            OutlookItemsEventsClass.HideProgress();
            // The half-second wait gives the progress thread time to run; the field must still be
            // null afterward, so a form created late is not kept.
            System.Threading.Thread.Sleep(500);
            Assert.Null(field.GetValue(null));
        }

        [Fact]
        public void Job20_VmmsRequest_MapsAStatusWithoutKeyAndNoResponse()
        {
            // The signed-in data is saved here and restored in finally, because each case below
            // swaps AuthData or the service root.
            SsoAuthData signedIn = AddinModule.Client.AuthData;
            try
            {
                // Tokens the services do not know give 401, which is mapped to a message asking
                // the user to sign in again.
                AddinModule.Client.AuthData = SsoLogin.API.ApiUtils.ComposeSsoAuthData("?access_token=bad&refresh_token=bad");
                var unauthorized = VMMSRequest.sendVMMSRequest<JitsiInvite, object>(VMMSOperationTypes.GetJitsiInvite, null, Guid.NewGuid());
                Assert.Equal(HttpStatusCode.Unauthorized, unauthorized.StatusCode);
                Assert.Equal("Authentication with the meeting service failed. Please sign in again.", unauthorized.ErrorMessage);

                AddinModule.Client.AuthData = signedIn;
                Services.ServiceRedirect.Register("http://127.0.0.1:9");
                // A root where nothing answers gives GatewayTimeout and the no-network message
                // instead of an exception.
                var unreachable = VMMSRequest.sendVMMSRequest<JitsiInvite, object>(VMMSOperationTypes.GetJitsiInvite, null, Guid.NewGuid());
                Assert.Equal(HttpStatusCode.GatewayTimeout, unreachable.StatusCode);
                Assert.Equal("No network connection. Please check your connection and try again.", unreachable.ErrorMessage);

                // An error page that is not JSON is mapped by its status.
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                // A one-shot server thread reads request lines up to the blank line that ends the
                // headers, answers 502 with an HTML page, then closes the connection.
                var serve = new System.Threading.Thread(() =>
                {
                    using (var client = listener.AcceptTcpClient())
                    using (var stream = client.GetStream())
                    {
                        var reader = new StreamReader(stream);
                        while (!string.IsNullOrEmpty(reader.ReadLine()))
                        {
                        }
                        string page = "<html><body>Bad Gateway</body></html>";
                        // Content-Length uses page.Length, which equals the byte count because the
                        // page is plain ASCII.
                        byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 502 Bad Gateway\r\nContent-Type: text/html\r\nContent-Length: " + page.Length + "\r\nConnection: close\r\n\r\n" + page);
                        stream.Write(reply, 0, reply.Length);
                    }
                });
                serve.Start();
                Services.ServiceRedirect.Register("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
                var errorPage = VMMSRequest.sendVMMSRequest<JitsiInvite, object>(VMMSOperationTypes.GetJitsiInvite, null, Guid.NewGuid());
                // Join waits until the reply has been written before the listener is stopped.
                serve.Join();
                listener.Stop();
                Assert.Equal(HttpStatusCode.BadGateway, errorPage.StatusCode);
                Assert.Equal("Something went wrong. Please try again later.", errorPage.ErrorMessage);
            }
            finally
            {
                // Puts the service root back to the fixture's URL so later tests reach the running
                // services.
                Services.ServiceRedirect.Register(_services.Url);
                AddinModule.Client.AuthData = signedIn;
            }
        }

        [Fact]
        public void Job99_Shutdown_SavesTheLogLevelAndClosesAnalytics()
        {
            Logger.LoggerLevel = Logger.LEVEL_MED;
            // Closing the explorer is what triggers shutdown. It must store the current level in
            // the registry, and the last analytics record must be a dispose call.
            _host.Explorer.Close();

            Assert.Equal(Logger.LEVEL_MED, RegistryValue("LogLevel"));
            Assert.Contains("\"call\":\"dispose\"", AmplitudeService.Recorded.Last());
        }
    }
}
