/*
 * Event categories; Error is pinned to 4, so values 2 and 3 name no member.
 */
namespace Common.Enums
{
    public enum EventCategory
    {
        TotalSchedulingActivities,
        LoginActivity,
        Error = 4,
    }
}
