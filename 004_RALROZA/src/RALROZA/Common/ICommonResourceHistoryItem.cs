/*
 * Pairs a history entry Id with the ResourceId it refers to.
 */
namespace RALROZA.Common
{
    public interface ICommonResourceHistoryItem
    {
        int Id { get; set; }
        int ResourceId { get; set; }
    }
}
