/*
 * Defines the JSON shapes for a meeting record and for the create and update requests. MeetingInfo
 * nests capabilities, settings, hosts, dial-in numbers and room details. Its enums are written by
 * name through StringEnumConverter rather than as numbers. Nullable members accept a missing or
 * null value. CreateMeetingInfo extends UpdateMeetingInfo and so inherits its resource-name and
 * settings rules.
 */
using System.Collections.Generic;
using ADXAddIn8x8.VMMS.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ADXAddIn8x8.VMMS.Models
{
    public class DialInNumber
    {
        public string countryCode { get; set; }
        public string formattedNumber { get; set; }
        public string rawNumber { get; set; }

        /// <summary>
        /// Read and written by name; a name that matches no DialInNumberType member makes
        /// deserialization throw.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public DialInNumberType type { get; set; }
    }

    public class MeetingInfo
    {
        public AccountCapabilities capabilities { get; set; }
        public long createdAt { get; set; }
        public string createdByAppMeta { get; set; }
        public bool deletedStatus { get; set; }
        public List<DialInNumber> dialInNumbers { get; set; }
        public string hostAccessCode { get; set; }
        public string hostAccessLink { get; set; }
        public List<Host> hosts { get; set; }
        public int id { get; set; }
        public long? lastSessionEndTime { get; set; }
        public long? lastSessionStartTime { get; set; }
        public long? lastTouchedAt { get; set; }
        public long? lastUpdatedAt { get; set; }
        public int maxWebOnlyParticipants { get; set; }
        public MeetingSettings meetingSettings { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public MeetingTypes meetingType { get; set; }
        public string participantAccessCode { get; set; }
        public string participantAccessLink { get; set; }
        public string resourceName { get; set; }

        /// <summary>
        /// Nullable, so a missing or null status stays null instead of failing the enum conversion.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public MeetingStatus? status { get; set; }
        public long? validUntil { get; set; }
        public VidyoRoom vidyoRoom { get; set; }
        public XmppDetails xmppDetails { get; set; }
        public InRoom inRoom { get; set; }
        public bool? legacy { get; set; }
    }

    public class Host
    {
        public string customerId { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public ParticipantRoles role { get; set; }
        public string userId { get; set; }
    }

    /// <summary>
    /// Leaves createdByAppMeta out of the JSON when it is null and writes meetingType by name.
    /// resourceName stays required through the base class, so serializing with it null throws.
    /// </summary>
    public class CreateMeetingInfo
       : UpdateMeetingInfo
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public MeetingTypes meetingType { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string createdByAppMeta { get; set; }
    }

    public class VidyoRoom
    {
        public List<GeographicDetail> geographicDetails { get; set; }
        public string moderatorPIN { get; set; }
        public string regionTag { get; set; }
        public string roomExtension { get; set; }
        public int roomId { get; set; }
        public string roomName { get; set; }
        public string roomPIN { get; set; }
        public string roomURL { get; set; }
    }

    public class XmppDetails
    {
        public string redirXmppHost { get; set; }
        public string redirXmppUrl { get; set; }
        public string vodUcUrl { get; set; }
    }
}
