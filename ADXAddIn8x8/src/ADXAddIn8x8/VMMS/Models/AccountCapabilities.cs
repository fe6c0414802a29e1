// ReSharper disable InconsistentNaming

namespace ADXAddIn8x8.VMMS.Models
{
    /// <summary>
    /// Holds the account's meeting permissions and numeric limits, nested as capabilities in both
    /// MeetingInfo and Capabilities.
    /// </summary>
    public class AccountCapabilities
    {
        public bool advancedMeetingControlsAllowed { get; set; }
        public bool audioOnly { get; set; }
        public bool callInAllowed { get; set; }
        public bool callOutAllowed { get; set; }
        public int maxVideoParticipants { get; set; }
        public int maximumParticipantsAllowed { get; set; }
        public int maximumSessionDuration { get; set; }
        public bool recordingAllowed { get; set; }
        public bool thirdPartyVideoCallInOptions { get; set; }
    }
}
