// ReSharper disable once CheckNamespace

namespace ADXAddIn8x8.VMMS.Models
{
    /// <summary>
    /// Holds gateway address, URL and SIP template strings, nested in MeetingInfo as inRoom.
    /// </summary>
    public class InRoom
    {
        public string gatewayIP { get; set; }
        public string gatewayURL { get; set; }
        public string sipTemplate { get; set; }
        public string supportedSystemsUrl { get; set; }
    }
}
