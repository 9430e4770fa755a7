/*
 * Describes a user annotation that is comparable and equatable. It adds a preview string and its
 * ranges to the common annotation fields.
 */
using RALROZA.Common;
using System;
using System.Collections.Generic;

namespace RALROZA.Model.Interfaces.UserContent
{
    public interface IAnnotation : IComparable<IAnnotation>, IEquatable<IAnnotation>, ICommonAnnotation
    {
        string Preview { get; set; }
        IEnumerable<IAnnotationRange> Ranges { get; set; }
    }
}
