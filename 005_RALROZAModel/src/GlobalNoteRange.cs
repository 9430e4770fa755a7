/*
 * A range inside one document, carried as protobuf. It holds a numeric and a Guid row key, the
 * note and document ids, and the range's start and end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Communication;
using ProtoBuf;
using RALROZA.Common;

namespace RALROZA.Model;

[ProtoContract]
public class GlobalNoteRange : IGlobalNoteRange
{
    [ProtoMember(1)] public long TableId { get; set; }
    [ProtoMember(2)] public Guid TableGuid { get; set; }
    [ProtoMember(3)] public long GlobalNoteId { get; set; }
    [ProtoMember(4)] public int DocumentId { get; set; }
    /// <summary>
    /// The start is given as two ints, a term index and a character index, and the end is given the
    /// same way on the next two fields.
    /// </summary>
    [ProtoMember(5)] public int StartTermIndex { get; set; }
    [ProtoMember(6)] public int StartTermCharacterIndex { get; set; }
    [ProtoMember(7)] public int EndTermIndex { get; set; }
    [ProtoMember(8)] public int EndTermCharacterIndex { get; set; }
}
