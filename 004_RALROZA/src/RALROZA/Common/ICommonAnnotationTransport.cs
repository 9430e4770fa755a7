namespace RALROZA.Common
{
    /// <summary>
    /// An annotation in the form it is sent in.
    /// </summary>
    public interface ICommonAnnotationTransport : IModel
    {
    }
}
