/*
 * Condition kinds valued 0 to 4, from IpList up to ConcurrentIpList.
 */
namespace Common.Utility
{
    public enum ProductConditionType
    {
        IpList,

        IpRange,

        Concurrent,

        ConcurrentIpRange,

        ConcurrentIpList,
    }
}
