/*
 * Data row holding a raw byte value for a field id.
 */
using System.Security.Cryptography.X509Certificates;

namespace RALROZA.Common;

public interface IFieldToTermData : IData {
    int FieldId { get; set; }
    byte[] Value { get; set; }

}
