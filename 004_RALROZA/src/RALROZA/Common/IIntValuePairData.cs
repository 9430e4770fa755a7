/*
 * Stored row form of an integer id and string value pair.
 */
using System.Security.Cryptography.X509Certificates;

namespace RALROZA.Common;

public interface IIntValuePairData : IData {
    int Id { get; set; }
    string Value { get; set; }

}
