/*
 * Range carrying a hit count, an item id and length, and a HitConnectorType value.
 */
using Common.Utility;
using System.Security.Cryptography.X509Certificates;

namespace RALROZA.Common;

public interface IHitConnectorRange : IRange {
    int HitCount { get; set; }
    int ItemLength { get; set; }
    int ItemId { get; set; }
    HitConnectorType ConnectorType { get; set; }

}
