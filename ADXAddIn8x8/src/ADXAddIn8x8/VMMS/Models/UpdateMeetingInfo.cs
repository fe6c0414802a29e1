/*
 * Holds a meeting's required resource name and its optional settings.
 */
using Newtonsoft.Json;

namespace ADXAddIn8x8.VMMS.Models
{
    public class UpdateMeetingInfo
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public MeetingSettings meetingSettings { get; set; }

        /// <summary>
        /// Json.NET throws if this is null on write or missing on read.
        /// </summary>
        [JsonProperty(Required = Required.Always)]
        public string resourceName { get; set; }
    }
}
