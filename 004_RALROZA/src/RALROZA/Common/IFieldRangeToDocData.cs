/*
 * Stored row mapping a field's term range to a document through the IRangeData indices.
 */
using System.Security.Cryptography.X509Certificates;

namespace RALROZA.Common;

public interface IFieldRangeToDocData : IRangeData, IData {
    int Id { get; set; }
    int DocId { get; set; }
    int FieldId { get; set; }

}
