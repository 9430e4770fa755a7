/*
 * Describes a content header that is comparable and equatable with other headers. On top of the
 * common header fields, it carries a child hit count, a score and a rank.
 */
using RALROZA.Common;
using System;

namespace RALROZA.Model.Interfaces.MetaContent
{
    public interface IHeader : IComparable<IHeader>, IEquatable<IHeader>, ICommonHeader
    {
        int ChildrenHitCount { get; set; }
        double Score { get; set; }
        int Rank { get; set; }
    }
}
