/*
 * Names the events the program reports, grouped as meeting scheduling, meeting updates,
 * participant code reset, sign-in, sign-out, errors and feedback. Each value comes from its
 * position, as the trailing numbers show, so inserting a member shifts every later value.
 */
namespace Common.Enums
{
    public enum EventAction
    {
        ScheduleMeetingInitiated,	// 0
        ScheduleMeetingCancelingInitiated,	// 1
        ScheduleMeetingSuccessfullyDiscarded,	// 2
        ScheduleMeetingSuccessfullyCompleted,	// 3

        ScheduleAppointmentFromExistingVO,	// 4

        ExistingMeetingUpdateInitiated,	// 5
        ExistingMeetingSuccessfullyUpdated,	// 6
        ExistingMeetingSuccessfullyCanceled,	// 7

        ResetParticipantCode,	// 8

        LoginStarted,	// 9
        LoginSucceeded,	// 10
        LoginError,	// 11

        LogoutStarted,	// 12
        LogoutSucceeded,	// 13
        LogoutError,	// 14

        GenericError,	// 15
        Feedback,	// 16
    }
}
