namespace RALROZA.Common
{
    /// <summary>
    /// Marker of the plain data rows that travel between client and server.
    /// </summary>
    public interface IData
    {
    }
}
