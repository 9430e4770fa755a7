namespace RALROZA.Common
{
    /// <summary>
    /// Marker of a specialization carried by a build hierarchy entry.
    /// </summary>
    public interface ISpecialization
    {
    }
}
