/*
 * Declares a table-of-contents filter: a set of header ids that can be changed one header at a
 * time, parsed from a string and written back as one.
 */
using RALROZA.Interfaces;
using System.Collections.Generic;

namespace RALROZA.Search.Interfaces
{
    public interface ITOCFilter
    {
        void Clear();

        HashSet<int> Filter { get; }

        IBookClass book { get; set; }

        void ModifySelections(int headerId, bool inclusion);

        void Parse(string psudoByteArray);

        string ToString();
    }
}
