/*
 * Extends a range with its global note and document id, adding ordering against any IRange and
 * cloning.
 */
using System;
using RALROZA.Common;

namespace Interfaces.Model.Community
{
    public interface IRelationalGlobalNoteRange : IRange, IComparable<IRange>, ICloneable
    {
        IGlobalNote GlobalNote { get; set; }
        int DocumentId { get; set; }
    }
}
