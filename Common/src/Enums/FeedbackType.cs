/*
 * Feedback kinds; the lowercase names are sent as text through ToString.
 */
namespace Common.Enums
{
    public enum FeedbackType
    {
        bug,
        meeting,
        feedback
    }
}
