/*
 * Same id and MValue byte shape as IMetaDocumentData, kept as its own contract.
 */
using System.Security.Cryptography.X509Certificates;

namespace RALROZA.Common;

public interface IMetaTitleData : IData {
    int Id { get; set; }
    byte[] MValue { get; set; }
}
