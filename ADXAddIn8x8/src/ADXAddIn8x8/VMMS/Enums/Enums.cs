/*
 * Each member has an explicit number, so the integer value behind every name stays fixed even if
 * members are reordered or new ones are inserted.
 */
namespace ADXAddIn8x8.VMMS.Enums
{
    public enum DialInNumberType
    {
        VIRTUAL_NUMBER = 0,
        TOLL_FREE_NUMBER = 1,
        CF_OR_CFT_NUMBER = 2
    }

    public enum MeetingStatus
    {
        AVAILABLE = 0,
        IN_USE = 1,
        EXPIRED = 2
    }

    public enum MeetingTypes
    {
        INSTANT_MEETING = 0,
        LONG_LASTING_MEETING = 1
    }

    public enum ParticipantRoles
    {
        OWNER = 0,
        HOST = 1
    }

    public enum VMMSOperationTypes
    {
        GetJitsiInvite = 0
    }
}
