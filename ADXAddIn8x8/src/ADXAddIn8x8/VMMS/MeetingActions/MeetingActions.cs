/*
 * Handles the ribbon action that adds a virtual meeting to the appointment open in Outlook.
 * AddVmWithLoginCheck first ensures the user is signed in. AddJitsiVirtualMeeting then fetches an
 * invite through VMMSIntegrator, and AddJitsiMeetingInfo writes its link into the location and its
 * text into the body, as plain text or as HTML through the Word editor. Success switches the
 * ribbon to its join state and any failure switches it back to add. Outlook COM objects are passed
 * to Release in finally blocks.
 */
using ADXAddIn8x8.SSO;
using ADXAddIn8x8.VMMS.API;
using Common;
using Common.Enums;
using Common.Models;
using SsoLogin;
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Interop.Outlook;

using Word = Microsoft.Office.Interop.Word;

using static ADXAddIn8x8.AddinModule;
using Microsoft.VisualBasic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq;
using ADXAddIn8x8.VMMS.Enums;

namespace ADXAddIn8x8.VMMS.MeetingActions
{
    public class MeetingActions
    {
        private static MeetingActions _instance = null;
        /// <summary>
        /// Both static fields copy AddinModule values once, when this type is first initialized, so
        /// those values must be set before MeetingActions is first used.
        /// </summary>
        private static AddinModule _currentInstance = AddinModule.CurrentInstance;
        private static ServerHandler _client = AddinModule.Client;

        public static MeetingActions Instance
        {
            get
            {
                if (_instance != null)
                {
                    return _instance;
                }

                _instance = new MeetingActions();
                return _instance;
            }
        }

        /// <summary>
        /// Refuses while a login is running. Otherwise it logs in if needed and checks isLoggedIn
        /// again, so the meeting is added only when the user ends up signed in.
        /// </summary>
        public void AddVmWithLoginCheck()
        {
            Logger.LogInfo("Entering AddVmWithLoginCheck");
            if (SsoAuth.IsLoginInProgress)
            {
                Logger.LogWarning("Aborting ui action because of login in progress");
                ShowWarningVm(TextResources.AddinModuleTexts.MessageLoginInProgress);
                return;
            }
            if (!Client.AuthData.isLoggedIn)
            {
                Logger.LogInfo("Performing login before ui callback");
                SsoManager.PerformLogin();
            }

            if (Client.AuthData.isLoggedIn)
            {
                AddJitsiVirtualMeeting();
            }
        }

        /// <summary>
        /// Synchronized locks on the instance, so overlapping clicks run one after another. A null
        /// invite, or a current item that is not an appointment, makes AddJitsiMeetingInfo throw,
        /// and the catch here restores the add button.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void AddJitsiVirtualMeeting()
        {
            Inspector insp = null;
            AppointmentItem appointment = null;
            try
            {
                insp = _currentInstance.OutlookApp.ActiveInspector();
                appointment = insp.CurrentItem as AppointmentItem;

                Guid requestId = Guid.NewGuid();
                Amplitude.TrackEvent(Amplitude.EVENTS.ADD_MEETING_TO_CALENDAR, new { RequestID = requestId }, Amplitude.EVENT_STATE.INIT);
                var jitsiInviteInfo = VMMSIntegrator.GetJitsiInvite(requestId);
                AddJitsiMeetingInfo(appointment, jitsiInviteInfo);
                ToggleAddRemoveMeetingVisuals(false);
            }
            catch (Exception ex)
            {
                ToggleAddRemoveMeetingVisuals(true);
                Logger.LogError(ex);
            }
            finally
            {
                Release(appointment);
                Release(insp);
            }
        }


        /// <summary>
        /// The invite URL goes first in Location, comma-joined with any existing text, so "Room 5"
        /// becomes "&lt;url&gt;, Room 5" and a blank location becomes just the URL. Failures are
        /// tracked as FAIL and rethrown so the caller resets the ribbon.
        /// </summary>
        private void AddJitsiMeetingInfo(AppointmentItem appointment, JitsiInvite invite)
        {
            Logger.LogInfo("Entering AddJitsiMeetingInfo");
            Inspector insp = null;
            try
            {
                // Location
                appointment.Location = !String.IsNullOrWhiteSpace(appointment.Location) ? String.Join(", ", new[] { invite.url, appointment.Location }) : String.Join(", ", new[] { invite.url });

                // Body
                insp = appointment.GetInspector;
                // Plain-text bodies get the text invite after a newline, or as the whole body when
                // the body is empty. Every other format gets the HTML invite.
                if (IsPlainText(insp))
                {
                    if (!string.IsNullOrEmpty(appointment.Body))
                    {
                        appointment.Body = appointment.Body + Environment.NewLine + invite.textInvite;
                    }
                    else
                    {
                        appointment.Body = invite.textInvite;
                    }
                }
                else
                {
                    AddHtmlJitsiInvite(insp, invite.htmlInvite);
                }
            }
            catch (Exception ex)
            {
                Amplitude.TrackEvent(Amplitude.EVENTS.ADD_MEETING_TO_CALENDAR, null, Amplitude.EVENT_STATE.FAIL);
                Logger.LogError(ex);
                throw;
            }
            finally
            {
                Release(insp);
            }
        }

        /// <summary>
        /// Wraps the invite in a bare HTML page, writes it as UTF-8 to a fixed file under
        /// ApplicationData, and has Word insert it with its formatting. Errors are only logged, so
        /// the caller carries on as if the insert worked.
        /// </summary>
        private void AddHtmlJitsiInvite(Inspector insp, string htmlInvite)
        {
            string htmlBody = "<html><head></head><body>{0}</body></html>".FormatWith(htmlInvite);
            string jitsiHtmlFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "jitsiInvite.html");
            File.WriteAllText(jitsiHtmlFile, htmlBody, Encoding.UTF8);

            object missing = System.Reflection.Missing.Value;
            Word.Document wordDocument = null;
            Word.Range range = null;
            try
            {
                wordDocument = insp.WordEditor;
                // Word content always ends with a paragraph mark, and End - 1 places the range
                // just before it, at the end of the body.
                object end = wordDocument.Content.End - 1;
                range = wordDocument.Range(ref end, ref missing);

                range.InsertFile(jitsiHtmlFile, ref missing, ref missing, ref missing, false);
                // Reached only after InsertFile succeeds; the next call overwrites the same file.
                File.Delete(jitsiHtmlFile);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }
            finally
            {
                Release(range);
                Release(wordDocument);
            }
        }

        /// <summary>
        /// Any failure counts as not plain text, which sends the caller down the HTML path.
        /// </summary>
        private bool IsPlainText(Inspector insp)
        {
            try
            {
                return insp.CommandBars.GetPressedMso("MessageFormatPlainText");
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// true restores the add-meeting button text and false switches it to join.
        /// </summary>
        private void ToggleAddRemoveMeetingVisuals(bool addMeeting)
        {
            _currentInstance.ToggleMeetingRibbons(addMeeting ? AppointmentVMButtonText.AddVM : AppointmentVMButtonText.JoinVM);
        }

        public static string GetTypeName(object o)
        {
            return Information.TypeName(o);
        }
    }
}
