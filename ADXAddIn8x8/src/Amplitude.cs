/*
 * Sends usage analytics through the AmplitudeSharp library. Initialize must run before Dispose,
 * since Dispose uses the service stored here, while Identify and TrackEvent go through
 * AmplitudeService.Instance. Identify builds user properties from the add-in's current client and
 * host, and a device id from Tools. It reports the install event when that lookup flags a new
 * install.
 */
using ADXAddIn8x8;
using AmplitudeSharp;
using Common;
using System;

public static class Amplitude
{
    private static AmplitudeService analytics;

    public static void Initialize()
    {
        analytics = AmplitudeService.Initialize("YOUR_AMPLITUDE_API_KEY");
    }

    public static void Identify()
    {

        UserProperties uProperties = new UserProperties();
        string hostVersionStr = String.Format("{0} {1}", AddinModule.CurrentInstance.HostName, AddinModule.CurrentInstance.HostVersion);

        // The null-conditional makes a missing Client yield false instead of throwing.
        uProperties.ExtraProperties.Add("authenticated", (AddinModule.Client?.UserInfo != null));
        uProperties.ExtraProperties.Add("source", "OutlookComPlugin");
        uProperties.ExtraProperties.Add("authProvider", "bravatia");
        uProperties.ExtraProperties.Add("officeVersion", hostVersionStr);

        // Id, email, pbx and customer fields are added only for a signed-in user.
        if (AddinModule.Client?.UserInfo != null)
        {
            uProperties.UserId = AddinModule.Client.UserInfo.UserId;
            uProperties.ExtraProperties.Add("email", AddinModule.Client.UserInfo.Email);
            uProperties.ExtraProperties.Add("pbx", AddinModule.Client.UserInfo.PbxName);
            uProperties.ExtraProperties.Add("customerId", AddinModule.Client.UserInfo.CustomerId);
        }

        DeviceProperties deviceProperties = new DeviceProperties();
        // GetGAClientID also sets installed through its out parameter, and it is checked only
        // after Identify has been sent.
        deviceProperties.DeviceId = Tools.GetGAClientID(out bool installed);
        AmplitudeService.Instance.Identify(uProperties, deviceProperties);
        if (installed)
        {
            TrackEvent(EVENTS.INSTALLED);
        }

    }

    public static void TrackEvent(string eventName, object props = null, string state = "")
    {
        // For example, state "FAIL" with event "Login" gives "[FAIL] Login", while a null or empty
        // state sends the bare name.
        string key = string.IsNullOrEmpty(state) ? eventName : String.Format("[{0}] {1}", state, eventName);
        AmplitudeService.Instance.Track(key, props);
    }


    public static void Dispose()
    {
        analytics.Dispose();
    }

    /// <summary>
    /// These values are passed as TrackEvent's state argument.
    /// </summary>
    public static class EVENT_STATE
    {
        public static string INIT = "INIT";
        public static string FAIL = "FAIL";
    }
    public static class EVENTS
    {
        public static string ADD_MEETING_TO_CALENDAR = "AddMeetingToCalendar";
        public static string INSTALLED = "ApplicationInstalled";
        public static string JOIN_MEETING = "JoinMeeting";
        public static string OPEN_HELP = "OpenHelpLink";
        public static string OPEN_FEEDBACK = "OpenFeedback";
        public static string CHECK_FOR_UPDATES = "OpenCheckUpdates";
        public static string SIGN_IN = "Login";
        public static string SIGN_OUT = "Logout";

    }
}
