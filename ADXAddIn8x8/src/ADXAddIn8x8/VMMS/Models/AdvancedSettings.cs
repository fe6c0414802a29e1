// ReSharper disable InconsistentNaming

namespace ADXAddIn8x8.VMMS.Models
{
    /// <summary>
    /// Holds the meeting's behaviour switches, from chat and muting to entry and recording
    /// announcements. MeetingSettings nests it as advancedSettings, and any flag that is never set
    /// stays false.
    /// </summary>
    public class AdvancedSettings
    {
        public bool groupChatEnabled { get; set; }
        public bool hostRequiredToStartMeeting { get; set; }
        public bool participantsCanInviteOthers { get; set; }
        public bool participantsCanSeeEachOther { get; set; }
        public bool playEntryExitAudioNotifications { get; set; }
        public bool recordingAnnounceOnJoin { get; set; }
        public bool recordingAnnounceStartStop { get; set; }
        public bool showEntryExitDisplayNotifications { get; set; }
        public bool startWithParticipantsMuted { get; set; }
    }
}
