/*
 * Three setting states, numbered 0 to 2 in declaration order.
 */
namespace Common.Enums
{
    public enum SettingType
    {
        NONE,
        INHERITED,
        OVERRIDDEN
    };
}
