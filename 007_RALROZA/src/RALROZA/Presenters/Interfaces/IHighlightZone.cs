/*
 * Declares a range, built on IRange, that carries the markup for one highlighted span. It holds
 * attribute maps, class names and id sets, and can merge in other zones or plain ranges.
 */
using RALROZA.Common;
using System;
using System.Collections.Generic;
using RALROZA.Interfaces;
using System.IO;

namespace RALROZA.Presenters.Interfaces
{
    public interface IHighlightZone : IRange
    {
        Dictionary<string, string> Attributes { get; }
        Dictionary<string, string> DataAttributes { get; }
        HashSet<string> Classes { get; }
        HashSet<int> AnnotationIds { get; }
        HashSet<int> HitIds { get; }
        /// <summary>
        /// These note ids are 64-bit, unlike the int annotation and hit ids above.
        /// </summary>
        HashSet<Int64> GLobalNoteIds { get; }
        bool IsHighlightFirstOccurrence { get; set; }
        void Merge(IHighlightZone zone);
        void Merge(IRange range);

        /// <summary>
        /// Both formatting calls write to the TextWriter they are given, and they are declared as a
        /// start/end pair.
        /// </summary>
        void WriteStartFormatting(TextWriter writer);

        void WriteEndFormatting(TextWriter writer);

    }
}
