/*
 * Sortable and equatable id and value pair that also redeclares GetHashCode.
 */
using System;

namespace RALROZA.Common;

public interface IIntValuePair : IComparable<IIntValuePair>, IEquatable<IIntValuePair> {
    int Id { get; set; }
    string Value { get; set; }

    int GetHashCode();
}
