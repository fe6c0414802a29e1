/*
 * Pairs an account's capabilities with its meeting settings in one object.
 */
namespace ADXAddIn8x8.VMMS.Models
{
    public class Capabilities
    {
        public AccountCapabilities capabilities { get; set; }
        public MeetingSettings meetingSettings { get; set; }
    }
}
