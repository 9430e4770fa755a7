namespace RALROZA.Common
{
    /// <summary>
    /// Payload of a store token mediation response.
    /// </summary>
    public class MediationResponseData
    {
    }
}
