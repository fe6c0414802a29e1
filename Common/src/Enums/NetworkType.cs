/*
 * Selects the service environment; Lab and Pilot share one feedback host.
 */
namespace Common.Enums
{
    public enum NetworkType
    {
        Production,
        Pilot,
        Lab
    }
}
