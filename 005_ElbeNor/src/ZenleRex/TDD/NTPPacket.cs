/*
 * Enums name the leap indicator, mode and stratum of an NTP packet; their underlying values count
 * up from zero in declaration order.
 */
namespace ZenleRex.TDD
{
    public enum _LeapIndicator
    {
        NoWarning,
        LastMinute61,
        LastMinute59,
        Alarm
    }
    public enum _Mode
    {
        SymmetricActive,
        SymmetricPassive,
        Client,
        Server,
        Broadcast,
        Unknown
    }
    public enum _Stratum
    {
        Unspecified,
        PrimaryReference,
        SecondaryReference,
        Reserved
    }
}
