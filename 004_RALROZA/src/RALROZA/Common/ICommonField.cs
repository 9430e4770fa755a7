namespace RALROZA.Common
{
    /// <summary>
    /// A named field of a book, such as a title or chapter field.
    /// </summary>
    public interface ICommonField : IBasicModel
    {
        string Value { get; set; }
    }
}
