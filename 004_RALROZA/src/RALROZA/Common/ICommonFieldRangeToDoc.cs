namespace RALROZA.Common
{
    /// <summary>
    /// A field range within one document.
    /// </summary>
    public interface ICommonFieldRangeToDoc : IFieldRange, IModel
    {
        int Id { get; set; }
        int DocId { get; set; }
    }
}
