/*
 * Declares three settable ints: an Id, a HeadId and a LastPosition.
 */
namespace RALROZA.Model.Interfaces.ComPipeline
{
    public interface ILastPositionForDoc
    {
        int Id { get; set; }
        int HeadId { get; set; }
        int LastPosition { get; set; }
    }
}
