/*
 * Declares per-section reader data: header and spine ids, height, content, first/last flags, and
 * annotation and global note ids. Instances compare with each other, with strings and with ints.
 */
using System;
using System.Collections.Generic;
using RALROZA.Common;

namespace RALROZA.Views.Interfaces;

public interface IReaderStat : IComparable<IReaderStat>, IComparable<string>, IComparable<int>
{
    int HeadId { get; set; }
    int SpineId { get; set; }
    float Height { get; set; }
    string Content { get; set; }
    bool IsFirstContent { get; }
    bool IsLastContent { get; }
    IEnumerable<int> Annotations { get; set; }
    IEnumerable<Int64> GlobalNotes { get; set; }
}
