/*
 * Flattened range stored as separate start and end term and character indices.
 */
namespace RALROZA.Common;

public interface IRangeData {
    int StartTermIndex { get; set; }
    int StartCharacterIndex { get; set; }
    int EndTermIndex { get; set; }
    int EndCharacterIndex { get; set; }
}
