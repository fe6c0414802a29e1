// ReSharper disable InconsistentNaming

namespace ADXAddIn8x8.VMMS.Models
{
    /// <summary>
    /// Holds content-sharing and call-out flags plus the nested advancedSettings.
    /// </summary>
    public class MeetingSettings
    {
        public AdvancedSettings advancedSettings { get; set; }
        public bool contentSharingEnabled { get; set; }
        public bool userCallOutAllowed { get; set; }
    }
}
