/*
 * Short-backed time units from hours to years, plus Permanent, with zero meaning undefined.
 */
namespace RALROZA.Common
{
    public enum DurationType : short
    {
        Undefined = 0,
        Hours = 1,
        Days = 2,
        Weeks = 3,
        Months = 4,
        Years = 5,
        Permanent = 6
    }
}
