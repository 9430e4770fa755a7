namespace RALROZA.Utility.Enums
{
    /// <summary>
    /// Internet reachability of the device.
    /// </summary>
    public enum NetworkStatus
    {
        NotReachable,
        ReachableViaWiFi,
    }
}
