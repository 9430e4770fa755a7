/*
 * Adds a spine id to a header and makes it cloneable through ICloneable.
 */
using System;

namespace RALROZA.Model.Interfaces.MetaContent
{
    public interface IExtendedHeader : IHeader, ICloneable
    {
        int SpineId { get; set; }
    }
}
