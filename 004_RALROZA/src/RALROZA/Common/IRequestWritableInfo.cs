namespace RALROZA.Common
{
    /// <summary>
    /// Asks which build hierarchy entries the session may write.
    /// </summary>
    public interface IRequestWritableInfo : IRequestPattern
    {
    }
}
