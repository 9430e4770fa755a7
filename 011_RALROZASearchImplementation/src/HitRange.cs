/*
 * Describes a span between two word/character positions and carries an item id, a hit count, an
 * item length and a connector type. Its constructors build the span from raw indexes, from
 * existing positions or from another range. ItemId is 0 except when a note id is given or when
 * copying another HitRange. Every constructor sets ItemLength to 0.
 */
using Common.Utility;
using RALROZA.Common;
using RALROZA.Interfaces;
using RALROZA.Model.Interfaces.MetaContent;
using RALROZA.Search.Interfaces;
using RALROZA.Utility;
using RALROZA.Utility.Enums;
using RALROZA.Utility.Interfaces;

namespace RALROZA.Search.Implementation
{
    public class HitRange : ContentRange, IHitRange, IHitConnectorRange
    {
        public int ItemId { get; set; }
        public int HitCount { get; set; }
        public int ItemLength { get; set; }
        public HitConnectorType ConnectorType { get; set; }

        public HitRange() : this(0, 0, 0, 0) { }
        public HitRange(int startWordIndex, int startWordCharacterIndex, int endWordIndex, int endWordCharacterIndex)
        {
            ItemId = 0;
            ItemLength = 0;
            Start = new Position(startWordIndex, startWordCharacterIndex);
            End = new Position(endWordIndex, endWordCharacterIndex);
        }
        public HitRange(int startWordIndex, int startWordCharacterIndex, int endWordIndex, int endWordCharacterIndex, HitConnectorType type)
        {
            ItemId = 0;
            ItemLength = 0;
            Start = new Position(startWordIndex, startWordCharacterIndex);
            End = new Position(endWordIndex, endWordCharacterIndex);
            ConnectorType = type;
        }
        /// <summary>
        /// Builds an empty span that starts and ends at the anchor position and is tagged with the
        /// given note id.
        /// </summary>
        public HitRange(int noteId, Position anchorTerm)
        {
            ItemId = noteId;
            ItemLength = 0;
            Start = anchorTerm;
            End = anchorTerm;
        }
        /// <summary>
        /// Spans one word from its first character: (5, 3) gives start (5, 0) and end (5, 3).
        /// </summary>
        public HitRange(int endWordIndex, int endWordCharacterIndex) : this(endWordIndex, 0, endWordIndex, endWordCharacterIndex) { }
        public HitRange(Position start, Position end)
        {
            ItemId = 0;
            ItemLength = 0;
            Start = start;
            End = end;
        }
        /// <summary>
        /// Takes its positions from any IRange through Clone, but leaves ItemId at 0.
        /// </summary>
        public HitRange(IRange range)
        {
            ItemId = 0;
            ItemLength = 0;
            Start = range.Start.Clone();
            End = range.End.Clone();
        }
        /// <summary>
        /// Copies ItemId and clones both positions. ItemLength is set to 0, and HitCount and
        /// ConnectorType keep their defaults.
        /// </summary>
        public HitRange(HitRange range)
        {
            ItemId = range.ItemId;
            ItemLength = 0;
            Start = range.Start.Clone();
            End = range.End.Clone();
        }
        /// <summary>
        /// Builds the copy with the copy constructor, so only the members that constructor copies
        /// carry over.
        /// </summary>
        public override object Clone()
        {
            return new HitRange(this);
        }
    }
}
