/*
 * Id and value pair extended with its document, parent and child count.
 */
using System.Security.Cryptography.X509Certificates;

namespace RALROZA.Common;

public interface IHeaderData : IIntValuePairData {
    int Document { get; set; }
    int Parent { get; set; }
    int ChildCount { get; set; }

}
