/*
 * One update step that names a table and maps a source row id to a target row id.
 */
namespace RALROZA.Common
{
    public interface ICommonUpdateInstruction : IModel
    {
        TableRef TableId { get; set; }
        int rowSourceId { get; set; }
        int rowTargetId { get; set; }
    }
}
