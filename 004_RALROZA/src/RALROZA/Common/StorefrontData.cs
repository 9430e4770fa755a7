namespace RALROZA.Common
{
    /// <summary>
    /// Payload of a store token mediation request.
    /// </summary>
    public class StorefrontData
    {
    }
}
