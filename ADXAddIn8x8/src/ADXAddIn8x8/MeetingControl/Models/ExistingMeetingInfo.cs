/*
 * Holds the join links, access codes, video gateway details and subject of a meeting that has
 * already been created, plus a formatter for the participant code.
 */
namespace ADXAddIn8x8.MeetingControl.Models
{
    public class ExistingMeetingInfo
    {
        public ExistingMeetingInfo()
        {
        }

        public string JoinUrl { get; set; }

        public string ArbitratorCode { get; set; }

        public string HostCode { get; set; }

        public string ParticipantCode { get; set; }

        public string HostJoinUrl { get; set; }

        public string VideoGatewayIp { get; set; }

        public string VideoGatewayDns { get; set; }

        public string SupportedSystemsUrl { get; set; }

        public string Subject { get; set; }

        public bool IsLegacy { get; set; }

        public string MeetingId { get; set; }

        public string GetParticipantCodeFormatted()
        {
            // Splits the code 3-3-rest, so "123456789" becomes "123 456 789"; a null code, or one
            // shorter than six characters, throws.
            return $"{ParticipantCode.Substring(0, 3)} {ParticipantCode.Substring(3, 3)} {ParticipantCode.Substring(6, ParticipantCode.Length - 6)}";
        }
    }
}
