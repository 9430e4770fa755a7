/*
 * Request pattern describing one version of a title: name, effective start and end dates, a short
 * status code and raw metadata bytes.
 */
using System;

namespace RALROZA.Common;

public interface IPutVersion : IRequestPattern {
    Guid VersionRef { get; set; }
    Guid TitleRef { get; set; }
    String Name { get; set; }
    DateTime EffectiveStartDate { get; set; }
    DateTime EffectiveEndDate { get; set; }
    Int16 VersionStatus { get; set; }
    Byte[] MetaData { get; set; }
}
