/*
 * Maps strings to integer indices and back, with bulk loading, lookup or add, a maximum, and
 * export as an array or dictionary.
 */
using System.Collections.Generic;
using Common.Utility;

namespace RALROZA.Common;

public interface IPanCollection : IModel {
    void Load(IEnumerable<string> initialCollection);
    int Max();
    bool Contains(string value);
    int IndexOfOrAdd(string value);
    bool IndexOfOrWasAdded(string value, out int indexValue);
    string Get(int index);
    string[] ToArray();
    Dictionary<string, int> ToDictionary();
}
