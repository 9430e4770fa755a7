/*
 * Range tied to one item by its id and length.
 */
namespace RALROZA.Common;

public interface IHitRange : IRange {
    int ItemId { get; set; }
    int ItemLength { get; set; }

}
