/*
 * Three background action kinds, numbered 0 to 2 in declaration order.
 */
namespace Common.Enums
{
    public enum BackgroundActionType
    {
        SEND,
        BEFORE_DELETE,
        CREATE_FROM_EXISTING
    };
}
