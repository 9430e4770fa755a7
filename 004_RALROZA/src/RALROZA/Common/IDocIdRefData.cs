/*
 * Data row pairing an integer id and a string value with a HeadId.
 */
using System.Security.Cryptography.X509Certificates;

namespace RALROZA.Common;

public interface IDocIdRefData : IData {
    int Id { get; set; }
    string Value { get; set; }
    int HeadId { get; set; }

}
