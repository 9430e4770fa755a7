/*
 * A point in text given as a term index and a character index.
 */
using System.Security.Cryptography.X509Certificates;

namespace RALROZA.Common;

public interface IPositionData {
    int TermIndex { get; set; }
    int CharacterIndex { get; set; }
}
