/*
 * Locates a global note's span in one document by start and end term indices, each paired with a
 * character index.
 */
using System;

namespace RALROZA.Common;

public interface IGlobalNoteRange {
    long TableId { get; set; }
    Guid TableGuid { get; set; }
    long GlobalNoteId { get; set; }
    int DocumentId { get; set; }
    int StartTermIndex { get; set; }
    int StartTermCharacterIndex { get; set; }
    int EndTermIndex { get; set; }
    int EndTermCharacterIndex { get; set; }
}
