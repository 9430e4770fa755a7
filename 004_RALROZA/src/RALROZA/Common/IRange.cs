/*
 * Start and end Position pair that can be ordered and cloned.
 */
using System;

namespace RALROZA.Common;

public interface IRange : IComparable<IRange>, ICloneable {
    Position Start { get; set; }

    Position End { get; set; }

}
