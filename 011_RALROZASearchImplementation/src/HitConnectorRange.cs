using Common.Utility;
using RALROZA.Common;
using RALROZA.Utility;

namespace RALROZA.Search.Implementation
{
    /// <summary>
    /// A text hit of a query: the range it covers in a header, the id of the search item that
    /// made it and how many hits fell inside it.
    /// </summary>
    public class HitConnectorRange : ContentRange, IHitConnectorRange
    {
        public int HitCount { get; set; }
        public int ItemLength { get; set; }
        public int ItemId { get; set; }
        public HitConnectorType ConnectorType { get; set; }

        public HitConnectorRange(int itemId, Position start, Position end)
        {
            ItemId = itemId;
            Start = start;
            End = end;
        }

        public override object Clone()
        {
            return new HitConnectorRange(ItemId, Start.Clone(), End.Clone()) { HitCount = HitCount, ItemLength = ItemLength, ConnectorType = ConnectorType };
        }
    }
}
