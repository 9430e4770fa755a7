/*
 * Standard response pattern extended with the Guid of the title.
 */
using System;

namespace RALROZA.Common;

public interface IPutTitleResponse : IResponsePattern {
    Guid TitleRef { get; set; }
}
