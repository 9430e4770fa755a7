/*
 * An IRange, with Start and End positions, tagged with a field id.
 */
using System.Security.Cryptography.X509Certificates;

namespace RALROZA.Common;

public interface IFieldRange : IRange {
    int FieldId { get; set; }

}
