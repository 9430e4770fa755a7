/*
 * Row holding a raw MValue byte array under an integer id.
 */
using System.Security.Cryptography.X509Certificates;

namespace RALROZA.Common;

public interface IMetaDocumentData : IData {
    int Id { get; set; }
    byte[] MValue { get; set; }
}
